using Xunit;

namespace Tests
{
	/// <summary>
	/// Job 9: the men catalogue from my page's menu: its file list (new mark, high-rarity effect,
	/// files not gained as question marks), a file's popup, its still saved into the data folder,
	/// and the ranking tab with its borders.
	/// </summary>
	public class Job9CollectionTests
	{
		[Fact]
		public void CatalogueShowsFilesSavesAStillAndShowsTheRanking()
		{
			string dataDir = HostRun.NewDataDir();
			string output = HostRun.Run(
				"wait 14\ntap CheckBox\ntap CheckBox#2\ntap PolicyDetailButton\nwait 6\ntap Background\ntap OKButton\nwait 80\n" +
				"tap OKButton\nwait 5\ntap CloseButton\nwait 5\ntap CloseButton\nwait 5\n" +
				"tap Liar Files\nwait 15\ntap CloseButton\nwait 2\ndump\n" +
				"tap FileThumbNailisAquired:True:Number:1:Rarity:5\nwait 3\ntap StillButton\nwait 5\ntap SaveButton\nwait 40\ndump\n" +
				"tap CloseButton\ntap CloseButton\ntap CloseButton\ntap OffZukanRankingTab\nwait 10\ndump\n",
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
		}

		/// <summary>A bought love episode's summary on the story map opens its album, and a still's detail.</summary>
		[Fact]
		public void StoryMapAlbumOpensAStill()
		{
			string output = HostRun.Run(
				"wait 14\ntap CheckBox\ntap CheckBox#2\ntap PolicyDetailButton\nwait 6\ntap Background\ntap OKButton\nwait 80\n" +
				"tap OKButton\nwait 2\ntap Story Map\nwait 5\ntap TabLoveOff\nwait 10\ntap ItemBackground\nwait 5\n" +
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
				"wait 14\ntap CheckBox\ntap CheckBox#2\ntap PolicyDetailButton\nwait 6\ntap Background\ntap OKButton\nwait 80\n" +
				"dump\ntap OKButton\nwait 8\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "213"));
			string[] dumps = output.Split("\nUIRoot\n");
			Assert.Equal(3, dumps.Length);
			Assert.Contains("LevelLabel \"003\"", dumps[1]);
			Assert.DoesNotContain("OtokoZukanLvUpPopup", dumps[2]);
			Assert.Contains("comment \"★★★★\"", dumps[2]);
			Assert.Contains("comment \"Catalogue level 3\"", dumps[2]);
		}
	}
}
