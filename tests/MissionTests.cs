using Xunit;

namespace Tests
{
	/// <summary>
	/// Motedo missions, reached from a love chapter whose story start answer names the
	/// MotedoMission scene with a motedo hurdle: short of the hurdle the mission shows the user's
	/// score, the hurdle and the gap with the appeal-time and shop links, and the footer's my page
	/// button asks before leaving; at the hurdle it shows the challenge button, whose clear effect
	/// continues the story (story_end_api) into the chapter's scenario.
	/// </summary>
	public class MissionTests
	{
		private const string Chapters = "tap button_header_menu\ntap Story Map\nwait 5\ntap TabLoveOff\nwait 10\ntap ItemBackground\nwait 5\ntap StoryGoChapterButton\nwait 5\n";

		[Fact]
		public void MissionShowsItsProgressAndItsClearContinuesTheStory()
		{
			string output = HostRun.Run(HostRun.ToMyPage + Chapters +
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

		/// <summary>With reg_step 205 the love chapters' start answers name the season three and season two
		/// missions (select_story_start_api[story_id=1111|1121][reg_step=205]): each reads its own season's
		/// score (0) against the hurdle, and the season two mission's shop link opens the charm tab.</summary>
		[Fact]
		public void SeasonThreeAndSeasonTwoMissionsShowTheirOwnScores()
		{
			string output = HostRun.Run(HostRun.ToMyPage + Chapters +
				"tap ChapterHeartButton\nwait 40\ndump\ntap MypageButton\nwait 3\ntap OKButton\nwait 30\n" + Chapters +
				"tap ChapterHeartButton#2\nwait 15\ntap MotedoShopButton\nwait 10\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "205"));
			string[] dumps = output.Split("\nUIRoot\n");
			Assert.Equal(3, dumps.Length);
			Assert.Contains("Background sprite=bg_motedomission_notclear", dumps[1]);
			Assert.Contains("DiffMotedoScoreLabel \"1,200\"", dumps[1]);
			Assert.Contains("Background sprite=d2_bg_motedomission_notclear", dumps[2]);
			Assert.Contains("DiffMotedoScoreLabel \"1,500\"", dumps[2]);
			Assert.Contains("ShopHeader sprite=button_event_motedo_on", dumps[2]);
		}

		/// <summary>An event story whose start answer (event_story_start_api[reg_step=205]) names the event
		/// mission: the event charm score against its hurdle, and its shop link opens the event charm tab.</summary>
		[Fact]
		public void EventMissionShowsTheEventScoreAndItsShop()
		{
			string output = HostRun.Run(HostRun.ToMyPage + "tap EventMyPageButton\nwait 150\ntap CloseButton\nwait 5\ntap StoryMapButton\nwait 15\n" +
				"tap StoryReadButton\nwait 45\ndump\ntap EventMotedoShopButton\nwait 10\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "205"));
			Assert.Contains("Background sprite=bg_event_motedomission_notclear", output);
			Assert.Contains("RequiredEventMotedoScoreLabel \"3,000\"", output);
			Assert.Contains("ShopHeader sprite=button_event_evemotedo_on", output);
			Assert.Contains("CoinNumber \"6,000 Event Charm\"", output);
		}
	}
}
