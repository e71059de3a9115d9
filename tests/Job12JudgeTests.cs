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

		/// <summary>
		/// The approach's popup takes its header plate from the plan list the judge my page's answer brings
		/// (judge_status); a vote at the happy hour's rate 2 shows the result and returns to the vote screen.
		/// </summary>
		[Fact]
		public void AVoteAtTheHappyHourRateShowsItsResultAndReturnsToTheVoteScreen()
		{
			string output = HostRun.Run(Job11EventTests.ToEventMyPage + "tap CloseButton\nwait 3\ntap Banner0\nwait 30\n" +
				"tap CloseButton\nwait 3\ntap VoteButton\nwait 20\ntap ApproachButton\nwait 10\ntap VoteButton\nwait 5\ndump\n" +
				"tap OKButton\nwait 10\ndump\ntap CloseButton\nwait 20\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("2票を投票しますか？", output);
			Assert.Contains("VoteCountlabel \"122\"", output);
			Assert.DoesNotContain("Exception", output);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.Contains("VoteTabOn", output.Substring(output.LastIndexOf("VoteCountlabel \"122\"")));
		}
	}
}
