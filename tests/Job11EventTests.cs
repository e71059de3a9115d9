using Xunit;

namespace Tests
{
	/// <summary>
	/// Job 11: events. My page shows the event button while the reply names an event; the entry
	/// downloads the event data and opens the event my page with its notice bar and entry fever popup.
	/// </summary>
	public class Job11EventTests
	{
		public const string ToEventMypage =
			"wait 14\ntap CheckBox\ntap CheckBox#2\ntap PolicyDetailButton\nwait 6\ntap Background\ntap OKButton\nwait 80\n" +
			"tap OKButton\nwait 5\ntap CloseButton\nwait 5\ntap CloseButton\nwait 5\ntap EventMyPageButton\nwait 40\n";

		[Fact]
		public void TheEventButtonEntersTheEventMypage()
		{
			string output = HostRun.Run(ToEventMypage + "dump\n", null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("NormalMypageButton sprite=button_event_mypage_link_normal_000", output);
			Assert.Contains("NoticeLabel0 \"The event has started!\"", output);
			Assert.Contains("Label \"Double motedo until the end of the month\"", output);
			Assert.DoesNotContain("GameServer: unknown API", output);
		}
	}
}
