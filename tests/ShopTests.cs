using System;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The shop from my page's header: the coin tab's items, a purchase the store cancels, and
	/// the charm exchange with too few coins (to the coin shop) and with enough (its complete popup).
	/// </summary>
	public class ShopTests
	{
		[Fact]
		public void CoinPurchaseCancelsAndTheExchangeCompletesOrSendsToTheCoinShop()
		{
			string output = HostRun.Run(
				HostRun.ToMyPage +
				"tap Button\nwait 10\ntap ButtonCoin\nwait 10\ntap Buy\nwait 10\ndump\ntap OKButton\nwait 3\n" +
				"tap TabMotedo\nwait 10\ntap Buy#2\nwait 3\ndump\ntap OKButton\nwait 10\ndump\n" +
				"tap TabMotedo\nwait 10\ntap Buy\nwait 3\ntap OKButton\nwait 10\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			string[] dumps = output.Split("\nUIRoot\n");
			Assert.Equal(5, dumps.Length);
			// The store answers "cancelled": the cancel popup, the coins as they were.
			Assert.Contains("CoinNumber \"120 Coins\"", dumps[1]);
			Assert.Contains("Purchase Cancelled", dumps[1]);
			Assert.Contains("CoinNumLabel \"150\"", dumps[1]);
			// 500 coins needed, 150 held: the alert, whose button opens the coin tab.
			Assert.Contains("Title \"You do not have enough Coins.\"", dumps[2]);
			Assert.Contains("Coins needed: 500 \\nCurrent Coins: 150", dumps[2]);
			Assert.Contains("TabShop sprite=button_4tab_coin_on", dumps[3]);
			Assert.Contains("CoinNumber \"1350 Coins\"", dumps[3]);
			// 100 coins: exchanged, the header shows what is left.
			Assert.Contains("Title \"Exchange Completed\"", dumps[4]);
			Assert.Contains("CoinNumLabel \"50\"", dumps[4]);
		}

		/// <summary>The shop with the bargain corner open (my page answer keyed on reg_step 214): the coin
		/// breakdown, a bargain's popup, the ticket tab's purchase the store cancels, the stamina exchange
		/// (complete, header refreshed; then too few coins) and the event charm exchange with too few coins.</summary>
		[Fact]
		public void BreakdownBargainTicketStaminaAndEventCharm()
		{
			string output = HostRun.Run(
				HostRun.ToMyPage +
				"tap Button\nwait 10\ntap ButtonBreakdownItemCoin\nwait 10\ndump\ntap CloseButton\nwait 3\n" +
				"tap ButtonBargain\nwait 10\ntap Detail\nwait 5\ndump\ntap CloseButton\nwait 3\n" +
				"tap TabTicket\nwait 10\ntap TicketExchange\nwait 10\ndump\ntap OKButton\nwait 3\n" +
				"tap TabMotedo\nwait 10\ntap ShopHeader#3\nwait 10\ntap Buy\nwait 3\ntap OKButton\nwait 10\ndump\n" +
				"tap CloseButton\nwait 3\ntap Buy#2\nwait 3\ndump\ntap CloseButton\nwait 3\ntap ShopHeader#2\nwait 10\ntap Buy#2\nwait 3\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "214"));
			string[] dumps = output.Split("\nUIRoot\n");
			Assert.Equal(7, dumps.Length);
			Assert.Contains("FreeCoin \"Coins will disappear on 12-31-2030\"", dumps[1]);
			Assert.Contains("InsentiveTitle \"Install the partner app\"", dumps[2]);
			Assert.Contains("MaskBargainComplete", dumps[2]);
			Assert.Contains("TabTicket sprite=button_tab_ticket_on", dumps[3]);
			// The store stand-in's price query answers each product's price label.
			Assert.Contains("PriceLabel \"$0.99\"", dumps[3]);
			Assert.Contains("Purchase Cancelled", dumps[3]);
			Assert.Contains("TicketNumLabel \"+3\"", dumps[3]);
			Assert.Contains("Label \"Current Energy: 8 \\nCurrent Coins: 100\"", dumps[4]);
			Assert.Contains("CoinNumLabel \"100\"", dumps[4]);
			Assert.Contains("Coins needed: 200 \\nCurrent Coins: 100", dumps[5]);
			Assert.Contains("CoinNumber \"6,000 Event Charm\"", dumps[6]);
			Assert.Contains("Coins needed: 500 \\nCurrent Coins: 100", dumps[6]);
		}
	}
}
