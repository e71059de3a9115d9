using Xunit;

namespace Tests
{
	/// <summary>
	/// Job 15: a story start whose answer carries doubt_part_milume_info shows the doubt-part info screen
	/// (its hurdle and miss-count labels, its downloaded images) before the story; its start button plays it.
	/// </summary>
	public class Job15DoubtPartTests
	{
		[Fact]
		public void MilumeInfoFromTheStoryStartShowsBeforeTheStory()
		{
			// reg_step 211: the server answers story_start_api[reg_step=211].json (with the milume info).
			string output = HostRun.Run(
				"wait 14\ntap CheckBox\ntap CheckBox#2\ntap PolicyDetailButton\nwait 6\ntap Background\ntap OKButton\nwait 80\n" +
				"tap OKButton\nwait 2\ntap CloseButton\ntap CloseButton\nwait 2\ntap StartButton\nwait 10\ntap StartButton#2\nwait 30\ndump\n" +
				"tap Button#2\nwait 30\ntap StoryText\nwait 1\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "211"));
			Assert.Contains("Button texture=button_milumeinfo_doubt_start [tap]", output);
			Assert.Contains("Label \"900\"", output);
			Assert.Contains("Label \"300\"", output);
			Assert.Contains("StoryText \"Kai: You must be Hana. We have been waiting for you.\"", output);
			Assert.DoesNotContain("Acquiring game data failed", output);
			Assert.DoesNotContain("Could not connect", output);
		}
	}
}
