using Xunit;

namespace Tests
{
	/// <summary>
	/// Job 11: events: my page's event button enters the event (entry, event master download through
	/// InitDownload) and opens the event my page with its notice bar, flick banners and the entry fever popup.
	/// </summary>
	public class Job11EventTests
	{
		internal const string Boot =
			"wait 14\ntap CheckBox\ntap CheckBox#2\ntap PolicyDetailButton\nwait 6\ntap Background\ntap OKButton\nwait 80\n" +
			"tap OKButton\nwait 5\ntap CloseButton\nwait 5\ntap CloseButton\nwait 5\n";

		// The entry, the download screen and the event my page with its popup take about 70 game seconds.
		internal const string ToEventMyPage = Boot + "tap EventMyPageButton\nwait 90\n";

		[Fact]
		public void EventButtonEntersTheEventAndShowsTheEventMyPage()
		{
			string output = HostRun.Run(ToEventMyPage + "dump\n", null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("NoticeLabel0 \"The event has started!\"", output);
			Assert.Contains("Banner1 texture=", output);
			Assert.Contains("Label \"Double motedo until the end of the month\"", output);
			Assert.DoesNotContain("Acquiring game data", output);
		}

		[Fact]
		public void StoryMapDetailShowsTheEventFilesTheUngainedFileAndTheEndStatus()
		{
			string output = HostRun.Run(ToEventMyPage + "tap CloseButton\nwait 5\ntap StoryMapButton\nwait 15\n" +
				"tap OtokoFileIcon#2\nwait 5\ntap GoEndStatusButton\nwait 10\ndump\n", null, 150, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("ChapterNameLabel \"Chapter 1: The masked guest\"", output);
			Assert.Contains("OtokoFileIconLabel \"No.004\"", output);
			Assert.Contains("comment \"Read chapter 2 to the end.\"", output);
			Assert.Contains("TitleIcon sprite=bg_event_end_status_popup_title", output);
			Assert.Contains("RightEndLamp texture=", output);
			Assert.DoesNotContain("Acquiring game data", output);
		}
	}
}
