using Xunit;

namespace Tests
{
	/// <summary>
	/// The challenge list from my page's Missions entry: its tabs and progress, a challenge's
	/// detail popup, and receiving a cleared challenge's reward (its chara file popup).
	/// </summary>
	public class AchievementTests
	{
		[Fact]
		public void ChallengeListShowsProgressDetailAndReceivesAReward()
		{
			string output = HostRun.Run(
				HostRun.ToMyPage +
				"tap button_header_menu\ntap Missions(1)\nwait 10\ntap RewardItemReceiveButton#2\nwait 10\ndump\ntap CloseButton#2\nwait 5\n" +
				"tap RewardItemReceiveButton\nwait 10\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			string[] dumps = output.Split("\nUIRoot\n");
			Assert.Equal(3, dumps.Length);
			Assert.Contains("TabLabel \"Regular\"", dumps[1]);
			Assert.Contains("TabLabel \"Limited Time\"", dumps[1]);
			Assert.Contains("MissionEmptyLabel \"Progress：1/5\"", dumps[1]);
			Assert.Contains("RewardItemReceiveButton sprite=button_challenge_receive", dumps[1]);
			// The detail button opens the challenge's page in a web view popup.
			Assert.Contains("WebView", dumps[1]);
			Assert.Contains("comment \"Challenge cleared\"", dumps[2]);
			Assert.DoesNotContain("ErrorPopup", output);
		}

		/// <summary>The end of a doubt part's last chapter (story 102 in the story test's episode) names the
		/// result scene; it shows the scores from the achievement answer and the rank borders popup.</summary>
		[Fact]
		public void DoubtPartEndShowsTheAchievementResult()
		{
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap button_header_menu\ntap Story Map\nwait 5\ntap ReadDoubtButton\nwait 15\n" +
				"tap StoryText\nwait 1\ntap StoryText\nwait 1\ntap StoryText\nwait 5\ntap StoryText\nwait 1\ntap StoryText\nwait 15\n" +
				"tap YesButton\nwait 15\ntap StoryText\nwait 1\ntap Button\nwait 1\ntap StoryText\nwait 1\ntap Doubt Kai\nwait 1\ntap StoryText\nwait 20\n" +
				"tap EndDetailButton\nwait 5\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("DoubtPartScore \"2,400\"", output);
			Assert.Contains("MissCount \"2\"", output);
			Assert.Contains("EndSelectButton sprite=button_achievement_endselect [tap]", output);
			Assert.Contains("Label \"5000\"", output);
			Assert.DoesNotContain("ErrorPopup", output);
		}

		/// <summary>At the tutorial step (story_end_api[story_id=102][reg_step=206] moves the user to step 140) the
		/// result screen runs its tutorial: two popups, then the arrow to the end select button, which opens the end select.</summary>
		[Fact]
		public void AchievementTutorialLeadsToTheEndSelect()
		{
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap button_header_menu\ntap Story Map\nwait 5\ntap ReadDoubtButton\nwait 15\n" +
				"tap StoryText\nwait 1\ntap StoryText\nwait 1\ntap StoryText\nwait 5\ntap StoryText\nwait 1\ntap StoryText\nwait 15\n" +
				"tap YesButton\nwait 15\ntap StoryText\nwait 1\ntap Button\nwait 1\ntap StoryText\nwait 1\ntap Doubt Kai\nwait 1\ntap StoryText\nwait 20\n" +
				"dump\ntap OKButton\nwait 3\ndump\ntap OKButton\nwait 3\ndump\ntap EndSelectButton\nwait 20\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "206"));
			string[] dumps = output.Split("\nUIRoot\n");
			Assert.Equal(5, dumps.Length);
			Assert.Contains("Label \"The number of Savvy Points", dumps[1]);
			Assert.Contains("Label \"Clear the accusation portion", dumps[2]);
			Assert.Contains("TutorialArrow", dumps[3]);
			Assert.Contains("EndExplain", dumps[4]);
			Assert.DoesNotContain("ErrorPopup", output);
		}

		/// <summary>An event story's end naming EventAchievement (event_story_end_api[event_story_id=2001][reg_step=206]):
		/// its file points (event_achievement_api), the rank borders popup, and next to the round's character select.</summary>
		[Fact]
		public void EventAchievementShowsItsPointsBordersAndGoesOn()
		{
			string output = HostRun.Run(
				HostRun.ToMyPage +
				"tap EventMyPageButton\nwait 150\ntap CloseButton\nwait 5\ntap StoryMapButton\nwait 15\ntap StoryReadButton\nwait 30\n" +
				"tap StoryText\nwait 1\ntap StoryText\nwait 30\ndump\ntap EndDetailButton\nwait 5\ndump\ntap CloseButton\nwait 3\ntap NextButton\nwait 30\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "206"));
			string[] dumps = output.Split("\nUIRoot\n");
			Assert.Equal(4, dumps.Length);
			Assert.Contains("OtokoFilePointLabel \"30       \"", dumps[1]);
			Assert.Contains("Label \"5000\"", dumps[2]);
			Assert.Contains("CharaSelectAnimRoot", dumps[3]);
			Assert.DoesNotContain("ErrorPopup", output);
		}
	}
}
