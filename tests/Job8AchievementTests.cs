using Xunit;

namespace Tests
{
	/// <summary>
	/// Job 8: the challenge list from my page's Missions entry: its tabs and progress, a challenge's
	/// detail popup, and receiving a cleared challenge's reward (its chara file popup).
	/// </summary>
	public class Job8AchievementTests
	{
		[Fact]
		public void ChallengeListShowsProgressDetailAndReceivesAReward()
		{
			string output = HostRun.Run(
				"wait 14\ntap CheckBox\ntap CheckBox#2\ntap PolicyDetailButton\nwait 6\ntap Background\ntap OKButton\nwait 80\n" +
				"tap OKButton\nwait 5\ntap CloseButton\nwait 5\ntap CloseButton\nwait 5\n" +
				"tap Missions(1)\nwait 10\ntap RewardItemReceiveButton#2\nwait 10\ndump\ntap CloseButton#2\nwait 5\n" +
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
				"wait 14\ntap CheckBox\ntap CheckBox#2\ntap PolicyDetailButton\nwait 6\ntap Background\ntap OKButton\nwait 80\n" +
				"tap OKButton\nwait 2\ntap Story Map\nwait 5\ntap ReadDoubtButton\nwait 15\n" +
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
	}
}
