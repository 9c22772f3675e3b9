/*
 * Plays seeded spins through HostRun scripts and checks the free-spin and respin features of
 * several machines: the award and start window, the status bar and results, Casino's
 * winning-streak respins, the locked wilds of Plato and other machines, Starburst's expanding
 * wilds, FiveStar's bonus choice and AtlantisCity's bonus payout. Each wait is set around the
 * moment a window should change, so a show before it and a show after it bound that moment.
 */
using Xunit;

namespace Slots.Tests
{
	/// <summary>
	/// Every script runs two frames before it seeds Random, so draws made during set-up cannot
	/// shift the seeded spin.
	/// </summary>
	public class FreeSpinTests
	{
		// Seed 98 draws three free-spin symbols; seed 22 draws seven line wins with three wilds.
		const string FreeSpinsWon = "frames 2\ncall UnityEngine.Random InitState 98\ncall SlotsEngine.Instance PlayerPressSpinButton\ncall App.Player credits\nwait 1.6\n";
		// Seeds 503 and 4184 win five free spins; they are started at once.
		static string FreeSpinsStarted(int seed)
		{
			// Starts the free spins two seconds after the spin by sending OnStartFreeSpinPressed
			// straight to the free-spin UI, without the start button.
			return "frames 2\ncall UnityEngine.Random InitState " + seed + "\ncall SlotsEngine.Instance PlayerPressSpinButton\nwait 2\nsend Game/FreeSpinUI OnStartFreeSpinPressed\n";
		}
		/// <summary>
		/// Ends 1.1 s after the spin, when the tests below already find the respin and locked-wild
		/// indicators on.
		/// </summary>
		const string WildsWon = "frames 2\ncall UnityEngine.Random InitState 22\ncall SlotsEngine.Instance PlayerPressSpinButton\nwait 1.1\n";

		[Fact]
		public void FreeSpinsGoFromTheAwardToTheResults()
		{
			// The 45 s wait leaves time for all five free spins and the results.
			string output = new HostRun().Run(FreeSpinsWon + "show Game/FreeSpinUI/StartBar/Label\nsend Game/FreeSpinUI/StartBar/StartButton OnClick\nwait 1.1\nshow Game/FreeSpinUI/StatusBar/Remaining\nshow Game/FreeSpinUI/StatusBar/FiveStarBadge\nwait 45\nshow Game/FreeSpinUI/StatusBar/TotalWon\nshow Game/FreeSpinUI/Results/Label\nshow Game/Controls/SpinControls\n");
			// A paid spin costs its bet on each of the 20 lines.
			Assert.Equal("4980\n", HostRun.After(output, "call App.Player credits"));
			Assert.Equal("Game/FreeSpinUI/StartBar/Label on \"YOU EARNED 5 BONUS SPINS\"\n", HostRun.After(output, "show Game/FreeSpinUI/StartBar/Label"));
			// One of the five spins is already under way 1.1 s after the start button.
			Assert.Equal("Game/FreeSpinUI/StatusBar/Remaining on \"4\"\n", HostRun.After(output, "show Game/FreeSpinUI/StatusBar/Remaining"));
			Assert.Equal("Game/FreeSpinUI/StatusBar/FiveStarBadge off [five_star]\n", HostRun.After(output, "show Game/FreeSpinUI/StatusBar/FiveStarBadge"));
			// The total is taken from the quoted label value and must be the amount the results
			// text reports.
			string total = HostRun.After(output, "show Game/FreeSpinUI/StatusBar/TotalWon").Split('"')[1];
			Assert.NotEqual("0", total);
			Assert.Equal("Game/FreeSpinUI/Results/Label on \"YOU WON " + total + " CREDITS\"\n", HostRun.After(output, "show Game/FreeSpinUI/Results/Label"));
			// Once the results are up, the normal spin controls are back.
			Assert.StartsWith("Game/Controls/SpinControls on", HostRun.After(output, "show Game/Controls/SpinControls"));
		}

		[Fact]
		public void CasinoWinStartsAStreakOfRespins()
		{
			string output = new HostRun().Run(WildsWon + "show Game/FreeSpinUI/RespinStreak\nshow Game/Controls/SpinControls\ncall Game/FreeSpinUI/StatusBar:UIPanel alpha\nwait 15\nshow Game/FreeSpinUI/RespinStreak\nshow Game/Controls/SpinControls\n", "SLOTS_GENIE", "Casino");
			Assert.StartsWith("Game/FreeSpinUI/RespinStreak on \"WINNING STREAK! RESPIN!\"", HostRun.After(output, "show Game/FreeSpinUI/RespinStreak"));
			// The spin controls are hidden while the streak runs and return once it ends.
			Assert.StartsWith("Game/Controls/SpinControls off", HostRun.After(output, "show Game/Controls/SpinControls"));
			// The free-spin status bar is faded to alpha 0 during the streak.
			Assert.Equal("0\n", HostRun.After(output, "call Game/FreeSpinUI/StatusBar:UIPanel alpha"));
			Assert.StartsWith("Game/FreeSpinUI/RespinStreak off", HostRun.After(output, "show Game/FreeSpinUI/RespinStreak", 2));
			Assert.StartsWith("Game/Controls/SpinControls on", HostRun.After(output, "show Game/Controls/SpinControls", 2));
		}

		[Fact]
		public void ASpinsCreditPayoutHoldsTheFreeSpinWindowsLonger()
		{
			// On Knight seed 98 pays 5 with the free spins: the start window comes 2.5 s after the spin.
			string output = new HostRun().Run(FreeSpinsWon + "wait 1.3\nshow Game/FreeSpinUI/StartBar/Label\nwait 0.8\nshow Game/FreeSpinUI/StartBar/Label\n", "SLOTS_GENIE", "Knight");
			// The start window is still off 2.9 s after the spin press (1.6 + 1.3) and on by 3.7
			// s.
			Assert.StartsWith("Game/FreeSpinUI/StartBar/Label off", HostRun.After(output, "show Game/FreeSpinUI/StartBar/Label"));
			Assert.StartsWith("Game/FreeSpinUI/StartBar/Label on", HostRun.After(output, "show Game/FreeSpinUI/StartBar/Label", 2));
			// Seed 503's fifth and last free spin ends 11.3 s after the start and pays 10: the results
			// wait 3.2 s after it.
			output = new HostRun().Run(FreeSpinsStarted(503) + "wait 13\nshow Game/FreeSpinUI/Results/Label\nwait 2.5\nshow Game/FreeSpinUI/Results/Label\n");
			// At 13 s after the start the results are not yet due (11.3 + 3.2 = 14.5 s); by 15.5 s
			// they are on.
			Assert.StartsWith("Game/FreeSpinUI/Results/Label off", HostRun.After(output, "show Game/FreeSpinUI/Results/Label"));
			Assert.StartsWith("Game/FreeSpinUI/Results/Label on", HostRun.After(output, "show Game/FreeSpinUI/Results/Label", 2));
		}

		[Fact]
		public void CasinoRespinsPayOnlyNewWinsAndStopWithoutOne()
		{
			// Seed 22 wins 155; the first respin makes a new win of 90, the second none.
			string output = new HostRun().Run(WildsWon + "wait 6\ncall App.Player credits\ncall SlotsEngine.Instance.machine NextToken\n", "SLOTS_GENIE", "Casino");
			// 5000 - 20 + 155 + 90 = 5225, so the respins themselves cost no bet.
			Assert.Equal("5225\n", HostRun.After(output, "call App.Player credits"));
			// The next token is NORMAL again once a respin brings no new win.
			Assert.Equal("NORMAL\n", HostRun.After(output, "call SlotsEngine.Instance.machine NextToken"));
		}

		[Fact]
		public void PlatoFeatureWonInFreeSpinsHoldsItsWildsOverTheNextFreeSpins()
		{
			// Seed 503's first free spin on Plato lands three wilds.
			string output = new HostRun().Run(FreeSpinsStarted(503) + "wait 7\nshow Game/FreeSpinUI/LockedSymbols/SymbolsPanel/Locked\ncall SlotsEngine.Instance.machine respinFeatureSpins\nwait 2.5\nshow Game/Controls/SpinControls/SpinButton\n", "SLOTS_GENIE", "Plato");
			// Seven seconds in, the three wilds are held and one feature respin is left.
			Assert.Equal("Game/FreeSpinUI/LockedSymbols/SymbolsPanel/Locked on \"3\"\n", HostRun.After(output, "show Game/FreeSpinUI/LockedSymbols/SymbolsPanel/Locked"));
			Assert.Equal("1\n", HostRun.After(output, "call SlotsEngine.Instance.machine respinFeatureSpins"));
			// The spin button stays hidden while the feature's respins run.
			Assert.Equal("Game/Controls/SpinControls/SpinButton off\n", HostRun.After(output, "show Game/Controls/SpinControls/SpinButton"));
		}

		[Fact]
		public void CasinoFreeSpinsHeldInAStreakAreGivenOnceWithOneStartWindow()
		{
			// Seed 101 wins five free spins with a line win; the first respin lands new free-spin
			// symbols, the second only holds them.
			string output = new HostRun().Run("frames 2\ncall UnityEngine.Random InitState 101\ncall SlotsEngine.Instance PlayerPressSpinButton\nwait 3.7\ncall SlotsEngine.Instance.machine GetTokenCount FREESPIN\nwait 2.6\ncall SlotsEngine.Instance.machine GetTokenCount FREESPIN\nwait 6\nsend Game/FreeSpinUI/StartBar/StartButton OnClick\nwait 3\nshow Game/FreeSpinUI/StartBar/Label\n", "SLOTS_GENIE", "Casino");
			// Both counts are 20: the free-spin symbols only held on the second respin add no more
			// tokens.
			Assert.Equal("20\n", HostRun.After(output, "call SlotsEngine.Instance.machine GetTokenCount FREESPIN"));
			Assert.Equal("20\n", HostRun.After(output, "call SlotsEngine.Instance.machine GetTokenCount FREESPIN", 2));
			// Three seconds after its button the start bar is off, and no second start window
			// follows for the spins held through the streak.
			Assert.StartsWith("Game/FreeSpinUI/StartBar/Label off", HostRun.After(output, "show Game/FreeSpinUI/StartBar/Label"));
		}

		[Fact]
		public void PlatoFeatureWonOnTheLastFreeSpinPlaysItsRespinsBeforeTheResults()
		{
			// Seed 4184's fifth and last free spin on Plato lands three wilds.
			string output = new HostRun().Run(FreeSpinsStarted(4184) + "wait 11.5\ncall SlotsEngine.Instance.machine respinFeatureSpins\nwait 2.5\ncall SlotsEngine.Instance.machine spinType\nshow Game/FreeSpinUI/Results/Label\nwait 9\nshow Game/FreeSpinUI/Results/Label\n", "SLOTS_GENIE", "Plato");
			// At 11.5 s after the start, with the free spins over, all three feature respins are
			// still to come.
			Assert.Equal("3\n", HostRun.After(output, "call SlotsEngine.Instance.machine respinFeatureSpins"));
			Assert.Equal("RESPIN\n", HostRun.After(output, "call SlotsEngine.Instance.machine spinType"));
			// The results wait while the spin type is RESPIN and are on once the respins have
			// ended, within 9 s more.
			Assert.StartsWith("Game/FreeSpinUI/Results/Label off", HostRun.After(output, "show Game/FreeSpinUI/Results/Label"));
			Assert.StartsWith("Game/FreeSpinUI/Results/Label on", HostRun.After(output, "show Game/FreeSpinUI/Results/Label", 2));
		}

		[Theory]
		[InlineData("Plato", "3")]
		[InlineData("FlamingPhoenix", "0")]
		public void LockedWildsShowTheIndicatorWhileTheRespinsLast(string machine, string respinsCountedAtTheEnd)
		{
			string output = new HostRun().Run(WildsWon + "show Game/FreeSpinUI/LockedSymbols\nwait 9\nshow Game/FreeSpinUI/LockedSymbols\n", "SLOTS_GENIE", machine);
			string during = HostRun.After(output, "show Game/FreeSpinUI/LockedSymbols");
			Assert.StartsWith("Game/FreeSpinUI/LockedSymbols on", during);
			Assert.Contains("Locked off \"3\"", during);
			// After 9 s the Respins counter is off; the count it is left with differs per machine,
			// as the inline data gives it.
			Assert.Contains("LockedSymbols/Respins off \"" + respinsCountedAtTheEnd + "\"", HostRun.After(output, "show Game/FreeSpinUI/LockedSymbols", 2));
		}

		[Fact]
		public void PitsRespinsShowTheirMessage()
		{
			string output = new HostRun().Run(WildsWon + "show Game/FreeSpinUI/RespinStreak\nwait 9\nshow Game/FreeSpinUI/RespinStreak\n", "SLOTS_GENIE", "Pits");
			// Pits shows its own respin message and hides it once the respins are over.
			Assert.StartsWith("Game/FreeSpinUI/RespinStreak on \"RESPIN WITH THE WILDS LOCKED!\"", HostRun.After(output, "show Game/FreeSpinUI/RespinStreak"));
			Assert.StartsWith("Game/FreeSpinUI/RespinStreak off", HostRun.After(output, "show Game/FreeSpinUI/RespinStreak", 2));
		}

		[Fact]
		public void StarburstWildsExpandAndRespin()
		{
			string output = new HostRun().Run(WildsWon + "call SlotsEngine.Instance.machine reelsExpandingAndLocking\nwait 1.6\nshow Game/FreeSpinUI/WildRespin\n", "SLOTS_GENIE", "Starburst");
			// Of the five reels, only the middle three expand and lock after seed 22's wins.
			Assert.Equal("False\nTrue\nTrue\nTrue\nFalse\n", HostRun.After(output, "call SlotsEngine.Instance.machine reelsExpandingAndLocking"));
			Assert.StartsWith("Game/FreeSpinUI/WildRespin on", HostRun.After(output, "show Game/FreeSpinUI/WildRespin"));
			output = new HostRun().Run(FreeSpinsWon + "send Game/FreeSpinUI OnStartFreeSpinPressed\nwait 1.1\nshow Game/Reels/ReelFX\n", "SLOTS_GENIE", "Starburst");
			// With the free spins started on Starburst, the sparkling reel border effect is on.
			Assert.Contains("ReelFXTypeSparklingReelBorder on", HostRun.After(output, "show Game/Reels/ReelFX"));
		}

		[Fact]
		public void FiveStarFreeSpinsEndWithTheChoiceOfABonus()
		{
			// The fill shows as soon as the free spins are won, and after them the bonus choice
			// replaces the results and hides the top bar.
			string output = new HostRun().Run(FreeSpinsWon + "show Game/FreeSpinUI/FiveStarFill\nsend Game/FreeSpinUI OnStartFreeSpinPressed\nwait 45\nshow Game/FreeSpinUI/ChooseABonus\nshow Game/FreeSpinUI/Results\nshow Game/Controls/TopBar\n", "SLOTS_GENIE", "FiveStar");
			Assert.Equal("Game/FreeSpinUI/FiveStarFill on\n", HostRun.After(output, "show Game/FreeSpinUI/FiveStarFill"));
			Assert.Equal("Game/FreeSpinUI/ChooseABonus on\n", HostRun.After(output, "show Game/FreeSpinUI/ChooseABonus"));
			Assert.StartsWith("Game/FreeSpinUI/Results off", HostRun.After(output, "show Game/FreeSpinUI/Results"));
			Assert.Equal("Game/Controls/TopBar off [top_bar]\n", HostRun.After(output, "show Game/Controls/TopBar"));
		}

		[Fact]
		public void AtlantisCityPaysItsBonusSymbolsAtTheEnd()
		{
			string output = new HostRun().Run(FreeSpinsWon + "send Game/FreeSpinUI OnStartFreeSpinPressed\nwait 45\nshow Game/FreeSpinUI/AtlantisResults\ncall SlotsEngine.Instance HasState OVERLAY\nsend Game/FreeSpinUI/AtlantisResults/Continue OnClick\ncall SlotsEngine.Instance HasState OVERLAY\n", "SLOTS_GENIE", "AtlantisCity");
			string results = HostRun.After(output, "show Game/FreeSpinUI/AtlantisResults");
			// The first quoted value in the results is the bonus symbol count, and each symbol is
			// worth 10: 4 symbols would show 40.
			int count = int.Parse(results.Split('"')[1]);
			Assert.True(count > 0);
			Assert.Contains("BonusValue on \"" + (count * 10) + "\"", results);
			// The results hold the engine in the OVERLAY state until Continue is clicked.
			Assert.Equal("True\n", HostRun.After(output, "call SlotsEngine.Instance HasState OVERLAY"));
			Assert.Equal("False\n", HostRun.After(output, "call SlotsEngine.Instance HasState OVERLAY", 2));
		}
	}
}
