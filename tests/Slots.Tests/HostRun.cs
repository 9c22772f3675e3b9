using System;
using System.Diagnostics;
using System.IO;

namespace Slots.Tests
{
	/// <summary>
	/// Runs the host program in a process of its own, as a player starts the game, on commands,
	/// with its own data folder (and a server answer file when given); returns what it printed.
	/// </summary>
	public class HostRun
	{
		public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "slots-test-" + Guid.NewGuid().ToString("N"));
		public string ServerFile;

		public HostRun()
		{
			Directory.CreateDirectory(DataFolder);
		}

		public string Run(string commands, params string[] arguments)
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet");
			start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "SlotsHost.dll"));
			foreach (string argument in arguments)
			{
				start.ArgumentList.Add(argument);
			}
			start.RedirectStandardInput = true;
			start.RedirectStandardOutput = true;
			start.Environment["SLOTS_DATA"] = DataFolder;
			start.Environment["SLOTS_SERVER"] = ServerFile ?? string.Empty;
			using (Process host = Process.Start(start))
			{
				host.StandardInput.Write(commands);
				host.StandardInput.Close();
				string output = host.StandardOutput.ReadToEnd();
				host.WaitForExit();
				return output;
			}
		}

		/// <summary>The lines a command printed (its nth run), up to the next command.</summary>
		public static string After(string output, string command, int occurrence = 1)
		{
			int start = -1;
			for (int i = 0; i < occurrence; i++)
			{
				start = output.IndexOf("> " + command + "\n", start + 1, StringComparison.Ordinal);
				if (start < 0)
				{
					throw new ArgumentException("the host did not run " + command + " " + occurrence + " times");
				}
			}
			start += command.Length + 3;
			int end = output.IndexOf("\n> ", start - 1, StringComparison.Ordinal);
			return end < 0 ? output.Substring(start) : output.Substring(start, end - start + 1);
		}
	}
}
