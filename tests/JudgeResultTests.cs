using Xunit;

namespace Tests
{
	/// <summary>
	/// The judge my page's menu popup (news, matching), the matching screen with its
	/// selects, grade lists and judge result map, and the result side (result my page, result effect).
	/// </summary>
	public class JudgeResultTests
	{
		private const string ToJudgeMyPage = "tap CloseButton\nwait 3\ntap Banner0\nwait 30\ntap CloseButton\nwait 3\n";

		/// <summary>
		/// The menu's judge info opens the news web view; its matching button opens the matching screen,
		/// whose border and chara selects reload the love ranking, whose grade button lists the grades per
		/// chara and per grade, and whose result map tab opens a past judge's detail popup and its reward file.
		/// </summary>
		[Fact]
		public void MenuOpensTheNewsAndTheMatchingWithItsSelectsGradesAndResultMap()
		{
			string output = HostRun.Run(EventTests.ToEventMyPage + ToJudgeMyPage +
				"tap MenuButton\nwait 5\ntap JudgeInfo\nwait 10\ndump\ntap CloseButton#2\nwait 3\n" +
				"tap MatchingButton\nwait 20\ntap PullDown\nwait 5\ntap PullDownHighLight#2\nwait 10\n" +
				"tap PullDown#2\nwait 5\ntap CharaNameplate#2\nwait 10\ndump\n" +
				"tap GetGradeButton\nwait 10\ntap CharaIcon#2\nwait 10\ndump\ntap CloseButton\nwait 3\ntap CloseButton\nwait 3\n" +
				"tap RankingBonusTabOff\nwait 10\ntap Icon#2\nwait 10\ndump\ntap OtokoFileIcon\nwait 10\ndump\n",
				null, 150, ("DOUBT_SERVER_REG_STEP", "210"));
			string[] dumps = output.Split("\nUIRoot\n");
			Assert.Contains("WebView", dumps[1]);
			Assert.Contains("PullDownLabel \"Around you\"", dumps[2]);
			Assert.Contains("PullDownLabel \"Chara Two\"", dumps[2]);
			Assert.Contains("UserNameLabel \"Sato Hanaさん\"", dumps[2]);
			// Each ranked user gets one frame (the centre row was built twice).
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(dumps[2], "UserNameLabel \"Suzuki Aoiさん\""));
			Assert.Contains("GradeLabel \"Bronze\"", dumps[3]);
			Assert.Contains("CommentLabel \"Approach B went too far\"", dumps[4]);
			Assert.Contains("StoryIcon \"No.032\"", dumps[4]);
			Assert.Contains("FileTitleLabel \"The judge's reward\"", dumps[5]);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Exception", output);
		}

		/// <summary>
		/// The event's third banner opens the judge result my page (next judge date, judge cards from the
		/// answer's judge_status); its replay button plays the result effect through the ranking and the
		/// forecast to the reward and returns; its tap button opens the matching screen.
		/// </summary>
		[Fact]
		public void ResultMyPageReplaysTheResultEffectAndOpensTheMatching()
		{
			string output = HostRun.Run(EventTests.ToEventMyPage + "tap CloseButton\nwait 3\ntap Banner2\nwait 30\n" +
				"tap EffectReplayButton\nwait 10\ndump\ntap Next\nwait 10\ntap Next\nwait 10\ntap Next\nwait 10\ntap Next\nwait 10\ndump\n" +
				"tap OK\nwait 20\ndump\ntap TapButton\nwait 20\ndump\n",
				null, 150, ("DOUBT_SERVER_REG_STEP", "210"));
			string[] dumps = output.Split("\nUIRoot\n");
			Assert.Contains("CharaComment \"Thank you for choosing me!\"", dumps[1]);
			Assert.Contains("ZukanRarity \"4\"", dumps[2]);
			Assert.Contains("NextJudgeStartDate \"2月1日 12:00～\"", dumps[3]);
			Assert.Contains("JudgeCardCountLabel \"7\"", dumps[3]);
			Assert.Contains("MyVoteCountLabel \"350\"", dumps[4]);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Exception", output);
		}

		/// <summary>
		/// The judge my page's start button starts the judge story, whose answer names the approach selection:
		/// its selection file (the story's selection script) gives four approach icons and the back button,
		/// with the chara effect on entry; back answers the selection without the effect.
		/// </summary>
		[Fact]
		public void StartButtonOpensTheApproachSelectionWithItsEffectThenWithout()
		{
			string output = HostRun.Run(EventTests.ToEventMyPage + ToJudgeMyPage +
				"tap StartButton\ntap OptionButton\ndump\nwait 10\ntap CloseButton\nwait 2\ntap BackToPrologueButton\nwait 10\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			string[] dumps = output.Split("\nUIRoot\n");
			Assert.Contains("StartAnimationRoot", dumps[1]);
			Assert.Contains("ApproachIcon texture=", dumps[1]);
			Assert.Contains("BackToPrologueButton texture=", dumps[2]);
			Assert.DoesNotContain("StartAnimationRoot", dumps[2]);
			Assert.DoesNotContain("Acquiring game data", output);
		}

		/// <summary>
		/// The event my page's answer brings the judge's status (its end date), so the event's fifth banner
		/// opens the judge finish screen with that date before the judge my page was opened; its button returns to my page.
		/// </summary>
		[Fact]
		public void JudgeFinishShowsTheEndDateAndReturnsToMyPage()
		{
			string output = HostRun.Run(EventTests.ToEventMyPage + "tap CloseButton\nwait 3\ntap Banner4\nwait 20\ndump\n" +
				"tap Button\nwait 30\ndump\n",
				null, 150, ("DOUBT_SERVER_REG_STEP", "210"));
			string[] dumps = output.Split("\nUIRoot\n");
			Assert.Contains("Label \"This Event closed on\\n1月10日 12:00\"", dumps[1]);
			Assert.Contains("ItemLabel \"Present Box", dumps[2]);
			Assert.DoesNotContain("Acquiring game data", output);
		}

		/// <summary>
		/// The menu's comment button opens the comment screen, whose profile button opens the profile popup
		/// with the stored birth date and job; its OK saves them and the finish popup shows the profile and age.
		/// </summary>
		[Fact]
		public void ProfilePopupSavesTheProfileAndShowsItsFinishPopup()
		{
			string output = HostRun.Run(EventTests.ToEventMyPage + ToJudgeMyPage +
				"tap MenuButton\nwait 5\ntap CommentButton\nwait 20\ntap Button#2\nwait 10\ndump\ntap OKButton\nwait 10\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			string[] dumps = output.Split("\nUIRoot\n");
			Assert.Contains("Label \"1995\"", dumps[1]);
			Assert.Contains("CommentSendPopUp", dumps[2]);
			Assert.Contains("Label \"Office worker\"", dumps[2].Substring(dumps[2].IndexOf("CommentSendPopUp")));
			Assert.Contains("Label \"31\"", dumps[2]);
		}
	}
}
