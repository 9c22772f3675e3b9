/*
 * Checks the scene helpers through a single host run that every test shares. The nested fixture
 * sends one command script with the arguments SLOTS_GENIE and FiveStar. Each test then uses
 * HostRun.After to pick out the lines printed by one command, chosen by the command's text and,
 * when that text repeats, by which of its runs is wanted. The script runs in order, so later
 * commands see the state left by earlier ones.
 */
using Xunit;

namespace Slots.Tests
{
	/// <summary>
	/// The scene helpers, in one run of the host on a Five Star machine.
	/// </summary>
	public class HelperTests : IClassFixture<HelperTests.Run>
	{
		/// <summary>
		/// xUnit builds one instance of this fixture for the class and passes it to each test's
		/// constructor, so the host process starts only once for all the tests below.
		/// </summary>
		public class Run
		{
			/// <summary>
			/// The empty last element makes the join end in a newline. The sequence and
			/// intermittent checks depend on the waits between their shows and calls: the first
			/// Sequence/Step1 show comes before any wait, and the two timesPlayed calls are split
			/// by wait 4. The hide checks depend on FiveStar being the machine argument.
			/// </summary>
			public readonly string Output = new HostRun().Run(string.Join("\n",
				"frames 1", "show Helpers/Startup", "show Helpers/Sequence/Step1", "wait 0.35", "show Helpers/Sequence", "wait 0.7", "show Helpers/Sequence",
				"call NotificationCenter.DefaultCenter PostNotification - OnScreenOrientationPortrait", "show Helpers/Orientation",
				"call NotificationCenter.DefaultCenter PostNotification - OnScreenOrientationLandscape", "show Helpers/Orientation/Portrait",
				"call Helpers/FiveOfAKind/Blast:ParticleSystem particleCount", "call Helpers/Intermittent:Animation timesPlayed", "wait 4",
				"call Helpers/Intermittent:Animation timesPlayed", "call Helpers/Moved/Local:Transform localPosition", "call Helpers/Moved/World:Transform position",
				"call Helpers/Tilted/Aligned:Transform rotation", "show Helpers/HideOnFiveStar", "show Helpers/HideOnTumble",
				"send Helpers/Tabs/Tab2 OnClick", "show Helpers/Tabs", "") + "\n", "SLOTS_GENIE", "FiveStar");
		}

		readonly string output;

		public HelperTests(Run run)
		{
			output = run.Output;
		}

		[Fact]
		public void StartupActivatesItsObjects()
		{
			// After returns every line from the echoed command up to and including the newline
			// before the next echoed command, so Equal checks the complete printout, trailing
			// newline included.
			Assert.Equal("Helpers/Startup on\nHelpers/Startup/Banner on\nHelpers/Startup/Badge on\n", HostRun.After(output, "show Helpers/Startup"));
		}

		[Fact]
		public void SequenceShowsAnObjectEachIntervalThenSwitchesItselfOff()
		{
			// This is read before the first wait, so Step1 has not been shown yet.
			Assert.Equal("Helpers/Sequence/Step1 off\n", HostRun.After(output, "show Helpers/Sequence/Step1"));
			// After the 0.35 s wait Step1 is on and Step2 still off. Contains is used because the
			// show prints the whole subtree.
			Assert.Contains("Helpers/Sequence/Step1 on\nHelpers/Sequence/Step2 off", HostRun.After(output, "show Helpers/Sequence"));
			// The second show comes after a further 0.7 s, and its first line must report the
			// sequence object itself as off.
			Assert.StartsWith("Helpers/Sequence off", HostRun.After(output, "show Helpers/Sequence", 2));
		}

		[Fact]
		public void OrientationSwitchesTheSets()
		{
			// This show follows the portrait notification. The bracketed text after a state is
			// what the host prints for the object's image.
			Assert.Equal("Helpers/Orientation on\nHelpers/Orientation/Landscape off [landscape_frame]\nHelpers/Orientation/Portrait on [portrait_frame]\n", HostRun.After(output, "show Helpers/Orientation"));
			// This show follows the landscape notification, which turns the portrait set off
			// again.
			Assert.Equal("Helpers/Orientation/Portrait off [portrait_frame]\n", HostRun.After(output, "show Helpers/Orientation/Portrait"));
		}

		[Fact]
		public void FiveOfAKindBlastsAfterItsDelay()
		{
			Assert.Equal("1\n", HostRun.After(output, "call Helpers/FiveOfAKind/Blast:ParticleSystem particleCount"));
		}

		[Fact]
		public void AnimationPlaysEveryInterval()
		{
			// The first call runs before wait 4 and the second after it, so the counts show
			// exactly one play within that interval.
			Assert.Equal("0\n", HostRun.After(output, "call Helpers/Intermittent:Animation timesPlayed"));
			Assert.Equal("1\n", HostRun.After(output, "call Helpers/Intermittent:Animation timesPlayed", 2));
		}

		[Fact]
		public void PositionIsSetOnAwake()
		{
			Assert.Equal("(10.0, 20.0, 0.0)\n", HostRun.After(output, "call Helpers/Moved/Local:Transform localPosition"));
			Assert.Equal("(10.0, 20.0, 0.0)\n", HostRun.After(output, "call Helpers/Moved/World:Transform position"));
		}

		[Fact]
		public void AlignedObjectLosesItsParentsRotation()
		{
			// The child's world rotation must read as zero on every axis, whatever rotation its
			// Tilted parent has.
			Assert.Equal("(0.0, 0.0, 0.0)\n", HostRun.After(output, "call Helpers/Tilted/Aligned:Transform rotation"));
		}

		[Fact]
		public void ObjectsHideOnTheirMachineType()
		{
			// The host was started with FiveStar, so only the FiveStar variant is hidden and the
			// Tumble one stays on.
			Assert.Equal("Helpers/HideOnFiveStar off\n", HostRun.After(output, "show Helpers/HideOnFiveStar"));
			Assert.Equal("Helpers/HideOnTumble on\n", HostRun.After(output, "show Helpers/HideOnTumble"));
		}

		[Fact]
		public void ClickedTabIsTheCheckedOne()
		{
			// The script sends OnClick to Tab2 before this show, so Tab2's check is on and Tab1's
			// is off.
			Assert.Contains("Helpers/Tabs/Tab1/Check off [check]\nHelpers/Tabs/Tab2 on\nHelpers/Tabs/Tab2/Check on [check]", HostRun.After(output, "show Helpers/Tabs"));
		}

		[Fact]
		public void LoggedButtonsAreRegisteredWithTheTracker()
		{
			// This is searched in the whole output rather than in one command's lines, because no
			// command in the script asks for the tracker lines.
			Assert.Contains("Tracker: event UIButtonLog_PlayButton\nTracker: event UIButtonLog_ShopButton", output);
		}
	}
}
