using Xunit;

namespace Tests
{
	/// <summary>
	/// The story map from my page: the doubt part with its episodes from doubt_map_api, and the
	/// love part tab with its characters from love_map_api, where an episode is exchanged for coins; a cleared
	/// doubt's ends (one by one and as a set, seasons one to three), its achievement and replay popups, the shop's
	/// story exchange and the event tab.
	/// </summary>
	public class StoryMapTests
	{
		[Fact]
		public void StoryMapShowsItsPartsAndExchangesALoveEpisode()
		{
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap button_header_menu\ntap Story Map\nwait 5\ndump\ntap TabLoveOff\nwait 10\ndump\n" +
				"tap ItemBackground\nwait 5\ndrag left ItemBackground\nwait 3\ntap StoryPurchaseButton\nwait 5\ndump\ntap OKButton\nwait 10\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("TabDoubtOn sprite=button_storymap_tab_doubt_on", output);
			Assert.Contains("DoubtPiece2", output);
			Assert.Contains("ChapterProgressLabel \"1 / 5\"", output);
			Assert.Contains("EarlyClearBonusLabel \"100\"", output);
			Assert.Contains("TabLoveOn sprite=button_storymap_tab_love_on", output);
			Assert.Contains("WhatsLovePartButton", output);
			// A love episode not yet bought (the strip's second, dragged to) exchanged for coins through its confirm popup and episode_exchange_api.
			Assert.Contains("Title \"Exchange Coins \\nfor Story?\\n\"", output);
			Assert.Contains("Label \"Kai: The Promise\"", output);
			Assert.Contains("Title \"Exchange Completed\"", output);
			Assert.Contains("Label \"Current Coins: 50\"", output);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void SequelTabLoadsItsEpisodesAndTheirImages()
		{
			// sequel_map_api: the tab switches once the episodes' ten piece and button images are downloaded.
			// Reading an episode asks first, with the map's warning_message, whether to start it over.
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap button_header_menu\ntap Story Map\nwait 5\ntap TabSequelOff\nwait 90\ndump\ntap ReadStoryButton\nwait 10\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("TabSequelOn sprite=button_storymap_tab_sequel_on", output);
			Assert.Contains("ReadStoryButton", output);
			Assert.Contains("StoryInfoButton", output);
			Assert.Contains("Background sprite=bg_storymap_popup_initialize_confirm_sequel", output);
			Assert.Contains("Label \"A second play starts this episode over.\"", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		const string Boot218 =
			HostRun.FirstStart +
			"tap OKButton\nwait 2\ntap button_header_menu\ntap Story Map\nwait 5\n";

		[Fact]
		public void ClearedDoubtSellsItsEndsOneByOneAndAsASet()
		{
			// reg_step 218: doubt_map_api[reg_step=218] (episode 1 cleared, 1000 coins). The end list (ReadEndButton) exchanges
			// the True End through epilogue_exchange_api, then the end set through epilogue_set_exchange_api.
			string output = HostRun.Run(Boot218 +
				"tap ReadEndButton\nwait 10\ndump\ntap ButtonEnd\nwait 3\ndump\ntap OKButton\nwait 5\ndump\n" +
				"tap OKButton\nwait 10\ntap ButtonEndSetLink\ntap ButtonEndSet\nwait 3\ntap OKButton\nwait 5\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "218"));
			Assert.Contains("LabelEndSetButton \"End Set 500 Coins\"", output);
			Assert.Contains("LabelEndButton \"True End 300 Coins\"", output);
			Assert.Contains("Label \"Coins needed: 300 \\nCurrent Coins: 1,000\"", output);
			Assert.Contains("Title \"Exchange Completed\"\n        Label \"Current Coins: 700\"", output);
			Assert.Contains("Title \"Exchange Completed\"\n        Label \"Current Coins: 500\"", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void ClearedDoubtShowsItsAchievementAndAsksBeforeReplaying()
		{
			// The rank button shows the doubt's scores; reading a cleared doubt again asks twice (the map's
			// round_play_warning_message, then the episode name) before the story starts.
			string output = HostRun.Run(Boot218 +
				"tap RankButton\nwait 5\ndump\ntap CloseButton\nwait 3\ntap ReadDoubtButton\nwait 3\ndump\n" +
				"tap OKButton\nwait 3\ndump\ntap OKButton\nwait 15\ntap StoryText\nwait 1\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "218"));
			Assert.Contains("TotalMilumeTitle \"The First Doubt Savvy Points\"\n        Score \"400\"", output);
			Assert.Contains("EndDetailButton sprite=button_achievement_end_detail [tap]", output);
			Assert.Contains("Background sprite=bg_storymap_popup_initialize_confirm\n        Label \"Reading it again starts the doubt over.\"", output);
			Assert.Contains("EpisodeName \"Start :\\n\" The First Doubt \"\"", output);
			Assert.Contains("StoryText \"Kai: You must be Hana. We have been waiting for you.\"", output);
			Assert.DoesNotContain("Scenario not found", output);
		}

		[Fact]
		public void StoryShopListsEpisodesAndExchangesAnEnd()
		{
			// The shop's story exchange: episode_list_api fills the drum, its OK lists episode_detail_list_api's ends and set;
			// an end is exchanged (epilogue_exchange_api) and the complete popup leads to the story map.
			string output = HostRun.Run(Boot218 +
				"tap Button\nwait 5\ntap ButtonStoryExchange\nwait 10\ndump\ntap OKButton#2\nwait 10\ndump\n" +
				"tap Buy\nwait 3\ntap OKButton#2\nwait 10\ndump\ntap OKButton#2\nwait 10\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "218"));
			Assert.Contains("Kai: Love Episodes \"Kai: Love Episodes\"", output);
			Assert.Contains("CoinNumber \"End Set One\"\n              Text \"500 Coins: every end of the first doubt.\"", output);
			Assert.Contains("MaskStoryComplete sprite=object_storyshop_complete", output);
			Assert.Contains("Label \"Current Coins: 700\"\n        OKButton sprite=button_go_storymap [tap]", output);
			Assert.Contains("TabDoubtOn sprite=button_storymap_tab_doubt_on", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void SeasonTwoMapSellsAnEndOfItsClearedDoubt()
		{
			// Change Liar Route, page 2 (not a new entry): the season-two my page, whose menu opens DoubtTwoStoryMap
			// (doubt2_doubt_map_api[reg_step=218]: a prologue and a cleared doubt, then the other-doubt goal). One step down,
			// the doubt's end list exchanges its True End; the complete popup's OK reloads the season-two map.
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap CloseButton\ntap CloseButton\nwait 2\ntap button_header_menu\ntap MenuBase#5\nwait 10\ntap NextButton\nwait 3\n" +
				"tap StartButton\nwait 100\ntap CloseButton\nwait 3\ntap button_header_menu\ntap Story Map\nwait 15\ndump\ntap DownArrow\nwait 5\n" +
				"tap ReadEndButton\nwait 10\ndump\ntap ButtonEnd\nwait 3\ntap OKButton\nwait 5\ndump\ntap OKButton\nwait 10\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "218"));
			Assert.Contains("ReadEndButton texture=button_storymap_go_doubt_other [tap]", output);
			Assert.Contains("ChapterProgressLabel \"1 / 5\"", output);
			Assert.Contains("LabelEndButton \"Read the Love End\"", output);
			Assert.Contains("Title \"Exchange Completed\"\n        Label \"Current Coins: 700\"", output);
			Assert.Contains("CoinNumLabel \"700\"", output);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void SeasonThreeMapSellsTheEndSetOfItsClearedDoubt()
		{
			// Change Liar Route, page 3: the season-three my page's menu opens DoubtThreeStoryMap
			// (doubt3_doubt_map_api[reg_step=218]); one step down, the cleared doubt's end set is bought with coins
			// (epilogue_set_exchange_api) and the complete popup's OK reloads the season-three map.
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap CloseButton\ntap CloseButton\nwait 2\ntap button_header_menu\ntap MenuBase#5\nwait 10\ntap NextButton\nwait 3\n" +
				"tap NextButton\nwait 3\ntap StartButton\nwait 100\ntap CloseButton\nwait 3\ntap button_header_menu\ntap Story Map\nwait 15\ntap DownArrow\nwait 5\n" +
				"tap ReadEndButton\nwait 10\ndump\ntap ButtonEndSetLink\ntap ButtonEndSet\nwait 3\ntap OKButton\nwait 5\ndump\ntap OKButton\nwait 10\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "218"));
			Assert.Contains("LabelEndSetButton \"End Set 500 Coins\"", output);
			Assert.Contains("LabelEndButton \"Read the Secret End\"", output);
			Assert.Contains("Title \"Exchange Completed\"\n        Label \"Current Coins: 500\"", output);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void LoveChapterShowsHisTrueFace()
		{
			// The love tab's character chapter: its "his true face" button opens the character detail popup.
			string output = HostRun.Run(Boot218 +
				"tap TabLoveOff\nwait 10\ntap ItemBackground\nwait 5\ntap StoryGoChapterButton\nwait 5\ntap HisTrueFaceButton\nwait 5\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("Background sprite=bg_storymap_chara_detail_popup\n        DetailTexture", output);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void StoryShopChosenTwiceListsItsEndsFromTheTop()
		{
			// Choosing a story a second time rebuilds the shop's list; its rows start again at the top, so the
			// third row's Buy is on screen and opens the coin exchange.
			string output = HostRun.Run(Boot218 +
				"tap Button\nwait 5\ntap ButtonStoryExchange\nwait 10\ntap OKButton#2\nwait 10\n" +
				"tap OKButton\nwait 5\ntap OKButton#2\nwait 10\ntap Buy#3\nwait 3\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "218"));
			Assert.DoesNotContain("nothing clickable matches \"Buy#3\"", output);
			Assert.Contains("Title \"Exchange Coins \\nfor Story?\\n\"\n        Label \"Coins needed: 500 \\nCurrent Coins: 1,000\"", output);
			Assert.DoesNotContain("Could not connect", output);
		}
	}
}
