using Xunit;

namespace Tests
{
	/// <summary>
	/// Job 14: the opening movie plays through the movie builder and moves on to the title, and
	/// my page's news web view popup opens its page and closes, and a season's trailer plays and returns.
	/// </summary>
	public class Job14MovieTests
	{
		[Fact]
		public void OpeningMovieMovesOnAndTheNewsWebViewCloses()
		{
			string output = HostRun.Run(
				"wait 14\ntap CheckBox\ndump\ntap CheckBox#2\ntap PolicyDetailButton\nwait 6\ntap Background\ntap OKButton\nwait 80\n" +
				"tap OKButton\nwait 5\ntap CloseButton\nwait 5\ndump\ntap CloseButton\nwait 5\ndump\n" +
				"tap Change Liar Route\nwait 10\ntap MovieButton\nwait 2\ndump\nwait 10\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			string[] dumps = output.Split("LANNEZO.Core.VFAssetBundleManager");
			Assert.Contains("PolicyDetailTitleLabel \"Terms of Use\"", dumps[1]);
			Assert.DoesNotContain("    Movie\n", dumps[1]);
			Assert.Contains("WebView", dumps[2]);
			Assert.DoesNotContain("WebView", dumps[3]);
			// A season's trailer plays in the movie scene for the movie's length, then returns to the season list.
			Assert.Contains("    Movie\n", dumps[4]);
			Assert.Contains("MovieButton", dumps[5]);
			Assert.DoesNotContain("    Movie\n", dumps[5]);
		}
	}
}
