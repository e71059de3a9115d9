using Xunit;

namespace Tests
{
	/// <summary>
	/// My page after the boot: the header, the notice bar, the popup chain (login bonus, route
	/// select, news), the receive box with its receive-all, the status popup, the back-key popup, the
	/// menu and footer moves and the season switch.
	/// </summary>
	public class MyPageTests
	{
		[Fact]
		public void MyPageShowsItsPopupsAndTheReceiveBoxReceivesAll()
		{
			string output = HostRun.Run(
				HostRun.FirstStart +
				"dump\ntap OKButton\nwait 5\ntap CloseButton\nwait 5\ntap CloseButton\nwait 5\n" +
				"tap button_header_menu\ntap Present Box(2)\nwait 20\ndump\ntap WholeReceiveButton\nwait 20\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("PlayerNameLabel \"Hana\"", output);
			Assert.Contains("NoticeLabel1 \"Log in every day for bonus coins.\"", output);
			Assert.Contains("Stamp sprite=object_loginbonus_get_icon", output);
			Assert.Contains("ItemCaption \"Apology gift\"", output);
			Assert.Contains("Label \"Tickets: 1\\nCoins: 10\"", output);
			Assert.Contains("CoinNumLabel \"160\"", output);
			Assert.DoesNotContain("Acquiring game data", output);
		}

		[Fact]
		public void StatusPopupBackKeyAndMenuAndFooterButtonsReachTheirScreens()
		{
			string output = HostRun.Run(HostRun.ToMyPage +
				"tap button_header_menu\ntap Status\nwait 10\ndump\ntap TabLoveOff\nwait 10\ndump\ntap CloseButton\nwait 3\nback\nwait 3\ndump\ntap NGButton\nwait 3\n" +
				"tap button_header_menu\ntap News\nwait 10\ndump\ntap CloseButton\nwait 5\ntap button_header_menu\ntap Liar Files\nwait 30\ndump\ntap HelpButton\nwait 30\ndump\n" +
				"tap AppealTimeButton\nwait 30\ndump\ntap StoryMapButton\nwait 30\ndump\ntap OtokoZukan\nwait 10\ndump\n" +
				"tap CloseButton\nwait 5\ntap MypageButton\nwait 60\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("TrueEndLamp sprite=object_status_popup_doubt_part_true_on", output);
			Assert.Contains("LoveEndLamp sprite=object_status_popup_doubt_part_love_on", output);
			Assert.Contains("SecretCover texture=object_status_popup_love_part_cover_secret", output);
			Assert.Contains("Label \"Are you sure \\nyou want to quit the app?\"", output);
			// The news menu entry and, with the zukan not released, the footer's zukan button open the news.
			Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(output, "      PopupBase texture=").Count);
			Assert.Contains("TabDoubtOn sprite=button_storymap_tab_doubt_on", output);
			Assert.Contains("OtokoZukanExplanationButton", output);
			Assert.Contains("Button sprite=button_help_faq", output);
			Assert.Contains("    AppealTimeTop", output);
			Assert.DoesNotContain("Acquiring game data", output);
		}

		[Fact]
		public void ChangeRouteSwitchesBetweenTheThreeSeasonsWithTheirPopups()
		{
			string output = HostRun.Run(HostRun.ToMyPage +
				"tap button_header_menu\ntap Change Liar Route\nwait 15\ndump\ntap NextButton\nwait 5\ntap StartButton\nwait 90\ndump\n" +
				"tap CloseButton\nwait 10\ndump\ntap CloseButton\nwait 20\ntap CheckButton\nwait 20\ndump\ntap OKButton\nwait 10\n" +
				"tap button_header_menu\ntap Change Liar Route\nwait 15\ntap NextButton\nwait 5\ntap StartButton\nwait 90\ndump\ntap CloseButton\nwait 5\n" +
				"tap button_header_menu\ntap Change Liar Route\nwait 15\ntap BackButton\nwait 5\ntap BackButton\nwait 5\ntap StartButton\nwait 90\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("CurrentPlayDoubtImage", output);
			Assert.Contains("NoticeLabel0 \"Season 2: a new liar awaits.\"", output);
			Assert.Contains("Label \"Until  12/31 23:59\"", output);
			Assert.Contains("    ComebackPopup", output);
			Assert.Contains("NoticeLabel0 \"Season 3: a new liar awaits.\"", output);
			Assert.True(output.LastIndexOf("NoticeLabel0 \"New episodes are out now!\"") > output.LastIndexOf("Season 3: a new liar awaits."));
			// Each my page's own answer opens or closes the event (event_id 0 in seasons two and three, 1 in season one).
			string[] dumps = output.Split("LANNEZO.Core.VFAssetBundleManager\n");
			Assert.DoesNotContain("EventMyPageButton", dumps[2]);
			Assert.Contains("EventMyPageButton", dumps[dumps.Length - 1]);
			Assert.DoesNotContain("Acquiring game data", output);
		}

		/// <summary>
		/// reg_step 216 (mypage_api[reg_step=216]): the lead banner, campaign and comeback popups follow each other,
		/// then the offer slides in, its popup lists two love episodes; the first one's confirm popup is closed (the
		/// offer popup comes back) and the second one is exchanged (offer_episode_exchange_history_api). The complete
		/// popup's go-chapter button opens that episode's chapters on the love map (love_map_api, episode type 2).
		/// </summary>
		[Fact]
		public void LeadCampaignComebackPopupsThenTheOfferExchangesAnEpisode()
		{
			string output = HostRun.Run(
				HostRun.FirstStart +
				"wait 60\ndump\ntap CloseButton\nwait 10\ndump\ntap CloseButton\nwait 10\ntap CheckButton\nwait 10\ndump\ntap OKButton\nwait 10\n" +
				"tap CloseButton\nwait 10\ntap CloseButton\nwait 60\ndump\ntap PopupButton\nwait 20\ndump\ntap Buy\nwait 5\ntap CloseButton\nwait 5\n" +
				"tap Buy#2\nwait 5\ndump\ntap OKButton\nwait 20\ndump\ntap OKButton\nwait 20\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "216"));
			Assert.Contains("        Banner texture= [tap]", output);
			Assert.Contains("CampaignBackground texture=", output);
			Assert.Contains("    ComebackPopup", output);
			Assert.Contains("PopupButton sprite=button_checknow [tap]", output);
			Assert.Contains("EpisodeName \"Love episode: Starlight\"", output);
			Assert.Contains("Title \"Exchange Completed\"", output);
			Assert.Contains("Label \"Love episode: Starlight\"", output);
			// The love map's chapters of Starlight (its price, 50, on the offscreen purchase button), not its loading indicator.
			string[] dumps = output.Split("LANNEZO.Core.VFAssetBundleManager\n");
			Assert.Contains("ChapterHeartButton texture= [tap]", dumps[dumps.Length - 1]);
			Assert.Contains("PurchaseButtonText \"50\"", dumps[dumps.Length - 1]);
			Assert.DoesNotContain("LoadingIndicator", dumps[dumps.Length - 1]);
			Assert.DoesNotContain("Exception", output);
			Assert.DoesNotContain("nothing clickable", output);
			Assert.DoesNotContain("Acquiring game data", output);
		}

		/// <summary>Season three's status popup lists its doubts' endings.</summary>
		[Fact]
		public void SeasonThreeStatusPopupListsItsDoubts()
		{
			string output = HostRun.Run(HostRun.ToMyPage +
				"tap button_header_menu\ntap Change Liar Route\nwait 15\ntap NextButton\nwait 5\ntap NextButton\nwait 5\ntap StartButton\nwait 90\n" +
				"tap CloseButton\nwait 10\ntap CloseButton\nwait 10\ntap button_header_menu\ntap Status\nwait 10\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("Subject texture=d3_object_status_popup_doubt_part_subject", output);
			Assert.Contains("DoubtIcon sprite=object_status_popup_doubt_part_2nd", output);
		}

		/// <summary>In a season-one story, the mobile menu's character button opens the profile page (chara_profile.php) in a web view popup that closes again.</summary>
		[Fact]
		public void StoryMenuOpensTheCharacterProfilePage()
		{
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap button_header_menu\ntap Story Map\nwait 5\ntap ReadDoubtButton\nwait 15\ntap MobileMenuButton\nwait 3\n" +
				"tap CharaProfileIcon\nwait 10\ndump\ntap CloseButton#3\nwait 5\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			string[] dumps = output.Split("LANNEZO.Core.VFAssetBundleManager");
			Assert.Equal(3, dumps.Length);
			Assert.Contains("CharaProfileIcon sprite=button_mobile_character [tap]", dumps[1]);
			Assert.Contains("        WebView\n", dumps[1]);
			Assert.DoesNotContain("WebView", dumps[2]);
		}

		/// <summary>
		/// reg_step 211: season two entered from Change Liar Route starts its first story (story_start_api[season_id=5][reg_step=211]);
		/// there the character button opens season two's profile page, and back on season two's my page the status popup
		/// lists its doubts. The popup picks its view by the season the story answers name (Story.PlayingSeason): before any
		/// story of the session it stays empty.
		/// </summary>
		[Fact]
		public void SeasonTwoProfilePageAndStatusPopupAfterItsStoryStarted()
		{
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap CloseButton\ntap CloseButton\nwait 2\ntap button_header_menu\ntap MenuBase#5\nwait 10\ntap NextButton\nwait 3\n" +
				"tap StartButton\nwait 100\ntap MobileMenuButton\nwait 3\ntap CharaProfileIcon\nwait 10\ndump\ntap CloseButton#3\nwait 5\n" +
				"tap MypageButton\nwait 5\ntap OKButton\nwait 80\ntap CloseButton\nwait 10\ntap CloseButton\nwait 10\ntap button_header_menu\ntap Status\nwait 10\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "211"));
			string[] dumps = output.Split("LANNEZO.Core.VFAssetBundleManager");
			Assert.Equal(3, dumps.Length);
			Assert.Contains("CharaProfileIcon sprite=button_mobile_character [tap]", dumps[1]);
			Assert.Contains("        WebView\n", dumps[1]);
			Assert.Contains("NoticeLabel0 \"Season 2: a new liar awaits.\"", dumps[2]);
			Assert.Contains("Subject texture=d2_object_status_popup_doubt_part_subject", dumps[2]);
			Assert.Contains("LoveEndLamp sprite=object_status_popup_doubt_part_love_on", dumps[2]);
		}

		/// <summary>A left flick on the open menu's mask closes the menu, as a tap on the mask does: the mask
		/// (enabled only while the menu is open) stops taking taps.</summary>
		[Fact]
		public void LeftFlickOnTheOpenMenuClosesIt()
		{
			string output = HostRun.Run(HostRun.ToMyPage +
				"tap button_header_menu\nwait 3\ndump\nswipe left Mask\nwait 3\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			string[] dumps = output.Split("LANNEZO.Core.VFAssetBundleManager\n");
			Assert.Equal(3, dumps.Length);
			Assert.Contains("      Mask sprite= [tap]\n", dumps[1]);
			Assert.Contains("      Mask sprite=\n", dumps[2]);
		}
	}
}
