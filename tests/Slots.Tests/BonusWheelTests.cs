/*
 * Checks the bonus wheel through HostRun scripts: the free spin and countdown a new player gets
 * and how both come back in a second run on the same host, the button and the plus button opening
 * the wheel and the store, a bought jackpot wedge, the order in which spins are spent, and how
 * wheel values map to wedge grades.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Slots.Tests
{
	public class BonusWheelTests
	{
		[Fact]
		public void NewPlayerGetsTheFreeSpinAndTheCountdownKeepsAcrossARestart()
		{
			HostRun host = new HostRun();
			string output = host.Run("frames 2\nwait 1\nshow Wheels/BonusWheelButton/Count\nshow Wheels/BonusWheelButton/Timer\ncall BonusWheelManager AddSpinsToPlayerData 2\ncall Wheels/BonusWheelManager:BonusWheelManager AddSpins 2\nshow Wheels/BonusWheelButton/Count\n");
			// A new player's first run schedules the BONUS_CREDITS notification twice.
			Assert.Equal(2, Regex.Matches(output, "LocalNotifications: BONUS_CREDITS at").Count);
			Assert.Equal("Wheels/BonusWheelButton/Count on \"1\"\n", HostRun.After(output, "show Wheels/BonusWheelButton/Count"));
			// After the one-second wait the timer reads 2:59:58 or 2:59:59, depending on how the
			// frames fall.
			Assert.Matches("^Wheels/BonusWheelButton/Timer on \"2:59:5[89]\"\n$", HostRun.After(output, "show Wheels/BonusWheelButton/Timer"));
			// Spins bought from the store while the manager runs are kept by its own saves.
			Assert.Equal("Wheels/BonusWheelButton/Count on \"5\"\n", HostRun.After(output, "show Wheels/BonusWheelButton/Count", 2));
			// The second run reuses the host's saved data, so the count of 5 and the running
			// countdown must come back instead of a new player's set-up.
			output = host.Run("frames 2\nwait 1\nshow Wheels/BonusWheelButton/Count\nshow Wheels/BonusWheelButton/Timer\n");
			// A restart schedules no new notification.
			Assert.DoesNotContain("LocalNotifications: BONUS_CREDITS", output);
			Assert.Equal("Wheels/BonusWheelButton/Count on \"5\"\n", HostRun.After(output, "show Wheels/BonusWheelButton/Count"));
			// Any second within 2:59 passes, since the countdown goes on from the first run rather
			// than starting again.
			Assert.Matches("^Wheels/BonusWheelButton/Timer on \"2:59:[0-5][0-9]\"\n$", HostRun.After(output, "show Wheels/BonusWheelButton/Timer"));
		}

		[Fact]
		public void ButtonOpensTheWheelAndPlusTheStoreFirst()
		{
			// The first click opens the wheel window. The window is closed again before Plus opens
			// the store on demand, whose first credits item is labelled FREE.
			string output = new HostRun().Run("frames 2\nsend Wheels/BonusWheelButton/Button OnClick\nframes 1\nshow Popups/BonusWheelWindow/SpinButton\ncall Popups/BonusWheelWindow SetActive false\nsend Wheels/BonusWheelButton/Plus OnClick\nframes 2\nshow StoreRootOnDemand/Store (instanced)/Grid/store_item_credits_0/Free\n");
			Assert.Equal("Popups/BonusWheelWindow/SpinButton on\n", HostRun.After(output, "show Popups/BonusWheelWindow/SpinButton"));
			Assert.Equal("StoreRootOnDemand/Store (instanced)/Grid/store_item_credits_0/Free on \"FREE\"\n", HostRun.After(output, "show StoreRootOnDemand/Store (instanced)/Grid/store_item_credits_0/Free"));
		}

		[Fact]
		public void BoughtJackpotWedgeIsASecondJackpotKeptAcrossARestartAndBringsTheWheelBack()
		{
			HostRun host = new HostRun();
			// Buying the jackpot wedge while the store is open hides the store's item grid.
			string output = host.Run("frames 2\nsend Wheels/BonusWheelButton/Plus OnClick\nframes 2\ncall BonusWheelManager.Instance JackpotWedgePurchased\nshow \"StoreRootOnDemand/Store (instanced)/Grid\"\n");
			Assert.StartsWith("StoreRootOnDemand/Store (instanced)/Grid off", HostRun.After(output, "show \"StoreRootOnDemand/Store (instanced)/Grid\""));
			// In a new run on the same host the purchase still holds, and the wheel's wedges
			// include two Jackpot amounts.
			output = host.Run("frames 2\nsend Wheels/BonusWheelButton/Button OnClick\nframes 1\nshow Popups/BonusWheelWindow/Wheel/Wedges\n");
			Assert.Equal(2, Regex.Matches(HostRun.After(output, "show Popups/BonusWheelWindow/Wheel/Wedges"), "Amount on \"Jackpot\"").Count);
		}

		[Fact]
		public void FreeSpinIsUsedBeforePaidSpins()
		{
			// The first removal leaves wheel_spins at the two paid spins, so it takes the free
			// spin; only the next removal lowers the paid count to 1.
			string output = new HostRun().Run("frames 2\ncall Wheels/BonusWheelManager:BonusWheelManager AddSpins 2\ncall Wheels/BonusWheelManager:BonusWheelManager RemoveSpins 2\ncall App.Player.Properties wheel_spins\ncall Wheels/BonusWheelManager:BonusWheelManager RemoveSpins 1\ncall App.Player.Properties wheel_spins\n");
			Assert.Equal("2\n", HostRun.After(output, "call App.Player.Properties wheel_spins"));
			Assert.Equal("1\n", HostRun.After(output, "call App.Player.Properties wheel_spins", 2));
		}

		[Fact]
		public void WedgeGradesFollowTheWheelsValuesFromTheLargest()
		{
			// 25000 is the largest value and gives grade 0, 500 gives grade 4, and 750 gives -1,
			// no grade.
			string output = new HostRun().Run("frames 2\ncall Wheels/BonusWheelManager:BonusWheelManager GetGradeIndexFromValue 25000\ncall Wheels/BonusWheelManager:BonusWheelManager GetGradeIndexFromValue 500\ncall Wheels/BonusWheelManager:BonusWheelManager GetGradeIndexFromValue 750\n");
			Assert.Equal("0\n", HostRun.After(output, "call Wheels/BonusWheelManager:BonusWheelManager GetGradeIndexFromValue 25000"));
			Assert.Equal("4\n", HostRun.After(output, "call Wheels/BonusWheelManager:BonusWheelManager GetGradeIndexFromValue 500"));
			Assert.Equal("-1\n", HostRun.After(output, "call Wheels/BonusWheelManager:BonusWheelManager GetGradeIndexFromValue 750"));
		}
	}
}
