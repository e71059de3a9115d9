using Xunit;

namespace Tests
{
	/// <summary>
	/// Job 12: the judge. The event my page's first banner opens the judge my page, which shows
	/// the vote and forecast deadlines and its news popup.
	/// </summary>
	public class Job12JudgeTests
	{
		[Fact]
		public void TheEventBannerOpensTheJudgeMypage()
		{
			string output = HostRun.Run(Job11EventTests.ToEventMypage + "tap Banner0\nwait 30\ndump\n", null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("VoteLimitLabel \"12/31\"", output);
			Assert.Contains("ForecastLimitLabel \"18時まで\"", output);
			Assert.Contains("WebView", output);
		}
	}
}
