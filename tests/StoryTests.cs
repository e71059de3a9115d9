using Xunit;

namespace Tests
{
	/// <summary>
	/// An episode started from the story map downloads its files and plays its scenario through
	/// the scenario engine stand-in one tap a line (name filled in, memo notice, movie); at its end the
	/// story-end API names the next chapter, which needs a ticket: AskUsingTicket asks, the ticket is
	/// used and the next chapter plays with its choice.
	/// The story's love meter, memo, history and text speed; season two's end select; an empty end select.
	/// </summary>
	public class StoryTests
	{
		[Fact]
		public void EpisodePlaysToItsEndAndTheNextChapterAfterATicket()
		{
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap button_header_menu\ntap Story Map\nwait 5\ntap ReadDoubtButton\nwait 15\ndump\n" +
				"tap StoryText\nwait 1\ntap StoryText\nwait 1\ndump\ntap StoryText\nwait 5\ndump\n" +
				"tap StoryText\nwait 1\ntap StoryText\nwait 15\ndump\n" +
				"tap YesButton\nwait 15\ntap StoryText\nwait 1\ndump\ntap Doubt Kai\nwait 1\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("StoryText \"Narrator: The letter arrived on a rainy evening.\"", output);
			Assert.Contains("NowPlayEpisodeLabel \"The First Doubt\"", output);
			Assert.Contains("Message \"Added to Memo\"", output);
			Assert.Contains("StoryText \"Kai: One of us is lying, Hana.\"", output);
			Assert.Contains("OptionButton sprite=button_footer_option", output);
			// story_end_api: the next chapter needs a ticket.
			Assert.Contains("NextChapterNameLabel \"Chapter 2: The Hall\"", output);
			Assert.Contains("RemainingTicketLabel \"3\"", output);
			// ticket_use_api: used; the next scenario plays.
			Assert.Contains("Choice2 \"Doubt Kai\"", output);
			Assert.Contains("StoryText \"Narrator: The choice is made.\"", output);
			Assert.DoesNotContain("Scenario not found", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void SaveSlotResumesAStoryWhoseNextChapterLacksATicketAndOpensTheTicketShop()
		{
			// save_slot_flag: my page's start button opens the save slots; story_start_api resumes story 131; its
			// chat (the story chat's CloseButton is the third) goes back to the story at the last sheet passed,
			// and its end (story_end_api[story_id=131]) leaves the player without tickets.
			string output = HostRun.Run(
				HostRun.ToMyPage + "tap StartButton\nwait 10\ndump\n" +
				"tap StartButton#2\nwait 15\ntap StoryText\nwait 1\ntap StoryText\nwait 5\ntap StoryText\nwait 5\n" +
				"tap MobileMenuButton\nwait 3\ntap StoryChatIcon\nwait 20\ndump\ntap CloseButton#3\nwait 15\ndump\n" +
				"tap StoryText\nwait 5\ntap StoryText\nwait 1\ntap StoryText\nwait 15\ndump\ntap YesButton\nwait 5\ndump\ntap YesButton\nwait 15\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("StoryNameLabel \"Chapter 1: The Invitation\"", output);
			Assert.Contains("StoryNameLabel \"Kai: First Date\"", output);
			Assert.Contains("FriendNameLabel \"Ren\"", output);
			Assert.Contains("StoryText \"Narrator: The hall was quiet, and every door was locked.\" [tap]", output);
			Assert.Contains("RemainingTicketLabel \"0\"", output);
			Assert.Contains("Background sprite=bg_popup_ticket_shortage", output);
			Assert.Contains("CoinNumber \"5 Tickets\"", output);
			Assert.DoesNotContain("Scenario not found", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void EndSelectStartsTheChosenEndAfterItsEndInfo()
		{
			// After story 102's "Doubt Kai" end, the achievement scene's EndSelectButton lists epilogue_selection_api's
			// ends; the released True End (story 191) is confirmed, select_story_start_api[story_id=191] shows its end
			// info (release_epilogue_hurdle) and its start button plays the epilogue, whose end returns to the map.
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap button_header_menu\ntap Story Map\nwait 5\ntap ReadDoubtButton\nwait 15\n" +
				"tap StoryText\nwait 1\ntap StoryText\nwait 1\ntap StoryText\nwait 5\ntap StoryText\nwait 1\ntap StoryText\nwait 15\n" +
				"tap YesButton\nwait 15\ntap StoryText\nwait 1\ntap Button\nwait 1\ntap StoryText\nwait 1\ntap Doubt Kai\nwait 1\ntap StoryText\nwait 20\n" +
				"tap EndSelectButton\nwait 15\ntap Button\nwait 2\ndump\ntap OKButton\nwait 20\ndump\ntap Button#2\nwait 15\ndump\n" +
				"tap StoryText\nwait 1\ntap StoryText\nwait 20\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("Label \"Continue to \\nTrue End\"", output);
			Assert.Contains("Button sprite=button_releasehurdle_start_story [tap]", output);
			Assert.Contains("Label \"2026/12/31\"", output);
			Assert.Contains("StoryText \"Kai: You saw through every lie, Hana.\"", output);
			// Its end (story_end_api[story_id=191], epilogue_clear_flag) goes back to the story map.
			Assert.Contains("TabDoubtOn sprite=button_storymap_tab_doubt_on", output);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Scenario not found", output);
		}

		[Fact]
		public void StorySettingsSwitchTheBgmAndAutoForwardPlaysOn()
		{
			// The footer's OptionButton opens the story menu: its settings popup switches the BGM off, and auto
			// forward then plays the scenario on (past the memo notice and the movie) with no taps.
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap button_header_menu\ntap Story Map\nwait 5\ntap ReadDoubtButton\nwait 15\ntap OptionButton\nwait 2\n" +
				"tap SettingsButton\nwait 3\ntap BgmOffButton\nwait 2\ndump\ntap CloseButton#3\nwait 2\ntap AutoForwardButton\nwait 30\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("BgmOnButton sprite=button_story_setting_valid_off [tap]", output);
			Assert.Contains("BgmOffButton sprite=button_story_setting_invalid_on", output);
			Assert.Contains("StoryText \"Kai: One of us is lying, Hana.\"", output);
			Assert.DoesNotContain("Scenario not found", output);
		}

		[Fact]
		public void LoveMeterMemoHistoryAndTextSpeedServeTheStory()
		{
			// story_start_api's love_meter_display_flag: the meter stands over the first line until tapped. The mobile menu's
			// notes open memo_1 (init_common), the history goes back two pages and plays from there, and the auto-forward
			// icon switches the text speed (low, normal, high) while the story forwards by itself.
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap button_header_menu\ntap Story Map\nwait 5\ntap ReadDoubtButton\nwait 15\ndump\ntap Button\nwait 3\n" +
				"tap StoryText\nwait 1\ntap StoryText\nwait 1\ntap MobileMenuButton\nwait 3\ntap NotesIcon\nwait 5\ndump\n" +
				"tap BackToStory\nwait 3\ntap OptionButton\nwait 2\ntap HistoryButton\nwait 3\ndump\n" +
				"tap BackButton\nwait 1\ntap BackButton\nwait 1\ndump\ntap PlayFromHereButton\nwait 5\ndump\n" +
				"tap OptionButton\nwait 2\ntap AutoForwardButton\nwait 0.5\ndump\ntap Icon\nwait 0.3\ntap Icon\nwait 0.5\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("LoveMeter\n      Mask sprite=bg_common_mask_slice", output);
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "Needle sprite=object_needle"));
			Assert.Contains("MemoText \"Kai sent the letter to the hall.\\nKai says one of us is lying.\"", output);
			Assert.Contains("MemoText sprite=memo_name_ren", output);
			Assert.Contains("HistoryLabel \"Narrator\\nThe hall was quiet, and every door was locked.\"\n          CurrentPageLabel \"3\"", output);
			Assert.Contains("HistoryLabel \"Narrator\\nThe letter arrived on a rainy evening.\"\n          CurrentPageLabel \"1\"", output);
			string played = output.Substring(output.LastIndexOf("CurrentPageLabel \"1\""));
			Assert.Contains("StoryText \"Narrator: The letter arrived on a rainy evening.\"", played);
			Assert.Contains("Icon sprite=object_story_auto_01 [tap]", output);
			Assert.Contains("Icon sprite=object_story_auto_03 [tap]", output);
			Assert.Contains("StoryText \"Kai: You must be Hana. We have been waiting for you.\"", played);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void SeasonTwoDoubtReplayReachesItsEndSelectAndPlaysTheChosenEnd()
		{
			// reg_step 218, season two (Change Liar Route, page 2): the map's cleared doubt is read again after the two
			// attention popups (select_story_start_api[story_id=2212], its episode download); its end
			// (story_end_api[story_id=2212]) names DoubtTwoAchievement, whose EndSelectButton opens DoubtTwoEndSelect
			// (epilogue_selection_api[episode_id=2222]); the True End (2214, epilogue_clear_flag) plays and returns to the map.
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap CloseButton\ntap CloseButton\nwait 2\ntap button_header_menu\ntap MenuBase#5\nwait 10\ntap NextButton\nwait 3\n" +
				"tap StartButton\nwait 100\ntap CloseButton\nwait 3\ntap button_header_menu\ntap Story Map\nwait 15\ntap DownArrow\nwait 5\n" +
				"tap ReadDoubtButton\nwait 3\ntap OKButton\nwait 3\ntap OKButton\nwait 30\ndump\ntap StoryText\nwait 1\ntap StoryText\nwait 20\n" +
				"dump\ntap EndSelectButton\nwait 15\ntap Button\nwait 2\ndump\ntap OKButton\nwait 20\ndump\n" +
				"tap StoryText\nwait 1\ntap StoryText\nwait 20\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "218"));
			Assert.Contains("StoryText \"Kai: The hidden room was open all along, Hana.\"", output);
			Assert.Contains("EndSelectButton sprite=button_achievement_endselect [tap]", output);
			Assert.Contains("Label \"Continue to \\nSecond Season: The Hidden Room\\nTRUE END\"", output);
			Assert.Contains("StoryText \"Kai: Only you found the way out, Hana.\"", output);
			string back = output.Substring(output.LastIndexOf("Only you found the way out"));
			Assert.Contains("ChapterProgressLabel \"1 / 5\"", back);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Scenario not found", output);
		}

		[Theory]
		[InlineData("208")]
		[InlineData("209")]
		public void AnEmptyEndSelectAnswerStillShowsTheEndSelect(string regStep)
		{
			// My page's save slot resumes (story_start_api[reg_step=208], [reg_step=209]) at season one's and season two's
			// achievement screen; its end select's answer is empty (epilogue_selection_api[reg_step=208],
			// [episode_id=2222][reg_step=209]): the background shows, with no ends.
			string output = HostRun.Run(HostRun.ToMyPage +
				"tap StartButton\nwait 10\ntap StartButton#2\nwait 60\ntap EndSelectButton\nwait 15\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", regStep));
			Assert.Contains("    Background\n      Background texture=\n    Control\n", output);
			Assert.DoesNotContain("Exception", output);
		}
	}
}
