/*
 * Checks the store grid through host runs that load StoreRoot first. The Grid path begins with a
 * quote because the instanced name contains a space, so the host reads the whole path as one
 * argument. Each use closes that quote right after the rest of its path, before any following
 * argument.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Slots.Tests
{
	public class StoreTests
	{
		const string Grid = "\"Store (instanced)/Grid";
		/// <summary>
		/// Every test starts with this script: two frames, the StoreRoot instance, then three
		/// frames so the grid is filled before it is read.
		/// </summary>
		const string Load = "frames 2\ncall StoreRoot Instance\nframes 3\n";

		[Fact]
		public void StoreIsLoadedOnceAndKept()
		{
			// Instance is asked for a second time, and StoreRootOnDemand gets its own instance as
			// well.
			string output = new HostRun().Run(Load + "call StoreRoot Instance\nframes 3\nshow " + Grid + "\"\ncall StoreRootOnDemand Instance\nshow \"StoreRootOnDemand/Store (instanced)/Grid\"\n");
			string grid = HostRun.After(output, "show " + Grid + "\"");
			// The grid must print exactly five store items on lines of their own, such as
			// store_item_credits_1.
			Assert.Equal(5, Regex.Matches(grid, "^Store \\(instanced\\)/Grid/store_item_[a-z]+_[0-9] on$", RegexOptions.Multiline).Count);
			// The population message appears once in the whole output, even though Instance was
			// asked for twice.
			Assert.Single(Regex.Matches(output, "Every day I'm populatin'"));
			Assert.StartsWith("StoreRootOnDemand/Store (instanced)/Grid on", HostRun.After(output, "show \"StoreRootOnDemand/Store (instanced)/Grid\""));
		}

		[Fact]
		public void ButtonsShowTheirPackageAndAClickBuysIt()
		{
			// The button is shown, then clicked with ClickedItem, then its local position is read.
			string output = new HostRun().Run(Load + "show " + Grid + "/store_item_credits_1\"\nsend " + Grid + "/store_item_credits_1\" ClickedItem\ncall " + Grid + "/store_item_credits_1:Transform\" localPosition\n");
			string button = HostRun.After(output, "show " + Grid + "/store_item_credits_1\"");
			Assert.Contains("store_item_credits_1/Item/Icon on [credits_1]\nStore (instanced)/Grid/store_item_credits_1/Item/Amount on \"2,000\"", button);
			Assert.Contains("store_item_credits_1/PriceAndSale/Price on \"$1.99\"\nStore (instanced)/Grid/store_item_credits_1/PriceAndSale/Sale off", button);
			Assert.Contains("store_item_credits_1/Free off", button);
			// Purchases are never paid in the host, so the click only logs the product id and the
			// price.
			Assert.Equal("BillingStore: slots_credits1 for 1.99 not paid\n", HostRun.After(output, "send " + Grid + "/store_item_credits_1\" ClickedItem"));
			// The button sits at x 400 within the grid.
			Assert.Equal("(400.0, 0.0, 0.0)\n", HostRun.After(output, "call " + Grid + "/store_item_credits_1:Transform\" localPosition"));
		}

		[Fact]
		public void FreePackageIsRedeemedOnce()
		{
			// The free package is clicked twice, and the balance is read after both clicks.
			string output = new HostRun().Run(Load + "show " + Grid + "/store_item_credits_0/PriceAndSale\"\nshow " + Grid + "/store_item_credits_0/Free\"\nsend " + Grid + "/store_item_credits_0\" ClickedItem\nsend " + Grid + "/store_item_credits_0\" ClickedItem\ncall App.Player credits\n");
			// A free package hides its price and sale and shows FREE instead.
			Assert.StartsWith("Store (instanced)/Grid/store_item_credits_0/PriceAndSale off", HostRun.After(output, "show " + Grid + "/store_item_credits_0/PriceAndSale\""));
			Assert.Equal("Store (instanced)/Grid/store_item_credits_0/Free on \"FREE\"\n", HostRun.After(output, "show " + Grid + "/store_item_credits_0/Free\""));
			Assert.Equal("Receiver: BackupFreeRedeemed reached\n", HostRun.After(output, "send " + Grid + "/store_item_credits_0\" ClickedItem"));
			// The second click reports that the package was already redeemed, yet still reaches
			// the same receiver.
			Assert.Equal("Free package FREE_PACKAGE_1 was redeemed already\nReceiver: BackupFreeRedeemed reached\n", HostRun.After(output, "send " + Grid + "/store_item_credits_0\" ClickedItem", 2));
			// The balance of 6000 is read after both clicks, so the second click must not have
			// added credits again.
			Assert.Equal("6000\n", HostRun.After(output, "call App.Player credits"));
		}

		[Fact]
		public void BundleShowsItsSlotsAndItsSale()
		{
			string output = new HostRun().Run(Load + "show " + Grid + "/store_item_bundles_2\"\n");
			string bundle = HostRun.After(output, "show " + Grid + "/store_item_bundles_2\"");
			// A bundle turns off the single-item view and shows one amount for each slot it
			// contains; a slot with nothing in it, here Powerups, stays off.
			Assert.Contains("bundles_2/Item off", bundle);
			Assert.Contains("Bundle/Credits/Amount on \"30,000\"", bundle);
			Assert.Contains("Bundle/Keys/Amount on \"5\"", bundle);
			Assert.Contains("Bundle/Powerups off", bundle);
			Assert.Contains("Bundle/Eggs/Amount on \"2\"", bundle);
			// With a sale, the original $29.99 stays on and the sale block shows a SALE label and
			// its own price of $14.99.
			Assert.Contains("PriceAndSale/Price on \"$29.99\"\nStore (instanced)/Grid/store_item_bundles_2/PriceAndSale/Sale on\nStore (instanced)/Grid/store_item_bundles_2/PriceAndSale/Sale/Label on \"SALE\"\nStore (instanced)/Grid/store_item_bundles_2/PriceAndSale/Sale/Price on \"$14.99\"", bundle);
		}

		[Fact]
		public void InGamePurchasesAreTheNoAdsIdAndTheGamesOwn()
		{
			// With SLOTS_POWER_SPIN as the argument, the list starts with the no-ads id and is
			// followed by that game's three ids.
			string output = new HostRun().Run("frames 1\ncall InGamePurchasesSettings GetInGamePurchases\n", "SLOTS_POWER_SPIN");
			Assert.Equal("slots_no_ads\nslots_powerspin_6\nslots_powerspin_7\nslots_powerspin_8\n", HostRun.After(output, "call InGamePurchasesSettings GetInGamePurchases"));
		}
	}
}
