using Xunit;

namespace Tests
{
	/// <summary>
	/// The opening movie plays through the movie builder and moves on to the title, and
	/// my page's news web view popup opens its page and closes, and a season's trailer plays and returns.
	/// </summary>
	public class MovieTests
	{
		[Fact]
		public void OpeningMovieMovesOnAndTheNewsWebViewCloses()
		{
			string output = HostRun.Run(
				"wait 14\ntap CheckBox\ndump\ntap CheckBox#2\ntap PolicyDetailButton\nwait 6\ntap Background\ntap OKButton\nwait 80\n" +
				"tap OKButton\nwait 5\ntap CloseButton\nwait 5\ndump\ntap CloseButton\nwait 5\ndump\n" +
				"tap button_header_menu\ntap Change Liar Route\nwait 10\ntap MovieButton\nwait 2\ndump\nwait 10\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			string[] dumps = output.Split("LANNEZO.Core.VFAssetBundleManager");
			Assert.Contains("PolicyDetailTitleLabel \"Terms of Use\"", dumps[1]);
			Assert.DoesNotContain("    Movie\n", dumps[1]);
			Assert.Contains("WebView", dumps[2]);
			Assert.DoesNotContain("WebView", dumps[3]);
			// A season's trailer plays in the movie scene for the movie's length, then returns to the season list.
			Assert.Contains("    Movie\n", dumps[4]);
			Assert.Contains("MovieButton", dumps[5]);
			Assert.DoesNotContain("    Movie\n", dumps[5]);
		}

		/// <summary>The event my page's info button opens the event info page (info.php) in a web view popup, and its close button closes it.</summary>
		[Fact]
		public void EventInfoWebViewOpensAndCloses()
		{
			string output = HostRun.Run(
				HostRun.ToMyPage +
				"tap EventMyPageButton\nwait 150\ntap CloseButton\nwait 5\ntap EventInfo\nwait 10\ndump\ntap CloseButton\nwait 5\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			string[] dumps = output.Split("LANNEZO.Core.VFAssetBundleManager");
			Assert.Equal(3, dumps.Length);
			Assert.Contains("EventInfo texture= [tap]", dumps[1]);
			Assert.Contains("        WebView\n", dumps[1]);
			Assert.Contains("EventInfo texture= [tap]", dumps[2]);
			Assert.DoesNotContain("WebView", dumps[2]);
		}

		/// <summary>The shop's bargain corner (my page answer keyed on reg_step 214): its attention button opens the notes page in a web view popup that closes again; an install campaign's button asks before opening the store.</summary>
		[Fact]
		public void BargainAttentionWebViewOpensAndCloses()
		{
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap Button\nwait 10\ntap ButtonBargain\nwait 10\ntap ShopHeader\nwait 10\ndump\ntap CloseButton\nwait 5\ndump\n" +
				"tap ActionButton\nwait 10\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "214"));
			string[] dumps = output.Split("LANNEZO.Core.VFAssetBundleManager");
			Assert.Equal(4, dumps.Length);
			Assert.Contains("    AttentionWebView\n", dumps[1]);
			Assert.Contains("        WebView\n", dumps[1]);
			Assert.Contains("ShopHeader sprite=button_bargain_attention [tap]", dumps[2]);
			Assert.DoesNotContain("WebView", dumps[2]);
			// The install campaign's button is registered first (incentive_campaign_activation_api), then asks before leaving for the store.
			Assert.Contains("Label \"Open up website?\"", dumps[3]);
		}

		/// <summary>The bargain notes popup closed while it still animates in (its web view not yet built):
		/// the back key is turned on again, so back then asks to quit the app.</summary>
		[Fact]
		public void ClosingTheBargainAttentionBeforeItsPageLoadsLeavesTheBackKeyWorking()
		{
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap Button\nwait 10\ntap ButtonBargain\nwait 10\ntap ShopHeader\nwait 0.3\ntap CloseButton\nwait 5\ndump\n" +
				"back\nwait 5\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "214"));
			string[] dumps = output.Split("LANNEZO.Core.VFAssetBundleManager");
			Assert.Equal(3, dumps.Length);
			Assert.DoesNotContain("AttentionWebView", dumps[1]);
			Assert.Contains("Label \"Are you sure \\nyou want to quit the app?\"", dumps[2]);
		}
	}
}
