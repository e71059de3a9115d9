using Xunit;

namespace Tests
{
	/// <summary>
	/// The start. Logo -> Init -> Movie -> Start (terms) -> InitDownload -> MyPage, the name
	/// setting of a new user and its tutorial story, the second start, and the server's maintenance and update codes.
	/// </summary>
	public class StartupTests
	{
		/// <summary>Agrees to the terms, taps the title and accepts the download popup.</summary>
		private const string Boot = "wait 14\ntap CheckBox\ntap CheckBox#2\ntap PolicyDetailButton\nwait 6\ntap Background\ntap OKButton\n";

		/// <summary>A user the server makes past the tutorial (reg_step 210, "Sato Hana").</summary>
		private static readonly (string, string) Registered = ("DOUBT_SERVER_REG_STEP", "210");

		[Fact]
		public void BootReachesMyPageAndSecondStartSkipsTermsAndDownload()
		{
			string data = HostRun.NewDataDir();
			string first = HostRun.Run("wait 1\ndump\n" + Boot + "wait 80\ndump\n", data, 240, Registered);
			Assert.Contains("texture=bg_logo_warning", first);
			Assert.Contains("PlayerNameLabel \"Hana\"", first);
			Assert.Contains("CoinNumLabel \"150\"", first);
			Assert.Contains("NoticeLabel0 \"New episodes are out now!\"", first);
			Assert.Contains("StartButton sprite=button_mypage_start [tap]", first);

			string second = HostRun.Run("wait 28\ndump\ntap Background\nwait 30\ndump\n", data, 240);
			Assert.Contains("Label \"u00000001_1.0.0\"", second);
			Assert.DoesNotContain("PolicyPopup", second);
			Assert.DoesNotContain("Acquiring game data", second);
			Assert.Contains("PlayerNameLabel \"Hana\"", second);
		}

		[Fact]
		public void NewUserAgreesNamesThemselvesAndPlaysTheTutorialToMyPage()
		{
			string output = HostRun.Run(
				"wait 14\ntap PolicyDetailButton\nwait 1\ndump\ntap OKButton\n" + Boot.Substring("wait 14\n".Length) + "wait 30\n" +
				"tap OKButton\nwait 1\ndump\ntap OKButton#2\n" +
				"type LastNameInput Abcdefghijk\ntype FirstNameInput Aki\ntap OKButton\nwait 1\ndump\ntap OKButton#2\n" +
				"type LastNameInput Mori\ntap OKButton\ntap OKButton#2\nwait 15\ndump\n" +
				"tap OKButton\nwait 40\ntap StoryText\nwait 1\ndump\ntap StoryText\nwait 40\ndump\n");
			Assert.Contains("You cannot play the game unless", output);
			Assert.Contains("You have not entered a name.", output);
			Assert.Contains("Name must be between 1 to 10 letters long.", output);
			Assert.Contains("The tutorial for Uncover the Truth is about to begin!", output);
			// story_start_api: the tutorial story; its end (story_end_api[story_id=1]) names MyPage past the tutorial.
			Assert.Contains("StoryText \"Kai: Doubt everyone you meet, Aki Mori.\"", output);
			Assert.Contains("PlayerNameLabel \"Aki\"", output);
			Assert.Contains("StartButton sprite=button_mypage_start [tap]", output);
		}

		[Theory]
		[InlineData("900", "Maintenance Notice")]
		[InlineData("999", "Please update your app.")]
		public void ServerCodesShowMaintenanceOrForceUpdate(string code, string text)
		{
			string output = HostRun.Run("wait 40\ndump\n", null, 120, ("DOUBT_SERVER_ERROR_CODE", code));
			Assert.Contains(text, output);
			Assert.DoesNotContain("PolicyPopup", output);
		}
	}
}
