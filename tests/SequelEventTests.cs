using Xunit;

namespace Tests
{
	/// <summary>
	/// The sequel tab of the story map. An event not yet entered is entered
	/// (sequel_event_entry_status_api), its start page shown, its files downloaded (sequel_event_common_download_api)
	/// and its stories played (sequel_event_story_start_api / _end_api, a ticket through sequel_ticket_use_api) up to
	/// its achievement; the footer's info button opens the sequel_info page. A released character route starts through
	/// sequel_event_select_story_start_api into the character selection (sequel_event_story_selection_chara_api). A cleared event's rank button opens
	/// its detail popup (sequel_event_storymap_detail_api) and from there its end status (..._user_episode_end_status_api);
	/// a playing event's detail popup starts its story.
	/// </summary>
	public class SequelEventTests
	{
		private const string ToSequelTab =
			HostRun.FirstStart +
			"tap OKButton\nwait 2\ntap button_header_menu\ntap Story Map\nwait 5\ntap TabSequelOff\nwait 90\n";

		[Fact]
		public void EnteringASequelEventPlaysItsStoriesUpToItsAchievement()
		{
			// reg_step 217: sequel_map_api[reg_step=217] (event 2100, not entered; story 2101, then 2102 for a ticket).
			string output = HostRun.Run(ToSequelTab +
				"tap ReadStoryButton\nwait 10\ndump\ntap CloseButton\nwait 30\ndump\n" +
				"tap EndInfoButton\nwait 5\ndump\ntap CloseButton#3\nwait 5\n" +
				"tap StoryText\nwait 1\ntap StoryText\nwait 20\ndump\ntap YesButton\nwait 20\ndump\n" +
				"tap StoryText\nwait 1\ntap StoryText\nwait 30\ndump\ntap NextButton\nwait 60\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "217"));
			string[] dumps = output.Split("LANNEZO.Core.VFAssetBundleManager\n");
			Assert.Contains("WebView", dumps[1]);
			Assert.Contains("StoryText \"Kai: The night train leaves at ten, Hana. Will you board it?\"", dumps[2]);
			Assert.Contains("NowPlayEpisodeLabel \"The Night Train\"", dumps[2]);
			Assert.Contains("WebView", dumps[3]);
			Assert.Contains("NextChapterNameLabel \"Part 2: The Last Car\"", dumps[4]);
			Assert.Contains("StoryText \"Kai: The last car is empty, Hana. Someone got off early.\"", dumps[5]);
			Assert.Contains("OtokoFilePointLabel \"30       \"", dumps[6]);
			Assert.Contains("TabSequelOn sprite=button_storymap_tab_sequel_on", dumps[7]);
			Assert.DoesNotContain("GameServer: unknown", output);
			Assert.DoesNotContain("Acquiring game data failed", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void AReleasedCharacterRouteStartsAsASequelStoryAndItsChoiceContinuesIt()
		{
			// Event 2110 (second on the map) has its character route released. Its button starts story 2121 through
			// sequel_event_select_story_start_api (the sequel season is set by the button itself, not left from an earlier
			// story): a character selection from the event's data zip; the choice goes to
			// sequel_event_story_end_api[sequel_event_story_id=2121][sequel_event_choice_answer=2] and story 2122 (script/8/2110).
			string output = HostRun.Run(ToSequelTab +
				"tap UpArrow\nwait 5\ntap StoryInfoButton\nwait 60\ntap CharaIcon#2\nwait 5\ntap EnterBtn\nwait 5\ndump\ntap OKButton\nwait 60\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "217"));
			Assert.Contains("Label \"Would you like to continue\\n on to The Conductor?\"", output);
			Assert.Contains("StoryText \"Kai: So the conductor pulled the brake, Hana. He saw someone jump.\"", output);
			Assert.DoesNotContain("The First Doubt", output);
			Assert.DoesNotContain("GameServer: unknown", output);
			Assert.DoesNotContain("Acquiring game data failed", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void TheDetailPopupShowsTheFilesAndEndStatusAndReadsThePlayingEventsStory()
		{
			// The shared sequel map: event 1 cleared (rank button), then one in play (rank help icon, whose detail
			// popup has the read button; its story comes from sequel_event_story_start_api after the event's download).
			string output = HostRun.Run(ToSequelTab + "tap RankButton\nwait 10\ndump\ntap GoEndStatusButton\nwait 10\ndump\n" +
				"tap CloseButton#2\nwait 3\ntap CloseButton\nwait 3\ntap UpArrow\nwait 5\ntap RankQuestionIcon\nwait 10\ntap StoryReadButton\nwait 60\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("GoEndStatusButton sprite=button_event_storymap_detail_go_end_status [tap]", output);
			Assert.Contains("OtokoFileIconLabel \"No.001\"", output);
			Assert.Contains("OtokoFileIconLabel \"No.004\"", output);
			Assert.Contains("TitleIcon sprite=bg_event_end_status_popup_title", output);
			Assert.Contains("CharaNameIcon texture=\n            ClearIcon texture=\n          Base\n            CharaNameIcon texture=\n        CloseButton", output);
			Assert.Contains("StoryText \"Kai: The night train leaves at ten, Hana. Will you board it?\"", output);
			Assert.DoesNotContain("GameServer: unknown", output);
			Assert.DoesNotContain("Acquiring game data failed", output);
			Assert.DoesNotContain("Could not connect", output);
		}
	}
}
