/*
 * Tests the highlight layer over the reels through HostRun scripts. After a winning spin, the
 * winning symbols move onto TopSymbol highlighters with coloured boxes, the reels darken, and pay
 * lines flash in turn until the next spin clears everything. Other tests call WinBoxes directly to
 * add boxes, fly effects and lock symbols, then read the result from show and call output.
 */
using Xunit;

namespace Slots.Tests
{
	public class WinBoxTests
	{
		[Fact]
		public void WinningSymbolsGetBoxesUntilTheNextSpin()
		{
			// Seeding Random with 22 makes the first spin a win; wait 1.4 lets the reels stop and
			// the highlights appear, and each wait 1.5 moves the flashing on to the next line.
			string output = new HostRun().Run("frames 2\ncall UnityEngine.Random InitState 22\ncall SlotsEngine.Instance PlayerPressSpinButton\nwait 1.4\nshow Game/Highlighters/TopSymbols/TopSymbol[0]\nshow Game/Reels/Reel0/Row0\ncall Game/Reels/Darkener:UIPanel alpha\nwait 1.5\ncall Game/Lines:LinesManager GetCurrentFlashingLine\ncall Game/Highlighters/WinBoxes/WinBox[1]:UISprite color\nshow Game/Highlighters/TopSymbols/TopSymbol[1]/Glow\nwait 1.5\ncall Game/Lines:LinesManager GetCurrentFlashingLine\ncall Game/Highlighters/WinBoxes/WinBox[1]:UISprite color\ncall SlotsEngine.Instance PlayerPressSpinButton\nwait 0.4\nshow Game/Highlighters/TopSymbols/TopSymbol[0]\nshow Game/Reels/Reel0/Row0\ncall Game/Reels/Darkener:UIPanel alpha\n");
			Assert.StartsWith("Game/Highlighters/TopSymbols/TopSymbol on [bar]", HostRun.After(output, "show Game/Highlighters/TopSymbols/TopSymbol[0]"));
			// The winning bar moves to the highlighter: its own reel cell is off while
			// TopSymbol[0] is on.
			Assert.Equal("Game/Reels/Reel0/Row0 off [bar]\n", HostRun.After(output, "show Game/Reels/Reel0/Row0"));
			Assert.Equal("0.6\n", HostRun.After(output, "call Game/Reels/Darkener:UIPanel alpha"));
			// Line 1 flashes first, in red, then line 6 in magenta.
			Assert.Equal("1\n", HostRun.After(output, "call Game/Lines:LinesManager GetCurrentFlashingLine"));
			Assert.Equal("RGBA(1.000, 0.000, 0.000, 1.000)\n", HostRun.After(output, "call Game/Highlighters/WinBoxes/WinBox[1]:UISprite color"));
			Assert.Equal("Game/Highlighters/TopSymbols/TopSymbol/Glow on [glow]\n", HostRun.After(output, "show Game/Highlighters/TopSymbols/TopSymbol[1]/Glow"));
			Assert.Equal("6\n", HostRun.After(output, "call Game/Lines:LinesManager GetCurrentFlashingLine", 2));
			Assert.Equal("RGBA(1.000, 0.000, 1.000, 1.000)\n", HostRun.After(output, "call Game/Highlighters/WinBoxes/WinBox[1]:UISprite color", 2));
			// The next spin removes the highlight, turns the reel cell back on and brings the
			// darkener to 0.
			Assert.StartsWith("Game/Highlighters/TopSymbols/TopSymbol off", HostRun.After(output, "show Game/Highlighters/TopSymbols/TopSymbol[0]", 2));
			Assert.StartsWith("Game/Reels/Reel0/Row0 on", HostRun.After(output, "show Game/Reels/Reel0/Row0", 2));
			Assert.Equal("0\n", HostRun.After(output, "call Game/Reels/Darkener:UIPanel alpha", 2));
		}

		[Fact]
		public void AWindowOverTheReelsDarkensThemWhileItIsUp()
		{
			// Turning the free-spin StartBar on darkens the reels to 0.6, and turning it off
			// brings them back to 0 within half a second.
			string output = new HostRun().Run("frames 2\ncall Game/FreeSpinUI/StartBar SetActive true\nwait 0.5\ncall Game/Reels/Darkener:UIPanel alpha\ncall Game/FreeSpinUI/StartBar SetActive false\nwait 0.5\ncall Game/Reels/Darkener:UIPanel alpha\n");
			Assert.Equal("0.6\n", HostRun.After(output, "call Game/Reels/Darkener:UIPanel alpha"));
			Assert.Equal("0\n", HostRun.After(output, "call Game/Reels/Darkener:UIPanel alpha", 2));
		}

		[Fact]
		public void LineBoxesComeReelByReel()
		{
			// The box for 3 1 is added before the box for 0 1, yet after 3 frames only
			// TopSymbol[1] shows, and [10] appears 5 frames later in green. The indices fit first
			// × 3 + second: 3 × 3 + 1 = 10 and 0 × 3 + 1 = 1.
			string output = new HostRun().Run("frames 2\ncall Game/WinBoxes:WinBoxes AddWinBox 3 1 2 green true\ncall Game/WinBoxes:WinBoxes AddWinBox 0 1 2 green true\nframes 3\nshow Game/Highlighters/TopSymbols/TopSymbol[10]\nshow Game/Highlighters/TopSymbols/TopSymbol[1]\nframes 5\nshow Game/Highlighters/TopSymbols/TopSymbol[10]\ncall Game/Highlighters/WinBoxes/WinBox[10]:UISprite color\n");
			Assert.StartsWith("Game/Highlighters/TopSymbols/TopSymbol off", HostRun.After(output, "show Game/Highlighters/TopSymbols/TopSymbol[10]"));
			Assert.StartsWith("Game/Highlighters/TopSymbols/TopSymbol on", HostRun.After(output, "show Game/Highlighters/TopSymbols/TopSymbol[1]"));
			Assert.StartsWith("Game/Highlighters/TopSymbols/TopSymbol on", HostRun.After(output, "show Game/Highlighters/TopSymbols/TopSymbol[10]", 2));
			Assert.Equal("RGBA(0.000, 1.000, 0.000, 1.000)\n", HostRun.After(output, "call Game/Highlighters/WinBoxes/WinBox[10]:UISprite color"));
		}

		[Fact]
		public void AFlyingStarsAmountShowsOnlyOnItsOwnArrival()
		{
			// The star effect carries +5, which shows on Message when it arrives; the power-up
			// effect passes - instead, and Message is off after it lands.
			string output = new HostRun().Run("frames 2\ncall Game/WinBoxes:WinBoxes CreateFlyingStarEffect 0 0 Game/FreeSpinUI/StatusBar/Remaining +5 - 0.5 true QuadInOut\nwait 1\nshow Game/FreeSpinUI/Message\nwait 5\ncall Game/WinBoxes:WinBoxes CreateFlyingPowerUpEffect 0 0 Game/FreeSpinUI/StatusBar/Remaining -\nwait 2\nshow Game/FreeSpinUI/Message\n");
			Assert.Equal("Game/FreeSpinUI/Message on \"+5\"\n", HostRun.After(output, "show Game/FreeSpinUI/Message"));
			Assert.StartsWith("Game/FreeSpinUI/Message off", HostRun.After(output, "show Game/FreeSpinUI/Message", 2));
		}

		[Fact]
		public void LocksHoldIntoARespinAndClearOtherwise()
		{
			// The lock at 1 1 is TopSymbol[4] (1 × 3 + 1); with a RESPIN token queued ClearLocks
			// keeps it, and after StartSpin ClearLocks removes it.
			string output = new HostRun().Run("frames 2\ncall Game/WinBoxes:WinBoxes LockSymbol 1 1 true\nshow Game/Highlighters/TopSymbols/TopSymbol[4]/Lock\ncall SlotsEngine.Instance.machine QueueTokens RESPIN 1\ncall Game/WinBoxes:WinBoxes ClearLocks\nshow Game/Highlighters/TopSymbols/TopSymbol[4]/Lock\ncall SlotsEngine.Instance.machine StartSpin\ncall Game/WinBoxes:WinBoxes ClearLocks\nshow Game/Highlighters/TopSymbols/TopSymbol[4]/Lock\n");
			Assert.Equal("Game/Highlighters/TopSymbols/TopSymbol/Lock on [lock]\n", HostRun.After(output, "show Game/Highlighters/TopSymbols/TopSymbol[4]/Lock"));
			Assert.Equal("Game/Highlighters/TopSymbols/TopSymbol/Lock on [lock]\n", HostRun.After(output, "show Game/Highlighters/TopSymbols/TopSymbol[4]/Lock", 2));
			Assert.Equal("Game/Highlighters/TopSymbols/TopSymbol/Lock off [lock]\n", HostRun.After(output, "show Game/Highlighters/TopSymbols/TopSymbol[4]/Lock", 3));
		}
	}
}
