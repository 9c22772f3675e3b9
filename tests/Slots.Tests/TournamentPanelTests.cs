/*
 * Checks the tournament game panel through host runs. SetUpPanel fills the panel from its
 * arguments, the Plus and Minus buttons tween its width, and a machine logo launches that machine.
 * Each test shows or reads objects after enough frames or waits have passed.
 */
using Xunit;

namespace Slots.Tests
{
	public class TournamentPanelTests
	{
		[Fact]
		public void PanelShowsTheTournamentAndItsAvailableMachinesAndCountsDown()
		{
			// SetUpPanel's arguments are the name, prize pool, player count, end time and machine
			// list. The first call ends in the future; the second ends in the past, which is what
			// the red countdown check below depends on.
			string output = new HostRun().Run("frames 2\ncall App.Player level 12\ncall Tournaments/Panel:TournamentGamePanel SetUpPanel \"Weekend Cup\" 250000 120 2099-01-01T01:02:03 Casino,ReelsOne,Knight,Tumble,Plato\nframes 30\nshow Tournaments/Panel\ncall Tournaments/Panel:TournamentGamePanel SetUpPanel \"Old Cup\" 1000 5 2000-01-01T00:00:00 ReelsOne\nframes 30\nshow Tournaments/Panel/TimeLeft\n");
			string panel = HostRun.After(output, "show Tournaments/Panel");
			Assert.Contains("Name on \"Weekend Cup\"\nTournaments/Panel/PrizePool on \"250,000\"\nTournaments/Panel/Players on \"120\"\nTournaments/Panel/TimeLeft on \"", panel);
			// A running countdown is printed as hours, then two-digit minutes and seconds.
			Assert.Matches("TimeLeft on \"[0-9]+:[0-5][0-9]:[0-5][0-9]\"", panel);
			// At level 12, the five machines named produce three logos, with Casino and Plato left
			// out, and the fourth logo is off with no image.
			Assert.Contains("Logo0 on [ReelsOne]\nTournaments/Panel/Grid/Logo1 on [Knight]\nTournaments/Panel/Grid/Logo2 on [Tumble]\nTournaments/Panel/Grid/Logo3 off []", panel);
			// Once the end time has passed, the countdown stops at 0:00:00 and is wrapped in
			// colour tags.
			Assert.Equal("Tournaments/Panel/TimeLeft on \"[ff0000]0:00:00[-]\"\n", HostRun.After(output, "show Tournaments/Panel/TimeLeft"));
		}

		[Fact]
		public void PlusAndMinusTweenThePanelsWidth()
		{
			// Plus is clicked, the scale is read at 0.5 s and again 0.6 s later, then Minus is
			// clicked and the scale is read 1.1 s after that.
			string output = new HostRun().Run("frames 2\nsend Tournaments/Panel/Plus OnClick\nwait 0.5\ncall Tournaments/Panel/GoldPanel:Transform localScale\nwait 0.6\ncall Tournaments/Panel/GoldPanel:Transform localScale\ncall Tournaments/Panel/Grid:UIGrid cellWidth\nshow Tournaments/Panel/Minus\nsend Tournaments/Panel/Minus OnClick\nwait 1.1\ncall Tournaments/Panel/GoldPanel:Transform localScale\nshow Tournaments/Panel/Plus\n");
			// At 0.5 s the x scale is 525, partway from 300 to 600; by 1.1 s it has reached 600.
			Assert.Equal("(525.0, 1.0, 1.0)\n", HostRun.After(output, "call Tournaments/Panel/GoldPanel:Transform localScale"));
			Assert.Equal("(600.0, 1.0, 1.0)\n", HostRun.After(output, "call Tournaments/Panel/GoldPanel:Transform localScale", 2));
			Assert.Equal("120\n", HostRun.After(output, "call Tournaments/Panel/Grid:UIGrid cellWidth"));
			Assert.Equal("Tournaments/Panel/Minus on\n", HostRun.After(output, "show Tournaments/Panel/Minus"));
			// Minus tweens the width back to 300, and afterwards Plus is shown on.
			Assert.Equal("(300.0, 1.0, 1.0)\n", HostRun.After(output, "call Tournaments/Panel/GoldPanel:Transform localScale", 3));
			Assert.Equal("Tournaments/Panel/Plus on\n", HostRun.After(output, "show Tournaments/Panel/Plus"));
		}

		[Fact]
		public void LogoLaunchesItsMachine()
		{
			// Logo0 stands for Tumble, the only machine given. The OVERLAY state and the spin
			// controls are read straight after the click, and the level and machine are read after
			// a 1.6 s wait.
			string output = new HostRun().Run("frames 2\ncall App.Player level 12\ncall Tournaments/Panel:TournamentGamePanel SetUpPanel Cup 1 1 2099-01-01T00:00:00 Tumble\nsend Tournaments/Panel/Grid/Logo0 OnClick\ncall SlotsEngine.Instance HasState OVERLAY\nshow Game/Controls/SpinControls\nwait 1.6\ncall LevelManager.CurrentLevel levelName\ncall SlotsEngine.Instance HasState OVERLAY\ncall SlotsEngine.Instance.machine type\n");
			Assert.Equal("Receiver: OnLevelLoadingSoon reached\n", HostRun.After(output, "send Tournaments/Panel/Grid/Logo0 OnClick"));
			// Straight after the click the engine is in OVERLAY and the spin controls are off.
			Assert.Equal("True\n", HostRun.After(output, "call SlotsEngine.Instance HasState OVERLAY"));
			Assert.StartsWith("Game/Controls/SpinControls off", HostRun.After(output, "show Game/Controls/SpinControls"));
			// The level load is printed during the 1.6 s wait. After it, the overlay is cleared
			// and both the level and the machine are Tumble.
			Assert.Equal("Level loaded: Tumble\n", HostRun.After(output, "wait 1.6"));
			Assert.Equal("Tumble\n", HostRun.After(output, "call LevelManager.CurrentLevel levelName"));
			Assert.Equal("False\n", HostRun.After(output, "call SlotsEngine.Instance HasState OVERLAY", 2));
			Assert.Equal("Tumble\n", HostRun.After(output, "call SlotsEngine.Instance.machine type"));
		}
	}
}
