// Stand-in for the Unity engine's UnityEngine.Application. persistentDataPath is the folder named
// by the environment variable SLOTS_DATA, else ./persistent.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isEditor
		{
			get { return false; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		public static string loadedLevelName
		{
			get { return "Game"; }
		}

		public static string persistentDataPath
		{
			get
			{
				string folder = Environment.GetEnvironmentVariable("SLOTS_DATA");
				folder = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "persistent" : folder);
				Directory.CreateDirectory(folder);
				return folder;
			}
		}
	}
}
