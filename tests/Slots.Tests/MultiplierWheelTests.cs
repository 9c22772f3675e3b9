/*
 * Checks the multiplier wheel popup. Two tests drive the host through the tournament handler. Two
 * build the wheel in this process with Scene, and there the Click and Label helpers reach the
 * popup's objects through SlotsHost.Commands.Find. The in-process tests bind a feature with
 * BindToFeature and read the results through the callbacks it was given.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;
using Xunit;

namespace Slots.Tests
{
	public class MultiplierWheelTests
	{
		/// <summary>
		/// Every path in these tests is relative to this popup root.
		/// </summary>
		const string Wheel = "Popups/MultiplierWheelWindow";

		[Fact]
		public void BoundFeatureOpensTheWheelAndAnUnpaidPurchaseGivesNoSpin()
		{
			// Player level 10 is set before the wheel is shown, and 31 frames pass before anything
			// is read. The spin button is clicked with no spins left; a purchase popup, an unpaid
			// buy and the remaining spins are then read in turn.
			string output = new HostRun().Run("frames 2\ncall App.Player level 10\ncall Tournaments/Handler:UIBYOCTournamentHandler ShowMultiplierWheel\nframes 31\n"
				+ "show " + Wheel + "/SpinPopup/WinType\nshow " + Wheel + "/Wheel/Wedges/Wedge[9]\nshow " + Wheel + "/PurchasePopup/Price\n"
				+ "send " + Wheel + "/SpinPopup/SpinButton OnClick\nshow " + Wheel + "/PurchasePopup\nsend " + Wheel + "/PurchasePopup/BuyButton OnClick\n"
				+ "call " + Wheel + "/PurchasePopup/BuyButton:UIButton isEnabled\nshow " + Wheel + "/SpinPopup/SpinsLeft\n");
			Assert.Equal(Wheel + "/SpinPopup/WinType on \"TOURNAMENT WIN!\"\n", HostRun.After(output, "show " + Wheel + "/SpinPopup/WinType"));
			Assert.StartsWith(Wheel + "/Wheel/Wedges/Wedge on\n" + Wheel + "/Wheel/Wedges/Wedge/Amount on \"10\\nX\"", HostRun.After(output, "show " + Wheel + "/Wheel/Wedges/Wedge[9]"));
			// The price is the text inside the first pair of quotes, for example "$9.99".
			// Substring(1) drops the currency sign, and escaping the dot gives 9\.99 for the
			// pattern below.
			string price = HostRun.After(output, "show " + Wheel + "/PurchasePopup/Price").Split('"')[1];
			Assert.StartsWith(Wheel + "/PurchasePopup on", HostRun.After(output, "show " + Wheel + "/PurchasePopup"));
			// The product id must be slots_credits3 through slots_credits6, followed by the price
			// shown on the popup.
			Assert.Matches("^BillingStore: slots_credits[3-6] for " + price.Substring(1).Replace(".", "\\.") + " not paid\n$", HostRun.After(output, "send " + Wheel + "/PurchasePopup/BuyButton OnClick"));
			// The buy button must be enabled again after the unpaid purchase.
			Assert.Equal("True\n", HostRun.After(output, "call " + Wheel + "/PurchasePopup/BuyButton:UIButton isEnabled"));
			Assert.Equal(Wheel + "/SpinPopup/SpinsLeft off \"0 SPIN REMAINING\"\n", HostRun.After(output, "show " + Wheel + "/SpinPopup/SpinsLeft"));
		}

		[Fact]
		public void PaidSpinMultipliesTheFeaturesWin()
		{
			// The level manager with ReelsOne, the big win manager and the wheel scene under
			// Popups are all added before Start, so they receive their messages only once loading
			// ends.
			Scene.Load();
			Scene.Levels(SlotMachine.MachineType.ReelsOne);
			Scene.Add<BigWinCollectionsManager>("BigWins");
			SlotsHost.WheelScene.Build(new GameObject("Popups"));
			Scene.Start();
			App.Player.level = 10;
			Hashtable spun = null;
			Hashtable closed = null;
			// The fourth delegate stores the data passed when the popup is closed and the fifth
			// stores the data passed after a spin. The amount delegate returns 1000, which the
			// spin results below are measured against.
			MultiplierWheelManager.BindToFeature(() => "Bonus", () => "BONUS WIN!", () => 1000m, data => closed = data, data => spun = data, () => true);
			MultiplierWheelManager.ShowMultiplierWheel();
			BigWinCollectionsManager.lastMachineName = "ReelsOne";
			Engine.Frame();
			// This first click comes with no spins left, as in the host test above, before the
			// purchase.
			Click("SpinPopup/SpinButton");
			// The paid answer is switched on only around the buy click, and the finally block
			// switches it off even if the click throws, so later tests see unpaid purchases.
			BillingStore.answersPaid = true;
			try
			{
				Click("PurchasePopup/BuyButton");
			}
			finally
			{
				BillingStore.answersPaid = false;
			}
			Assert.Equal("1 SPIN REMAINING", Label("SpinPopup/SpinsLeft"));
			// The random seed is fixed before the spin, and 17 s are waited so the wheel can come
			// to rest before the results are read.
			UnityEngine.Random.InitState(5);
			Click("SpinPopup/SpinButton");
			Engine.Wait(17f);
			// The expected multiplier is read from Economy at the result index, not written out,
			// so the test follows whatever table Economy holds.
			decimal multiplier = Economy.multiplierWheel[Economy.multiplierWheelResultIndex];
			Transform wedges = SlotsHost.Commands.Find(Wheel + "/Wheel/Wedges").transform;
			float angle = wedges.GetChild(Economy.multiplierWheelResultIndex).GetComponent<WheelWedgeData>().angle;
			// Passing the wedge angle through Quaternion.Euler normalises it the same way the
			// transform reports its own angle, for example -30 becomes 330. The angles are
			// compared to 3 decimal places.
			Assert.Equal(Quaternion.Euler(new Vector3(0f, 0f, angle)).eulerAngles.z, wedges.localRotation.eulerAngles.z, 3);
			Assert.Equal(multiplier, (decimal)spun["multiplier"]);
			// The new reward is the bound amount times the multiplier; a multiplier of 5, for
			// instance, gives 5000.
			Assert.Equal(1000m * multiplier, (decimal)spun["newreward"]);
			Assert.Equal(multiplier, MultiplierWheelManager.LastMultiplierValue);
			// The label uses group separators with the invariant culture, so 5000 would read
			// 5,000.
			Assert.Equal((1000m * multiplier).ToString("#,##0", CultureInfo.InvariantCulture), Label("SpinPopup/WinAmount"));
			Assert.Equal(1000m * multiplier, BigWinCollectionsManager.getLastSavedBigWin("ReelsOne"));
			Click("SpinPopup/CloseButton");
			// The close callback gets the multiplied amount and the multiplier too, so both
			// callbacks agree on one result.
			Assert.Equal(1000m * multiplier, (decimal)closed["currentAmount"]);
			Assert.Equal(multiplier, (decimal)closed["last_multiplier"]);
		}

		[Fact]
		public void OnlyAFeaturesOwnAmountUnbindsItAndLowLevelsBindNothing()
		{
			Scene.Load();
			Scene.Add<MultiplierWheelManager>("Wheel");
			Scene.Start();
			// At level 5 the feature does bind, unlike the level 4 case at the end of this test.
			App.Player.level = 5;
			System.Func<decimal> amount = () => 10m;
			MultiplierWheelManager.BindToFeature(() => "Bonus", () => "WIN", amount);
			// Here the second delegate returns the same value but is a different object, and the
			// feature stays bound. The next unbind passes the same amount delegate with null name
			// and label, and that clears the binding.
			MultiplierWheelManager.UnbindToFeature(() => "Bonus", () => "WIN", () => 10m);
			Assert.Equal("Bonus", MultiplierWheelManager.GetBoundFeatureName());
			MultiplierWheelManager.UnbindToFeature(null, null, amount);
			Assert.Equal("BAD FEATURE NAME", MultiplierWheelManager.GetBoundFeatureName());
			App.Player.level = 4;
			MultiplierWheelManager.BindToFeature(() => "Bonus", () => "WIN", amount);
			// With the level at 4 the feature is not bound, and the initial amount read back is
			// -768.
			Assert.Equal(-768m, MultiplierWheelManager.GetBoundFeatureInitialAmount());
		}

		[Fact]
		public void OfferIsAPackageAboveTheLastPurchaseWithTheVipBonus()
		{
			// Both host runs set level 10 and a total purchase of 60, and only the last purchase
			// price changes between them. The two strings are joined around that price.
			string start = "frames 2\ncall App.Player level 10\ncall App.Player TotalPurchase 60\ncall App.Player LastPurchasePrice ";
			string show = "\ncall Tournaments/Handler:UIBYOCTournamentHandler ShowMultiplierWheel\nframes 2\nshow " + Wheel + "/PurchasePopup/Price\nshow " + Wheel + "/PurchasePopup/Credits\n";
			string output = new HostRun().Run(start + "60" + show);
			// A last purchase price of 60 gives an offer of $99.99 for 275,000 credits; a last
			// purchase price of 200 gives $9.99.
			Assert.Equal(Wheel + "/PurchasePopup/Price off \"$99.99\"\n", HostRun.After(output, "show " + Wheel + "/PurchasePopup/Price"));
			Assert.Equal(Wheel + "/PurchasePopup/Credits off \"275,000\"\n", HostRun.After(output, "show " + Wheel + "/PurchasePopup/Credits"));
			output = new HostRun().Run(start + "200" + show);
			Assert.Equal(Wheel + "/PurchasePopup/Price off \"$9.99\"\n", HostRun.After(output, "show " + Wheel + "/PurchasePopup/Price"));
		}

		/// <summary>
		/// This does the same as the host's send command: it delivers OnClick to the object found
		/// under the wheel root.
		/// </summary>
		static void Click(string path)
		{
			SlotsHost.Commands.Find(Wheel + "/" + path).SendMessage("OnClick");
		}

		/// <summary>
		/// Returns the text of the UILabel on the named object under the wheel root.
		/// </summary>
		static string Label(string path)
		{
			return SlotsHost.Commands.Find(Wheel + "/" + path).GetComponent<UILabel>().text;
		}
	}
}
