using Xunit;

namespace Tests
{
	/// <summary>
	/// The men catalogue from my page's menu: its file list (new mark, high-rarity effect,
	/// files not gained as question marks), a file's popup, its still saved into the data folder,
	/// and the ranking tab with its borders.
	/// </summary>
	public class CollectionTests
	{
		[Fact]
		public void CatalogueShowsFilesSavesAStillAndShowsTheRanking()
		{
			string dataDir = HostRun.NewDataDir();
			string output = HostRun.Run(
				HostRun.ToMyPage +
				"tap button_header_menu\ntap Liar Files\nwait 15\ntap CloseButton\nwait 2\ndump\n" +
				"tap FileThumbNailisAquired:True:Number:1:Rarity:5\nwait 3\ntap StillButton\nwait 5\ntap SaveButton\nwait 40\ndump\n" +
				"tap CloseButton\ntap CloseButton\ntap CloseButton\ntap OffZukanRankingTab\nwait 10\ndump\n" +
				"tap PullDown\nwait 2\ntap PullDownItemCollider#2\nwait 10\ndump\n",
				dataDir, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("NewIcon sprite=object_event_otokozukan_icon_new", output);
			Assert.Contains("OtokoFileHighRarityEffect", output);
			Assert.Contains("FileThumbNailisAquired:False:Number:2:Rarity:3 texture=object_event_icon_otokofile_question", output);
			Assert.Contains("CurrentSelectedSortTypeLabel \"Newest\"", output);
			Assert.Contains("FileTitleLabel \"Kaito at the station\"", output);
			Assert.Contains("Label \"Saved\"", output);
			Assert.True(System.IO.File.Exists(System.IO.Path.Combine(dataDir, "files", "gamestudio", "ダウト", "still_001.png")));
			Assert.Contains("UserNameLabel \"Mika\"", output);
			Assert.Contains("PullDownLabel \"Top 100\"", output);
			// "Around you" (zukan_ranking_api[target_range_type=2]) centres on the player's row, the last of four:
			// the three rows above it show too.
			string around = output.Substring(output.LastIndexOf("\nUIRoot\n"));
			foreach (string name in new[] { "Rin", "Yui", "Emi", "Sato" })
			{
				Assert.Contains("UserNameLabel \"" + name + "\"", around);
			}
		}

		/// <summary>A bought love episode's summary on the story map opens its album, and a still's detail.</summary>
		[Fact]
		public void StoryMapAlbumOpensAStill()
		{
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap button_header_menu\ntap Story Map\nwait 5\ntap TabLoveOff\nwait 10\ntap ItemBackground\nwait 5\n" +
				"tap StoryPurchaseButton\nwait 5\ntap OKButton\nwait 10\ntap CloseButton\nwait 10\ntap StoryGoAlbumButton\nwait 10\ndump\n" +
				"tap Thumbnail\nwait 5\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			string[] dumps = output.Split("\nUIRoot\n");
			Assert.Equal(3, dumps.Length);
			Assert.Contains("StoryMapAlbum\n", dumps[1]);
			Assert.Contains("StillSaveButton texture=button_album_save_image [tap]", dumps[2]);
			Assert.DoesNotContain("ErrorPopup", output);
		}

		/// <summary>My page's popups (answer keyed on reg_step 213): the catalogue's level-up, then the file it gained.</summary>
		[Fact]
		public void MyPageShowsTheLevelUpThenTheGainedFile()
		{
			string output = HostRun.Run(
				HostRun.FirstStart +
				"dump\ntap OKButton\nwait 8\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "213"));
			string[] dumps = output.Split("\nUIRoot\n");
			Assert.Equal(3, dumps.Length);
			Assert.Contains("LevelLabel \"003\"", dumps[1]);
			Assert.DoesNotContain("OtokoZukanLvUpPopup", dumps[2]);
			Assert.Contains("comment \"★★★★\"", dumps[2]);
			Assert.Contains("comment \"Catalogue level 3\"", dumps[2]);
		}

		/// <summary>A file's story button: chara_file_download_api, chara_file_select_story_start_api (story 2501),
		/// its end (chara_file_story_end_api: story 2502, the last) and back to the catalogue.</summary>
		[Fact]
		public void AFilesStoryPlaysAndReturnsToTheCatalogue()
		{
			string output = HostRun.Run(
				HostRun.ToMyPage +
				"tap button_header_menu\ntap Liar Files\nwait 15\ntap FileThumbNailisAquired:True:Number:1:Rarity:5\nwait 3\ntap StoryButton\nwait 30\ndump\n" +
				"tap StoryText\nwait 2\ntap StoryText\nwait 20\ndump\ntap StoryText\nwait 2\ntap StoryText\nwait 20\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			string[] dumps = output.Split("\nUIRoot\n");
			Assert.Equal(4, dumps.Length);
			Assert.Contains("StoryText \"Kaito: You kept my file, Hana.\"", dumps[0] + dumps[1]);
			Assert.Contains("StoryText \"Kaito: The next train leaves without us.\"", dumps[1] + dumps[2]);
			Assert.Contains("CurrentSelectedSortTypeLabel \"Newest\"", dumps[3]);
			Assert.DoesNotContain("ErrorPopup", output);
		}

		/// <summary>A story end naming CharaFileGain (story_end_api[story_id=1111][reg_step=206], after the mission's
		/// clear): the gained files one by one (chara_file_gain_api), the catalogue level-up, then the story goes on.</summary>
		[Fact]
		public void CharaFileGainShowsTheGainedFilesAndTheLevelUp()
		{
			string output = HostRun.Run(
				HostRun.ToMyPage +
				"tap button_header_menu\ntap Story Map\nwait 5\ntap TabLoveOff\nwait 10\ntap ItemBackground\nwait 5\ntap StoryGoChapterButton\nwait 5\n" +
				"tap ChapterHeartButton\nwait 15\ntap ChallengeButton\nwait 35\ndump\ntap NextButton\nwait 10\ndump\n" +
				"tap OKButton\nwait 30\ntap NextButton\nwait 30\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "206"));
			string[] dumps = output.Split("\nUIRoot\n");
			Assert.Equal(4, dumps.Length);
			Assert.Contains("RarityLabel \"★★★☆☆\"", dumps[1]);
			Assert.Contains("UngainCount \"1\"", dumps[1]);
			Assert.Contains("RarityLabel \"★★★★★\"", dumps[2]);
			Assert.Contains("Complete texture=d2_object_event_get_otokofile_complete", dumps[2]);
			Assert.Contains("LevelLabel \"004\"", dumps[2]);
			Assert.Contains("NextChapterNameLabel", dumps[3]);
		}

		/// <summary>A file set as my page's file (chara_file_setting_api): the confirm, the download of its image
		/// into the season's still folder, and the settings-changed popup.</summary>
		[Fact]
		public void AFileIsSetAsMyPagesFile()
		{
			string dataDir = HostRun.NewDataDir();
			string output = HostRun.Run(
				HostRun.ToMyPage +
				"tap button_header_menu\ntap Liar Files\nwait 15\ntap CloseButton\nwait 2\ntap FileThumbNailisAquired:True:Number:1:Rarity:5\nwait 3\n" +
				"tap MyPageFileButton\nwait 3\ndump\ntap OKButton\nwait 15\ndump\n",
				dataDir, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("Label \"Set Kaito on my page?\"", output);
			Assert.Contains("Label \"Settings changed.\"", output);
			Assert.True(System.IO.File.Exists(System.IO.Path.Combine(dataDir, "files", "still_doubt_one", "otoko_file_001.png")));
		}
	}
}
