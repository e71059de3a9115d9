using Xunit;

namespace Tests
{
	/// <summary>
	/// Help and settings from my page's menu: the sound switches stored in the user prefs,
	/// and the transfer popup with its Facebook and mail choices, the mail one sending its mail.
	/// </summary>
	public class SettingsTests
	{
		[Fact]
		public void HelpSwitchesSoundOffAndOpensTheTransferChoice()
		{
			string dataDir = HostRun.NewDataDir();
			string output = HostRun.Run(
				HostRun.ToMyPage +
				"tap button_header_menu\ntap Help\nwait 10\ntap Button#4\nwait 2\ndump\ntap SetButton#2\nwait 1\ndump\ntap CloseButton\ntap Button#2\nwait 3\ndump\n" +
				"tap MailTransfer\nwait 5\ntype InputPassword abcd1234\ntype InputMailAddress user@example.com\ntap SendMailButton\nwait 5\ndump\n",
				dataDir, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("PopupBackground texture=bg_help_popup_bgmse", output);
			Assert.Contains("SetButton sprite=button_story_setting_valid_off", output);
			Assert.Contains("Text \"Please select a Transfer method.\\n\"", output);
			Assert.Contains("MailTransfer sprite=mail_transfer_button [tap]", output);
			// The mail request goes to TransferMailServer, which the setting points at the server stand-in.
			Assert.Contains("We have sent an e-mail", output);
		}

		/// <summary>Renaming from Help: the confirm popup shows the new name, and after the server's answer the header shows it.</summary>
		[Fact]
		public void HelpRenamesThePlayer()
		{
			string output = HostRun.Run(
				HostRun.ToMyPage +
				"tap button_header_menu\ntap Help\nwait 10\ntap Button#3\nwait 3\ntype FirstNameInput Yui\ntap OKButton\nwait 5\ndump\ntap OKButton#2\nwait 10\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("Label \" Yui Sato \"", output);
			Assert.Contains("Label \"\\n\\nUpdate complete\"", output);
			Assert.Contains("PlayerNameLabel \"Yui\"", output);
		}

		/// <summary>
		/// Help's FAQ, how-to-play and inquiry pages open in a web view popup and close; the Facebook transfer,
		/// with the sign-in stand-in not signed in, ends in the login failure message.
		/// </summary>
		[Fact]
		public void HelpPagesOpenAndCloseAndFacebookTransferReportsTheFailedLogin()
		{
			string output = HostRun.Run(
				HostRun.ToMyPage +
				"tap button_header_menu\ntap Help\nwait 10\ntap Button#5\nwait 10\ndump\ntap CloseButton\nwait 5\ntap Button#6\nwait 10\ndump\ntap CloseButton\nwait 5\n" +
				"tap Button#8\nwait 10\ndump\ntap CloseButton\nwait 5\ndump\ntap Button#2\nwait 5\ntap FbTransfer\nwait 10\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			string[] dumps = output.Split("LANNEZO.Core.VFAssetBundleManager");
			Assert.Equal(6, dumps.Length);
			for (int i = 1; i <= 3; i++)
			{
				Assert.Contains("        WebView\n", dumps[i]);
			}
			Assert.DoesNotContain("WebView", dumps[4]);
			Assert.Contains("Button sprite=button_help_inquiry [tap]", dumps[4]);
			Assert.Contains("Label \"Facebook login could not be completed. \"", dumps[5]);
		}

		/// <summary>
		/// The transfer link opened on this device (the host's link command, as native code passes it on) goes to
		/// transfer_regist_api, and the result scene shows the server's answer (status 1: registered).
		/// </summary>
		[Fact]
		public void TransferLinkOfThisDeviceIsRegisteredWithTheServersAnswer()
		{
			System.Func<string, string> e = LANNEZO.Core.VFEncryptType.Cryption.Encrypt;
			string link = SiteSettings.UrlScheme + "://?ma=" + e("user@example.com") + "&pw=" + e("abcd1234") +
				"&du=" + e("u00000001") + "&tm=" + e("20260101");
			string output = HostRun.Run(
				HostRun.ToMyPage + "link " + link + "\nwait 30\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("Registration of\\ntransfer information complete.", output);
		}

		/// <summary>Help's FAQ popup closed before its web view is built: the back key works again.</summary>
		[Fact]
		public void HelpsFaqPopupClosedAtOnceLeavesTheBackKeyWorking()
		{
			string output = HostRun.Run(
				HostRun.ToMyPage +
				"tap button_header_menu\ntap Help\nwait 10\ntap Button#5\ntap CloseButton\nwait 5\nback\nwait 5\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("Button sprite=button_help_faq [tap]", output);
			Assert.Contains("Label \"Are you sure \\nyou want to quit the app?\"", output);
		}
	}
}

namespace Tests
{
	/// <summary>
	/// The transfer link the device passes to TransferObject (native code calls it by
	/// SendMessage; the host's link command does the same): a link made for another user id is
	/// refused at once, without asking the server, and the result scene shows the failure.
	/// </summary>
	[Collection("InProcess")]
	public class TransferLinkTests
	{
		static TransferLinkTests()
		{
			InProcessCollection.Start();
		}

		[Fact]
		public void LinkOfAnotherDeviceIsRefused()
		{
			UnityEngine.EngineLoop.Reset();
			LANNEZO.Core.VFSettingManager.Config = new DoubtConfig();
			LANNEZO.Core.VFSettingManager.Builder = new DoubtBuilder();
			LANNEZO.Core.VFSettingManager.Delegate = new DoubtDelegate();
			UnityEngine.Resources.PrefabBuilder = Host.Prefabs.Fill;
			UnityEngine.SceneManagement.SceneManager.SceneBuilder = name => new UnityEngine.GameObject("SceneController").AddComponent<LANNEZO.Core.VFSceneController>();
			var transfer = new UnityEngine.GameObject("TransferObject").AddComponent<TransferObject>();
			UserPrefs.DlapUid = "u00000001";
			System.Func<string, string> e = LANNEZO.Core.VFEncryptType.Cryption.Encrypt;
			TransferInfoRegEndPopUpBuildHelper.TransferRegEndMassage = string.Empty;
			SessionManager.UserStatus.TranferRegistMailAddress = null;

			transfer.RegistTransferInfo(SiteSettings.UrlScheme + "://?ma=" + e("user@example.com") +
				"&pw=" + e("abcd1234") + "&du=" + e("u00000002") + "&tm=" + e("20260101"));
			Assert.Equal(Message.TransferInfoRegFail.Message, TransferInfoRegEndPopUpBuildHelper.TransferRegEndMassage);
			// Nothing was kept for the server's check.
			Assert.Null(SessionManager.UserStatus.TranferRegistMailAddress);
			UnityEngine.EngineLoop.Reset();
		}
	}
}
