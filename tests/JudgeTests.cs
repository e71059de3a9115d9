using Xunit;

namespace Tests
{
	/// <summary>
	/// The judge feature: the event my page's first flick banner opens the judge my page with
	/// its vote and forecast buttons and their deadlines; its vote button opens the vote screen, whose
	/// early bonus tab lists the vote counts per approach and the four early bonuses.
	/// </summary>
	public class JudgeTests
	{
		[Fact]
		public void EventBannerOpensTheJudgeMyPageWithItsDeadlines()
		{
			string output = HostRun.Run(EventTests.ToEventMyPage + "tap CloseButton\nwait 3\ntap Banner0\nwait 30\ndump\n" +
				"tap CloseButton\nwait 3\ntap VoteButton\nwait 20\ntap EarlyBonusTabOff\nwait 10\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("VoteLimitLabel \"12/31\"", output);
			Assert.Contains("ForecastLimitLabel \"18時まで\"", output);
			Assert.Contains("VoteCountLabel \"40\"", output);
			Assert.Contains("ApproachComment \"Vote 10 for approach D\"", output);
		}

		/// <summary>
		/// The approach's popup takes its header plate from the plan list the judge my page's answer brings
		/// (judge_status); a vote at the happy hour's rate 2 shows the result, the campaign stamps and the early bonus file it
		/// earned, and returns to the vote screen.
		/// </summary>
		[Fact]
		public void AVoteAtTheHappyHourRateShowsItsResultAndReturnsToTheVoteScreen()
		{
			string output = HostRun.Run(EventTests.ToEventMyPage + "tap CloseButton\nwait 3\ntap Banner0\nwait 30\n" +
				"tap CloseButton\nwait 3\ntap VoteButton\nwait 20\ntap ApproachButton\nwait 10\ntap VoteButton\nwait 5\ndump\n" +
				"tap OKButton\nwait 10\ndump\ntap CloseButton\nwait 20\ndump\ntap CloseButton\nwait 10\ndump\ntap CloseButton\nwait 20\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("2票を投票しますか？", output);
			Assert.Contains("VoteCountlabel \"122\"", output);
			// The stamps the vote earned (vote_campaign), then its early bonus file, before the vote screen again.
			Assert.Contains("BalloonLabel \"Next: an early bonus file\"", output);
			Assert.Contains("comment \"Early vote bonus\"", output);
			Assert.DoesNotContain("Exception", output);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.Contains("VoteTabOn", output.Substring(output.LastIndexOf("VoteCountlabel \"122\"")));
		}

		// The judge my page as the tests above reach it.
		private const string ToJudgeMyPage = EventTests.ToEventMyPage + "tap CloseButton\nwait 3\ntap Banner0\nwait 30\ntap CloseButton\nwait 3\n";

		// The comment screen's send popup: header shop, profile and send buttons come first, then plan B and the good icon.
		private const string ToCommentPopup = ToJudgeMyPage + "tap MenuButton\nwait 5\ntap CommentButton\nwait 20\ntap Button#3\nwait 8\ntap Button#5\ntap Button#8\n";

		/// <summary>
		/// The menu's ranking button opens the vote ranking on the border the answer names, with its
		/// rows; another border from the pull-down reloads the rows; the bonus tab lists the rank bonuses, and its border check popup the votes per border.
		/// </summary>
		[Fact]
		public void VoteRankingShowsTheRankingTheBonusTabAndTheBorderCheck()
		{
			string output = HostRun.Run(ToJudgeMyPage + "tap MenuButton\nwait 5\ntap RankingButton\nwait 30\ndump\n" +
				"tap PullDown\nwait 5\ntap PullDownHighLight#2\nwait 10\ndump\n" +
				"tap RankingBonusTabOff\nwait 10\ntap BorderCheckButton\nwait 10\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			string[] dumps = output.Split("\nUIRoot\n");
			Assert.Contains("PullDownLabel \"Top 100\"", dumps[1]);
			Assert.Contains("UserNameLabel \"Kaitoさん\"", dumps[1]);
			Assert.Contains("PullDownLabel \"Around you\"", dumps[2]);
			Assert.Contains("UserNameLabel \"Yukiさん\"", dumps[2]);
			Assert.Contains("UserVoteCountLabel \"300票\"", output);
			Assert.Contains("BodyLabel \"Rank bonus file for the top 10\"", output);
			Assert.Contains("MotedoLabel \"250\"", output);
			Assert.DoesNotContain("Acquiring game data", output);
		}

		/// <summary>
		/// Two characters picked from the forecast popup complete the forecast; five judge cards pay for it.
		/// </summary>
		[Fact]
		public void AForecastOfTwoCharactersIsPaidWithJudgeCardsAndDone()
		{
			string output = HostRun.Run(ToJudgeMyPage + "tap ForecastButton\nwait 20\ntap NamePlateButton\nwait 5\ntap NamePlate\nwait 5\n" +
				"tap NamePlateButton#2\nwait 5\ntap NamePlate#2\nwait 5\ntap ForecastButton\nwait 5\ndump\ntap OKButton\nwait 10\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("ForecastLimitLabel \"予想期限：12月30日 18:00 まで\"", output);
			Assert.Contains("5枚使用して予想しますか？", output);
			Assert.Contains("Title \"予想が完了しました\"", output);
			Assert.DoesNotContain("Acquiring game data", output);
		}

		/// <summary>
		/// A past judge's detail popup (from the matching's result map) opens the forecast result on its
		/// forecast icon.
		/// </summary>
		[Fact]
		public void TheResultDetailsForecastIconShowsTheForecastResult()
		{
			string output = HostRun.Run(ToJudgeMyPage + "tap MenuButton\nwait 5\ntap MatchingButton\nwait 20\n" +
				"tap RankingBonusTabOff\nwait 10\ntap Icon#2\nwait 10\ntap RankIcon\nwait 10\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("JudgeForecastResultPopup", output);
			Assert.Contains("PerfectUserCountLabel \"340\"", output);
			Assert.Contains("PerfectRateLabel \"12\"", output);
			Assert.DoesNotContain("Acquiring game data", output);
		}

		/// <summary>
		/// The comment screen opens on its send tab while comments are taken (judge_status); a comment is
		/// confirmed against the earlier one and sent, and the list tab shows the comments of others.
		/// </summary>
		[Fact]
		public void ACommentIsConfirmedSentAndTheListTabShowsComments()
		{
			string output = HostRun.Run(ToCommentPopup + "type TextArea NicePlanForHer\nwait 3\ntap Button#10\nwait 10\ndump\n" +
				"tap Button#4\nwait 10\ndump\ntap OKButton\nwait 10\ntap TabOff\nwait 10\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("Label \"12月29日 21:00\"", output);
			Assert.Contains("Label \"NicePlanForHer\"", output);
			Assert.Contains("Label \"My earlier comment\"", output);
			Assert.Contains("コメントの送信が\\n完了しました", output);
			Assert.Contains("Label \"Too bold for me\"", output);
			Assert.DoesNotContain("Acquiring game data", output);
		}

		/// <summary>
		/// A comment longer than 24 characters is refused by the popup's own check: the alert shows and
		/// nothing is sent for confirmation.
		/// </summary>
		[Fact]
		public void ACommentOverTwentyFourCharactersIsRefused()
		{
			string output = HostRun.Run(ToCommentPopup + "type TextArea ABCDEFGHIJKLMNOPQRSTUVWXYZ\nwait 3\ntap Button#10\nwait 10\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("コメントは24文字以内で", output);
			Assert.DoesNotContain("コメントを送りますか？", output);
		}
	}
}
