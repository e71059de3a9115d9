using Xunit;

namespace Tests
{
	/// <summary>
	/// Job 3: the story map from my page: the doubt part with its episodes from doubt_map_api, and the
	/// love part tab with its characters from love_map_api, where an episode is exchanged for coins.
	/// </summary>
	public class Job3StoryMapTests
	{
		[Fact]
		public void StoryMapShowsItsPartsAndExchangesALoveEpisode()
		{
			string output = HostRun.Run(
				"wait 14\ntap CheckBox\ntap CheckBox#2\ntap PolicyDetailButton\nwait 6\ntap Background\ntap OKButton\nwait 80\n" +
				"tap OKButton\nwait 2\ntap Story Map\nwait 5\ndump\ntap TabLoveOff\nwait 10\ndump\n" +
				"tap ItemBackground\nwait 5\ntap StoryPurchaseButton\nwait 5\ndump\ntap OKButton\nwait 10\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("TabDoubtOn sprite=button_storymap_tab_doubt_on", output);
			Assert.Contains("DoubtPiece2", output);
			Assert.Contains("ChapterProgressLabel \"1 / 5\"", output);
			Assert.Contains("EarlyClearBonusLabel \"100\"", output);
			Assert.Contains("TabLoveOn sprite=button_storymap_tab_love_on", output);
			Assert.Contains("WhatsLovePartButton", output);
			// A love episode exchanged for coins through its confirm popup and episode_exchange_api.
			Assert.Contains("Title \"Exchange Coins \\nfor Story?\\n\"", output);
			Assert.Contains("Label \"Kai: First Date\"", output);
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
				"wait 14\ntap CheckBox\ntap CheckBox#2\ntap PolicyDetailButton\nwait 6\ntap Background\ntap OKButton\nwait 80\n" +
				"tap OKButton\nwait 2\ntap Story Map\nwait 5\ntap TabSequelOff\nwait 90\ndump\ntap ReadStoryButton\nwait 10\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("TabSequelOn sprite=button_storymap_tab_sequel_on", output);
			Assert.Contains("ReadStoryButton", output);
			Assert.Contains("StoryInfoButton", output);
			Assert.Contains("Background sprite=bg_storymap_popup_initialize_confirm_sequel", output);
			Assert.Contains("Label \"A second play starts this episode over.\"", output);
			Assert.DoesNotContain("Could not connect", output);
		}
	}
}
