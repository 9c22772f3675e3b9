/*
 * Runs the app for the game NANACAT through a HostRun script and checks what is printed after each
 * script line: the language is set on the first frame, the server's empty sync answer arrives on
 * the second with the ads and tracker set-up, and session_start goes out within the next 80
 * frames.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Slots.Tests
{
	public class AppStartTests
	{
		[Fact]
		public void StartSetsUpTheGameAndTheServerAnswerReachesTheApp()
		{
			string output = new HostRun().Run("frames 1\nframes 1\nframes 80\ncall GlobalGameNames currentGame\ncall Localization.instance currentLanguage\nshow DefaultNGUI\ncall App:SlotsApp initCustomBackend\nframes 2\ncall App:SlotsApp startApp\ncall SlotsApp.Data.tournaments Count\n", "NANACAT");
			Assert.Contains("Language: English", HostRun.After(output, "frames 1"));
			string answered = HostRun.After(output, "frames 1", 2);
			Assert.StartsWith("GameServer: sync answered with no data\nReceiver: OnLabelBound reached\n", answered);
			Assert.Contains("AdsComponent: set up with slotsgenie, NativeCallbacks", answered);
			Assert.Contains("Tracker: event UIButtonLog_PlayButton", answered);
			Assert.Contains("Receiver: OnLabelBound reached", HostRun.After(output, "frames 80"));
			Assert.Contains("GameServer <- session_start", HostRun.After(output, "frames 80"));
			Assert.Equal("NANACAT\n", HostRun.After(output, "call GlobalGameNames currentGame"));
			Assert.Equal("English\n", HostRun.After(output, "call Localization.instance currentLanguage"));
			Assert.Equal("DefaultNGUI on\n", HostRun.After(output, "show DefaultNGUI"));
			string later = HostRun.After(output, "frames 2");
			Assert.Contains("AdsComponent: told of the server update", later);
			// The startApp call after initCustomBackend only tells the ads code of the update and
			// must not set the ads up a second time.
			Assert.DoesNotContain("set up with", later);
			// Counted over the whole output, a single PlayButton event shows that start-up ran
			// once.
			Assert.Single(Regex.Matches(output, "Tracker: event UIButtonLog_PlayButton"));
			// A second handler would prefix the definitions' path once more and find none.
			Assert.Equal("3\n", HostRun.After(output, "call SlotsApp.Data.tournaments Count"));
		}
	}
}
