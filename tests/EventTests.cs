using Xunit;

namespace Tests
{
	/// <summary>
	/// Events: my page's event button enters the event (entry, event master download through
	/// InitDownload) and opens the event my page with its notice bar, flick banners and the entry fever popup;
	/// the event's story (ids 2001-2009) from its story map, the ranking, the story map's event tab and the web pages.
	/// </summary>
	public class EventTests
	{
		// The entry, the download screen and the event my page with its popup take about 70 game seconds.
		internal const string ToEventMyPage = HostRun.ToMyPage + "tap EventMyPageButton\nwait 150\n";

		[Fact]
		public void EventButtonEntersTheEventAndShowsTheEventMyPage()
		{
			string output = HostRun.Run(ToEventMyPage + "dump\n", null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("NoticeLabel0 \"The event has started!\"", output);
			// More than the first banner: the carousel turns every 6 seconds and shows only those beside the centred one.
			Assert.Matches("Banner[1-4] texture=", output);
			Assert.Contains("Label \"Double motedo until the end of the month\"", output);
			Assert.DoesNotContain("Acquiring game data", output);
		}

		[Fact]
		public void StoryMapDetailShowsTheEventFilesTheUngainedFileAndTheEndStatus()
		{
			string output = HostRun.Run(ToEventMyPage + "tap CloseButton\nwait 5\ntap StoryMapButton\nwait 15\n" +
				"tap OtokoFileIcon#2\nwait 5\ntap GoEndStatusButton\nwait 10\ndump\n", null, 150, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("ChapterNameLabel \"Chapter 1: The masked guest\"", output);
			Assert.Contains("OtokoFileIconLabel \"No.004\"", output);
			Assert.Contains("comment \"Read chapter 2 to the end.\"", output);
			Assert.Contains("TitleIcon sprite=bg_event_end_status_popup_title", output);
			Assert.Contains("RightEndLamp texture=", output);
			Assert.DoesNotContain("Acquiring game data", output);
		}

		[Fact]
		public void EventStoryPlaysFromTheStoryMapThroughItsRoundSelectionJudgeAndEndSelectBackToTheEventMyPage()
		{
			// event_story_start_api: story 2001 (event 1, episode 2001) downloads its files (event_episode_download_api) and plays;
			// each event_story_end_api[event_story_id=N] names the next step: a round request after a ticket
			// (event_ticket_use_api), the character selection (its SQLite from the episode's data zip), the result judge,
			// the doubt-part info, the end select (its coin button's event charm exchange, whose answer names the end select's
			// story 2006 again; then the good end) and the last chapter, whose end goes back to the event my page.
			string output = HostRun.Run(ToEventMyPage + "tap CloseButton\nwait 5\ntap StoryMapButton\nwait 15\ntap StoryReadButton\nwait 45\ndump\n" +
				"tap StoryText\nwait 1\ntap StoryText\nwait 20\ndump\ntap YesButton\nwait 30\ndump\ntap ProceedButton\nwait 30\n" +
				"tap CharaIcon#2\nwait 5\ntap EnterBtn\nwait 5\ndump\ntap OKButton\nwait 30\ndump\ntap NextButton\nwait 30\ndump\n" +
				"tap GoDoubtButton\nwait 30\ndump\ntap CoinButton\nwait 10\ntap Buy\nwait 3\ntap OKButton\nwait 10\ndump\ntap CloseButton\nwait 5\n" +
				"tap OffGoodTab\nwait 3\ntap ProceedButton\nwait 30\ndump\ntap StoryText\nwait 30\ndump\n",
				null, 180, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("StoryText \"Narrator: The masked ball began at midnight.\"", output);
			Assert.Contains("NextChapterNameLabel \"Chapter 2: The first round\"", output);
			Assert.Contains("ClearedMessage \"You've successfully cleared Chapter 1: The masked guest !\"", output);
			Assert.Contains("Label \"Would you like to continue\\n on to The Butler's mask?\"", output);
			Assert.Contains("MissCountLabel \"1\"", output);
			Assert.Contains("AllowableMissCount \"3\"", output);
			Assert.Contains("RequireMotedoLabel \"500\"", output);
			Assert.Contains("Label \"Current Event \\nCool Points: 2,000 \\nCurrent Coins: 50\"", output);
			// The exchange's user status reaches the end select: its charm count, and with it the happy end.
			Assert.Contains("CurrentMotedoLabel \"2,000\"", output);
			int lastChapter = output.IndexOf("StoryText \"Guest: So you saw through my mask, Hana.\"");
			Assert.True(lastChapter > 0 && output.IndexOf("StoryMapButton texture=", lastChapter) > lastChapter);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void EmptyResultJudgeAndEndSelectAnswersStillShowTheirScreens()
		{
			// reg_step 245: event_story_start_api[reg_step=245] starts at the result judge, whose answer is empty (no
			// judgement): its Next button goes on (event_story_end_api[event_story_id=2604]) to the end select, whose
			// answer is empty too; it shows its header and the footer that leads on.
			string output = HostRun.Run(ToEventMyPage + "tap CloseButton\nwait 5\ntap StartButton\nwait 30\ndump\ntap NextButton\nwait 30\ndump\n",
				null, 150, ("DOUBT_SERVER_REG_STEP", "245"));
			string[] dumps = output.Split("LANNEZO.Core.VFAssetBundleManager\n");
			Assert.Contains("NextButton texture= [tap]", dumps[1]);
			Assert.Contains("EventMypage sprite=button_event_footer_mypage [tap]", dumps[2]);
			Assert.DoesNotContain("Exception", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void RankingOpensFromTheEventBannerWithItsBonusTabAndBorderCheck()
		{
			// Nothing sets EventRanking.EventRankingFlag, so the my page and footer ranking buttons stay hidden or
			// "coming soon"; the event my page's fourth flick banner names the EventRanking scene.
			// The pull-down's second border asks event_ranking_api[target_range_type=2] (the ranks around the player).
			string output = HostRun.Run(ToEventMyPage + "tap CloseButton\nwait 5\ntap Banner3\nwait 30\ndump\n" +
				"tap PullDown\nwait 5\ntap PullDownHighLight#2\nwait 20\ndump\n" +
				"tap RankingBonusTabOff\nwait 20\ntap BorderCheckButton\nwait 15\ndump\n", null, 150, ("DOUBT_SERVER_REG_STEP", "210"));
			string[] dumps = output.Split("LANNEZO.Core.VFAssetBundleManager\n");
			Assert.Contains("UserNameLabel \"Saki\"", dumps[1]);
			Assert.Contains("MyRankingLabel \"12\"", dumps[1]);
			Assert.Contains("Ranking sprite=button_event_footer_ranking_cs", dumps[1]);
			Assert.Contains("PullDownLabel \"Around you\"", dumps[2]);
			Assert.Contains("UserNameLabel \"Mio\"", dumps[2]);
			Assert.Contains("BodyLabel \"The masked guest's special file\"", output);
			Assert.Contains("BonusGiveDateLabel \"Bonus available: 1/5 12:00\"", output);
			Assert.Contains("MotedoLabel \"900\"", output);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void TheTicketCampaignOpensItsWebPage()
		{
			// reg_step 212 (mypage_api[reg_step=212]) adds a ticket campaign popup to my page, whose button opens
			// item_use_campaign_detail.php (the event info page: MovieTests).
			string campaign = HostRun.Run(HostRun.FirstStart +
				"tap OKButton\nwait 5\ndump\ntap CheckButton\nwait 10\ndump\n", null, 120, ("DOUBT_SERVER_REG_STEP", "212"));
			string[] dumps = campaign.Split("LANNEZO.Core.VFAssetBundleManager\n");
			Assert.Contains("Label \"Until  12/31 23:59\"", dumps[1]);
			Assert.Contains("CheckButton texture= [tap]", dumps[1]);
			Assert.Contains("        WebView\n", dumps[2]);
			Assert.DoesNotContain("Could not connect", campaign);
		}

		[Fact]
		public void StoryMapEventTabListsTheEventsAndTheOpenOneStartsItsStory()
		{
			// The story map's event tab (event_storymap_top_api): the open event's thumbnail enters it
			// (event_entry_status_api, its download through InitDownload, the event my page); the event my page's
			// story map button opens the detail popup, whose read button starts the event story.
			string output = HostRun.Run(HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap button_header_menu\ntap Story Map\nwait 5\ntap TabEventOff\nwait 15\ndump\n" +
				"tap FileThumbNailevent_thumb_1.png\nwait 90\ntap CloseButton\nwait 5\ntap StoryMapButton\nwait 15\ntap StoryReadButton\nwait 45\ndump\n",
				null, 150, ("DOUBT_SERVER_REG_STEP", "210"));
			string[] dumps = output.Split("LANNEZO.Core.VFAssetBundleManager\n");
			Assert.Contains("TabEventOn sprite=button_storymap_tab_event_on", dumps[1]);
			Assert.Contains("FileThumbNailevent_thumb_1.png texture= [tap]\n            OpenFrame sprite=object_storymap_event_now_open", dumps[1]);
			Assert.Contains("FileThumbNailevent_thumb_2.png texture= [tap]", dumps[1]);
			Assert.Contains("StoryText \"Narrator: The masked ball began at midnight.\"", dumps[2]);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void ReplayingAClearedMaskGoesOnToTheManyCharacterSelection()
		{
			// The first mask is cleared (event_story_selection_chara_api): the replay popup's OK sends choice 1, and
			// event_story_end_api[event_story_id=2003][event_choice_answer=1] names EventStorySelectionManyChara, whose
			// second mask ends the episode on the event my page.
			string output = HostRun.Run(ToEventMyPage + "tap CloseButton\nwait 5\ntap StartButton\nwait 30\ntap StoryText\nwait 1\ntap StoryText\nwait 20\n" +
				"tap YesButton\nwait 30\ntap ProceedButton\nwait 30\ntap CharaIcon\nwait 5\ntap EnterBtn\nwait 5\ntap OKButton\nwait 30\ndump\n" +
				"tap CharaIcon#2\nwait 5\ntap EnterBtn\nwait 5\ntap OKButton\nwait 30\ndump\n", null, 150, ("DOUBT_SERVER_REG_STEP", "210"));
			string[] dumps = output.Split("LANNEZO.Core.VFAssetBundleManager\n");
			Assert.Contains("IconSlot0\n            CharaIcon texture= [tap]\n              ClearedIcon texture=", dumps[1]);
			Assert.Contains("IconSlot1", dumps[1]);
			Assert.Contains("StoryMapButton texture= [tap]", dumps[2]);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void TheWebSelectionScenesShowTheSelectionReadBeforeThemAndSendTheirChoices()
		{
			// reg_step 240: event_story_start_api[reg_step=240] starts at the character selection (story 2600); its choice's
			// end answer names EventStorySelectionCharaWeb (2601), whose choice's answer names EventStorySelectionManyCharaWeb
			// (2602); the web scenes read the selection kept in SessionManager.Story; the last choice ends on the event my page.
			const string choose = "tap CharaIcon#2\nwait 5\ntap EnterBtn\nwait 5\ntap OKButton\nwait 35\ndump\n";
			string output = HostRun.Run(ToEventMyPage + "tap CloseButton\nwait 5\ntap StartButton\nwait 60\n" + choose + choose + choose,
				null, 150, ("DOUBT_SERVER_REG_STEP", "240"));
			string[] dumps = output.Split("LANNEZO.Core.VFAssetBundleManager\n");
			Assert.Contains("CharaSelectAnimRoot\n      CharaIcon texture= [tap]\n        ClearedIcon texture=", dumps[1]);
			Assert.Contains("IconSlot0\n            CharaIcon texture= [tap]\n              ClearedIcon texture=", dumps[2]);
			Assert.Contains("StoryMapButton texture= [tap]", dumps[3]);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void TheEnterButtonDoesNothingBeforeACharacterIsChosen()
		{
			// The character selection's enter button stays hidden until a character is tapped; a tap on it
			// before that opens no replay popup.
			string output = HostRun.Run(ToEventMyPage + "tap CloseButton\nwait 5\ntap StoryMapButton\nwait 15\ntap StoryReadButton\nwait 45\n" +
				"tap StoryText\nwait 1\ntap StoryText\nwait 20\ntap YesButton\nwait 30\ntap ProceedButton\nwait 30\n" +
				"tap EnterBtn\nwait 5\ndump\n",
				null, 180, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("EnterBtn texture= [tap]", output);
			Assert.Contains("BackToPrologueButton texture= [tap]", output);
			Assert.DoesNotContain("NGButton sprite=button_popup_no", output);
			Assert.DoesNotContain("Could not connect", output);
		}
	}
}
