using Xunit;

namespace Tests
{
	/// <summary>
	/// Job 6: appeal time from my page: the start API fills the top screen, the start button plays the
	/// start animation into the question with its three choices, a choice goes to the end API and
	/// the result screen shows the server's excellent result with its comment and motedo.
	/// </summary>
	public class Job6AppealTimeTests
	{
		private const string Boot =
			"wait 14\ntap CheckBox\ntap CheckBox#2\ntap PolicyDetailButton\nwait 6\ntap Background\ntap OKButton\nwait 80\n" +
			"tap OKButton\nwait 5\ntap CloseButton\nwait 5\ntap CloseButton\nwait 5\n";

		[Fact]
		public void AppealTimeAsksAQuestionAndShowsTheResult()
		{
			string output = HostRun.Run(Boot +
				"tap AppealTimeButton\nwait 20\ndump\ntap Button#2\ntap You look tired.\ndump\nwait 13\ntap Button#2\nwait 13\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("Button sprite=button_appealtime_start [tap]", output);
			Assert.Contains("Label \"What do you say to him?\"", output);
			Assert.Contains("Label \"Nice tie!\"", output);
			Assert.Contains("ResultObjects sprite=object_appealtime_result_great_success", output);
			Assert.Contains("Label \"He smiled at you.\"", output);
			Assert.Contains("Button sprite=button_appealtime_start_again [tap]", output);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Exception", output);
		}

		[Fact]
		public void AGoodAnswerFromAMotedoMissionShowsTheGoodResultAndTheMissionClearPopup()
		{
			// A love chapter's mission short of its hurdle links to appeal time; the second choice's end
			// answer (appeal_time_end_api[choices_id=2]) is a good result that clears the hurdle.
			string output = HostRun.Run(Boot +
				"tap Story Map\nwait 5\ntap TabLoveOff\nwait 10\ntap ItemBackground\nwait 5\ntap StoryGoChapterButton\nwait 5\n" +
				"tap ChapterHeartButton#2\nwait 15\ntap AppealTimeButton\nwait 20\ntap Button#2\ntap Nice tie!\nwait 13\ntap Button#2\nwait 13\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("ResultObjects sprite=object_appealtime_result_success", output);
			Assert.Contains("Label \"He nodded politely.\"", output);
			Assert.Contains("Title \"You have collected \\nenough Cool Points \\nto complete the mission!\"", output);
			Assert.Contains("OKButton sprite=button_popup_challenge_motedomission [tap]", output);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Exception", output);
		}
	}
}
