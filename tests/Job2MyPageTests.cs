using Xunit;

namespace Tests
{
	/// <summary>
	/// Job 2: my page after the boot: the header, the notice bar, the popup chain (login bonus, route
	/// select, news) and the receive box with its receive-all.
	/// </summary>
	public class Job2MyPageTests
	{
		[Fact]
		public void MyPageShowsItsPopupsAndTheReceiveBoxReceivesAll()
		{
			string output = HostRun.Run(
				"wait 14\ntap CheckBox\ntap CheckBox#2\ntap PolicyDetailButton\nwait 6\ntap Background\ntap OKButton\nwait 80\n" +
				"dump\ntap OKButton\nwait 5\ntap CloseButton\nwait 5\ntap CloseButton\nwait 5\n" +
				"tap Present Box(2)\nwait 20\ndump\ntap WholeReceiveButton\nwait 20\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("PlayerNameLabel \"Hana\"", output);
			Assert.Contains("NoticeLabel1 \"Log in every day for bonus coins.\"", output);
			Assert.Contains("Stamp sprite=object_loginbonus_get_icon", output);
			Assert.Contains("ItemCaption \"Apology gift\"", output);
			Assert.Contains("Label \"Tickets: 1\\nCoins: 10\"", output);
			Assert.Contains("CoinNumLabel \"160\"", output);
			Assert.DoesNotContain("Acquiring game data", output);
		}
	}
}
