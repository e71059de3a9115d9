using Xunit;

namespace Tests
{
	/// <summary>
	/// Job 12: the judge feature: the event my page's first flick banner opens the judge my page with
	/// its vote and forecast buttons and their deadlines; its vote button opens the vote screen, whose
	/// early bonus tab lists the vote counts per approach and the four early bonuses.
	/// </summary>
	public class Job12JudgeTests
	{
		[Fact]
		public void EventBannerOpensTheJudgeMyPageWithItsDeadlines()
		{
			string output = HostRun.Run(Job11EventTests.ToEventMyPage + "tap CloseButton\nwait 3\ntap Banner0\nwait 30\ndump\n" +
				"tap CloseButton\nwait 3\ntap VoteButton\nwait 20\ntap EarlyBonusTabOff\nwait 10\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("VoteLimitLabel \"12/31\"", output);
			Assert.Contains("ForecastLimitLabel \"18時まで\"", output);
			Assert.Contains("VoteCountLabel \"40\"", output);
			Assert.Contains("ApproachComment \"Vote 10 for approach D\"", output);
		}
	}
}
