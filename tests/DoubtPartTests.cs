using Xunit;

namespace Tests
{
	/// <summary>
	/// A story start whose answer carries doubt_part_milume_info shows the doubt-part info screen
	/// (its hurdle and miss-count labels, its downloaded images) before the story; its start button plays it.
	/// That story's end answer (story_end_api[story_id=151]) carries doubt_part_motedo_info: EndInfoMotedo shows
	/// the score and rank thresholds, and its start button plays the next story (152).
	/// </summary>
	public class DoubtPartTests
	{
		[Fact]
		public void MilumeInfoShowsBeforeTheStoryAndMotedoInfoAfterIt()
		{
			// reg_step 211: the server answers story_start_api[reg_step=211].json (with the milume info).
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap CloseButton\ntap CloseButton\nwait 2\ntap StartButton\nwait 10\ntap StartButton#2\nwait 30\ndump\n" +
				"tap Button#2\nwait 30\ntap StoryText\nwait 1\ndump\n" +
				"tap StoryText\nwait 1\ntap StoryText\nwait 5\ntap StoryText\nwait 1\ntap StoryText\nwait 20\ndump\n" +
				"tap Label\nwait 20\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "211"));
			Assert.Contains("Button texture=button_milumeinfo_doubt_start [tap]", output);
			Assert.Contains("Label \"900\"", output);
			Assert.Contains("Label \"300\"", output);
			Assert.Contains("StoryText \"Kai: You must be Hana. We have been waiting for you.\"", output);
			// EndInfoMotedo: score, then the S, A and B thresholds; its start button (named Label) plays story 152.
			Assert.Contains("Label texture=button_endinfo_start_story [tap]", output);
			Assert.Contains("Label \"1,250\"\n      Label \"3,000\"\n      Label \"2,000\"\n      Label \"1,000\"", output);
			Assert.Contains("StoryText \"Kai: Your score is in, Hana. The doubt part begins.\"", output);
			Assert.DoesNotContain("Acquiring game data failed", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void ChoosingSeasonTwoAsANewEntryDownloadsItAndStartsItsFirstStory()
		{
			// reg_step 211; Change Liar Route, page 2: choose_play_season_api[season_id=5][reg_step=211] (new entry) -> DoubtTwoInitDownload ->
			// StartStory -> story_start_api[season_id=5][reg_step=211] (story 261).
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap CloseButton\ntap CloseButton\nwait 2\ntap button_header_menu\ntap MenuBase#5\nwait 10\ntap NextButton\nwait 3\n" +
				"tap StartButton\nwait 20\ndump\nwait 140\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "211"));
			Assert.Contains("Background texture=d2_bg_initdownload_", output);
			Assert.Contains("StoryText \"Kai: Welcome back, Hana. A new liar is among us.\"", output);
			Assert.Contains("NowPlayEpisodeLabel \"The Second Doubt\"", output);
			Assert.DoesNotContain("Acquiring game data failed", output);
			Assert.DoesNotContain("Could not connect", output);
		}
			[Fact]
		public void TheStoryFootersEndInfoButtonShowsTheDoubtPartsEndInfo()
		{
			// A season-one story from the save slot: doubt_end_info_api's release hurdles and early clear bonus.
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap CloseButton\ntap CloseButton\nwait 2\ntap StartButton\nwait 10\ntap StartButton#2\nwait 30\n" +
				"tap EndInfoButton\nwait 10\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("Button sprite=button_releasehurdle_back_story [tap]", output);
			Assert.Contains("Label \"3000\"\n            Label \"900\"\n            Label \"2000\"\n            Label \"600\"", output);
			Assert.Contains("Label \"1250\"\n          Label \"2026/12/31 23:59\"\n          Label \"100\"", output);
			Assert.DoesNotContain("Acquiring game data failed", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void TheStoryFootersEndInfoButtonShowsTheLovePartsEndInfo()
		{
			// reg_step 215: save_slot_api[reg_step=215] puts a love-part story (2151) in slot 1; love_end_info_api gives its image.
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap CloseButton\ntap CloseButton\nwait 2\ntap StartButton\nwait 10\ntap StartButton#2\nwait 30\n" +
				"tap EndInfoButton\nwait 10\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "215"));
			Assert.Contains("StoryText \"Kai: The park is quiet tonight, Hana.\"", output);
			Assert.Contains("ReleaseHurdlePopup\n      PopupImage texture=\n      Button texture=button_endexplain_back_story [tap]", output);
			Assert.DoesNotContain("Acquiring game data failed", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void SwitchingToSeasonThreeAsANewEntryDownloadsItAndStartsItsFirstStory()
		{
			// reg_step 219; Change Liar Route, page 3: choose_play_season_api[season_id=9][reg_step=219] (new entry) ->
			// DoubtThreeInitDownload (doubt3_common_download_api) -> StartStory -> story_start_api[season_id=9][reg_step=219].
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap CloseButton\ntap CloseButton\nwait 2\ntap button_header_menu\ntap MenuBase#5\nwait 10\ntap NextButton\nwait 3\n" +
				"tap NextButton\nwait 3\ntap StartButton\nwait 20\ndump\nwait 80\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "219"));
			Assert.Contains("Background texture=d3_bg_initdownload_", output);
			Assert.Contains("StoryText \"Kai: The ferry is gone, Hana. Nobody leaves this island.\"", output);
			Assert.Contains("NowPlayEpisodeLabel \"The Third Doubt\"", output);
			Assert.DoesNotContain("GameServer: unknown", output);
			Assert.DoesNotContain("Acquiring game data failed", output);
			Assert.DoesNotContain("Could not connect", output);
		}
			[Fact]
		public void AfterTheFirstSeasonsClearTheTutorialPointsToTheLiarRouteChoice()
		{
			// reg_step 220 (DOUBT_ONE_CLEAR): doubt_map_api[reg_step=220] ends with the full-clear marker; once its
			// button has faded in, the go-to-DoubtTwo tutorial points at it, and the button opens Change Liar Route.
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap button_header_menu\ntap Story Map\nwait 15\ndump\ntap ReadEndButton\nwait 10\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "220"));
			string[] dumps = output.Split("LANNEZO.Core.VFAssetBundleManager\n");
			Assert.Contains("ReadEndButton texture=button_storymap_go_doubt_other [tap]\n    TutorialMask", dumps[1]);
			Assert.Contains("Finger texture=object_tutorial_arrow_upper_left", dumps[1]);
			Assert.Contains("StoryLineButton", dumps[2]);
			Assert.Contains("StartButton texture= [tap]", dumps[2]);
			Assert.DoesNotContain("TutorialMask", dumps[2]);
			Assert.DoesNotContain("Acquiring game data failed", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void TheEventBannersDoubtTwoDownloadDownloadsWhatIsNewAndGoesOnToTheDoubtTwoMyPage()
		{
			// reg_step 241: the event entry's event_common_download_api[reg_step=241] moves the user to 242, whose list
			// (event_common_download_api[reg_step=242]) has a newer init_image.zip; the event my page's second banner opens
			// DoubtTwoInitDownload (its background image is a button: the tap waits for it), which downloads it under the
			// event's images and then moves on to the DoubtTwo my page.
			string output = HostRun.Run(EventTests.ToEventMyPage + "tap CloseButton\nwait 5\ntap Banner1\ntap Background\ndump\nwait 120\ndump\n",
				null, 150, ("DOUBT_SERVER_REG_STEP", "241"));
			string[] dumps = output.Split("LANNEZO.Core.VFAssetBundleManager\n");
			Assert.Contains("Background texture= [tap]\n    ProgressBar\n      ProgressBarOff texture=object_download_progressbar_off", dumps[1]);
			Assert.Contains("CountLabel \"1 / 1\"", dumps[1]);
			Assert.Contains("NoticeLabel0 \"Season 2: a new liar awaits.\"", dumps[2]);
			Assert.DoesNotContain("NullReferenceException", output);
			Assert.DoesNotContain("Acquiring game data failed", output);
		}

		[Fact]
		public void SeasonTwoStatusPopupShowsItsTabsAndSwitchesToThePlayDoubtSelectTab()
		{
			// reg_step 211: the new season-two entry plays story 261; its footer's my page button leads to the
			// season-two my page, whose menu opens the season-two status popup with its two tabs.
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap CloseButton\ntap CloseButton\nwait 2\ntap button_header_menu\ntap MenuBase#5\nwait 10\ntap NextButton\nwait 3\n" +
				"tap StartButton\nwait 160\ntap MypageButton\nwait 2\ntap OKButton\nwait 30\n" +
				"tap button_header_menu\ntap Status\nwait 10\ndump\ntap TabPlayDoubtSelectOff\nwait 5\ndump\n",
				null, 300, ("DOUBT_SERVER_REG_STEP", "211"));
			Assert.Contains("TabPlayDoubtSelectOff texture= [tap]\n              TabDoubtOn texture= [tap]", output);
			Assert.Contains("TabPlayDoubtSelectOn texture= [tap]\n              TabDoubtOff texture= [tap]", output);
			Assert.Contains("PlaySelectDoubtButton texture= [tap]", output);
			Assert.DoesNotContain("Acquiring game data failed", output);
		}
	}
}
