/*
 * Checks the line help page, the Golden Dragon scatter message and orbs, and the max bet label,
 * all from one shared host run. The fixture's script sets up each case in turn, and each test
 * reads the lines printed by one command through HostRun.After. Repeated show and call commands
 * are told apart by their occurrence number.
 */
using Xunit;

namespace Slots.Tests
{
	/// <summary>
	/// The line help, Golden Dragon and the max bet label, in one run of the host.
	/// </summary>
	public class MachineHelpTests : IClassFixture<MachineHelpTests.Run>
	{
		/// <summary>
		/// xUnit creates this fixture once and hands it to every test, so the command script below
		/// runs in a single host process.
		/// </summary>
		public class Run
		{
			/// <summary>
			/// The script sets up each case as follows. setupEffect gets 2.6 and the message then
			/// reads x3. SetUpLabel gets 4 and the orb label reads x4. focusedOrbs is read 0.6 s
			/// after Animate true and again 0.6 s after Animate false. Each change to the max bet
			/// settings (metric display on, then high roller enabled) is followed by turning
			/// Game/MaxBet off and on before it is shown again.
			/// </summary>
			public readonly string Output = new HostRun().Run(string.Join("\n",
				"frames 2", "show Game/LineHelpPage2", "call Game/LineHelp/LineHelpBlock[3]/Pattern:UILabel color",
				"call GoldenDragonMultiplierMessage setupEffect 2.6", "call Game/ScatterMessage/Effect/Message:EasyFontTextMesh Text",
				"call Game/ScatterMessage/Effect/Glow:EasyFontTextMesh Text", "call GoldenDragonMultiplierMessage showVFX", "show Game/ScatterMessage/Effect/Tween",
				"call GoldenDragonMultiplierMessage hideVFX", "show Game/ScatterMessage/Effect/Tween",
				"call Game/GoldenDragon/Orb:GoldenDragonOrb SetUpLabel 4", "show Game/GoldenDragon/Orb/Multiplier", "call Game/GoldenDragon/Orb:GoldenDragonOrb Animate true",
				"wait 0.6", "call Game/GoldenDragon/CenterOrb/Sprite:UISprite color", "call Game/GoldenDragon:GoldenDragonUI focusedOrbs",
				"call Game/GoldenDragon/Orb:GoldenDragonOrb Animate false", "wait 0.6", "call Game/GoldenDragon:GoldenDragonUI focusedOrbs",
				"show Game/MaxBet", "call Game useMetricDisplay true", "call Game/MaxBet SetActive false", "call Game/MaxBet SetActive true", "show Game/MaxBet",
				"call HighRollerManager isEnabled true", "call Game/MaxBet SetActive false", "call Game/MaxBet SetActive true", "show Game/MaxBet", ""));
		}

		readonly string output;

		public MachineHelpTests(Run run)
		{
			output = run.Output;
		}

		[Fact]
		public void LineHelpShowsEachLineFromItsStartInItsColour()
		{
			// Every block on page 2 prints itself and then its pattern label. The five pattern
			// strings are matched exactly and in order, so changing a line's order or its pattern
			// text breaks this test.
			Assert.Equal("Game/LineHelpPage2 on\nGame/LineHelpPage2/LineHelpBlock on\nGame/LineHelpPage2/LineHelpBlock/Pattern on \"1-1-0-1-1\"\n"
				+ "Game/LineHelpPage2/LineHelpBlock on\nGame/LineHelpPage2/LineHelpBlock/Pattern on \"1-1-2-1-1\"\n"
				+ "Game/LineHelpPage2/LineHelpBlock on\nGame/LineHelpPage2/LineHelpBlock/Pattern on \"0-0-2-0-0\"\n"
				+ "Game/LineHelpPage2/LineHelpBlock on\nGame/LineHelpPage2/LineHelpBlock/Pattern on \"2-2-0-2-2\"\n"
				+ "Game/LineHelpPage2/LineHelpBlock on\nGame/LineHelpPage2/LineHelpBlock/Pattern on \"0-2-2-2-0\"\n", HostRun.After(output, "show Game/LineHelpPage2"));
			// The [3] index selects one LineHelpBlock among the children of Game/LineHelp, and
			// this test checks its pattern's colour.
			Assert.Equal("RGBA(1.000, 0.922, 0.016, 1.000)\n", HostRun.After(output, "call Game/LineHelp/LineHelpBlock[3]/Pattern:UILabel color"));
		}

		[Fact]
		public void GoldenDragonShowsTheScatterMultiplierAndFocusesItsOrbs()
		{
			// The 2.6 passed to setupEffect appears on the message as x3.
			Assert.Equal("x3\n", HostRun.After(output, "call Game/ScatterMessage/Effect/Message:EasyFontTextMesh Text"));
			Assert.Equal("SCATTER PAYOUT!\n", HostRun.After(output, "call Game/ScatterMessage/Effect/Glow:EasyFontTextMesh Text"));
			// The first show follows showVFX and the second follows hideVFX, so the tween object
			// is on and then off.
			Assert.Equal("Game/ScatterMessage/Effect/Tween on\n", HostRun.After(output, "show Game/ScatterMessage/Effect/Tween"));
			Assert.Equal("Game/ScatterMessage/Effect/Tween off\n", HostRun.After(output, "show Game/ScatterMessage/Effect/Tween", 2));
			Assert.Equal("Game/GoldenDragon/Orb/Multiplier on \"x4\"\n", HostRun.After(output, "show Game/GoldenDragon/Orb/Multiplier"));
			Assert.Equal("RGBA(1.000, 0.000, 0.000, 1.000)\n", HostRun.After(output, "call Game/GoldenDragon/CenterOrb/Sprite:UISprite color"));
			// Both reads give 1: the first is taken after Animate true and the second after
			// Animate false, each after a 0.6 s wait.
			Assert.Equal("1\n", HostRun.After(output, "call Game/GoldenDragon:GoldenDragonUI focusedOrbs"));
			Assert.Equal("1\n", HostRun.After(output, "call Game/GoldenDragon:GoldenDragonUI focusedOrbs", 2));
		}

		[Fact]
		public void MaxBetLabelShowsTheHighestBetsPrice()
		{
			// 5,000 credits: the highest bet is 10% of them, 500 a line on 20 lines.
			Assert.Equal("Game/MaxBet on \"10,000\"\n", HostRun.After(output, "show Game/MaxBet"));
			// With the metric display on and the label re-enabled, 10,000 is shortened to 10K.
			Assert.Equal("Game/MaxBet on \"10K\"\n", HostRun.After(output, "show Game/MaxBet", 2));
			// After the high roller manager is enabled and the label toggled, the text becomes NO
			// LIMIT instead of a number.
			Assert.Equal("Game/MaxBet on \"NO LIMIT\"\n", HostRun.After(output, "show Game/MaxBet", 3));
		}
	}
}
