using Xunit;

namespace Tests
{
	/// <summary>
	/// Job 10: motedo missions, reached from a love chapter whose story start answer names the
	/// MotedoMission scene with a motedo hurdle: short of the hurdle the mission shows the user's
	/// score, the hurdle and the gap with the appeal-time and shop links, and the footer's my page
	/// button asks before leaving; at the hurdle it shows the challenge button, whose clear effect
	/// continues the story (story_end_api) into the chapter's scenario.
	/// </summary>
	public class Job10MissionTests
	{
		private const string Boot =
			"wait 14\ntap CheckBox\ntap CheckBox#2\ntap PolicyDetailButton\nwait 6\ntap Background\ntap OKButton\nwait 80\n" +
			"tap OKButton\nwait 5\ntap CloseButton\nwait 5\ntap CloseButton\nwait 5\n";

		private const string Chapters = "tap Story Map\nwait 5\ntap TabLoveOff\nwait 10\ntap ItemBackground\nwait 5\ntap StoryGoChapterButton\nwait 5\n";

		[Fact]
		public void MissionShowsItsProgressAndItsClearContinuesTheStory()
		{
			string output = HostRun.Run(Boot + Chapters +
				"tap ChapterHeartButton#2\nwait 15\ndump\ntap MypageButton\nwait 3\ndump\ntap OKButton\nwait 30\ndump\n" + Chapters +
				"tap ChapterHeartButton\nwait 15\ndump\ntap ChallengeButton\nwait 35\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			// Short of the hurdle (1,500 against the user's 1,200).
			Assert.Contains("Background sprite=bg_motedomission_notclear", output);
			Assert.Contains("RequiredMotedoScoreLabel \"1,500\"", output);
			Assert.Contains("DiffMotedoScoreLabel \"300\"", output);
			Assert.Contains("AppealTimeButton sprite=button_motedomission_apealtime [tap]", output);
			// The move back to my page.
			Assert.Contains("Label \"Close game?\"", output);
			Assert.Contains("NoticeLabel0 \"New episodes are out now!\"", output);
			// At the hurdle (equal counts as cleared): the challenge and its clear effect.
			Assert.Contains("Background sprite=bg_motedomission_clear", output);
			Assert.Contains("ChallengeButton sprite=button_motedomission_challenge [tap]", output);
			Assert.Contains("StoryText \"Kai: You came to the cafe after all, Hana.\"", output);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Exception", output);
		}
	}
}
