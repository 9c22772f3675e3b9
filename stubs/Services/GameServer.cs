// Plain stand-in for the game's server (not rebuilt): a sync is answered with the JSON file named
// by the environment variable SLOTS_SERVER, else with no data; what the app sends it is logged.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class GameServer
{
	public static void Sync(Action<Dictionary<string, object>> answer)
	{
		string file = Environment.GetEnvironmentVariable("SLOTS_SERVER");
		Dictionary<string, object> data = null;
		if (!string.IsNullOrEmpty(file) && File.Exists(file))
		{
			data = MiniJSON.Json.Deserialize(File.ReadAllText(file)) as Dictionary<string, object>;
		}
		Debug.Log("GameServer: sync answered " + (data == null ? "with no data" : "from " + file));
		answer(data);
	}

	public static void Post(string what, object value)
	{
		Debug.Log("GameServer <- " + what + ": " + value);
	}
}
