/*
 * Tests that WindowsManager shows queued windows one at a time: the second window stays off while
 * the first is up, shows once the first is turned off, and after CloseCurrentWindow no window is
 * current.
 */
using Xunit;

namespace Slots.Tests
{
	public class WindowQueueTests
	{
		[Fact]
		public void QueuedWindowsShowOneAtATime()
		{
			// After Window1 is turned off, two frames pass before the next queued window is
			// checked.
			string output = new HostRun().Run("frames 1\ncall Helpers/Windows:WindowsManager AddToQueue Helpers/Windows/Window1\ncall Helpers/Windows:WindowsManager AddToQueue Helpers/Windows/Window2\nframes 1\nshow Helpers/Windows\ncall Helpers/Windows/Window1 SetActive false\nframes 2\nshow Helpers/Windows/Window2\ncall Helpers/Windows:WindowsManager CloseCurrentWindow\nframes 1\nshow Helpers/Windows/Window2\ncall Helpers/Windows:WindowsManager GetCurrentWindow\n");
			Assert.Contains("Helpers/Windows/Window1 on \"WINDOW 1\"\nHelpers/Windows/Window2 off", HostRun.After(output, "show Helpers/Windows"));
			Assert.Equal("Helpers/Windows/Window2 on \"WINDOW 2\"\n", HostRun.After(output, "show Helpers/Windows/Window2"));
			Assert.EndsWith("Helpers/Windows/Window2 off \"WINDOW 2\"\n> call Helpers/Windows:WindowsManager GetCurrentWindow\nnull\n", output);
		}
	}
}
