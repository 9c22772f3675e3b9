// The host: it plays the engine's part for the game. It builds the game scene in code (the
// engine's scene and prefab files are not written), runs the commands of standard input (see
// Commands) and quits as the engine does.
//   dotnet run --project examples/SlotsHost [-- GAME [LEVEL]] < commands.txt
using System;
using UnityEngine;

namespace SlotsHost
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Engine.BeginLoad();
			GameScene.Build(args.Length > 0 ? args[0] : "SLOTS_GENIE", args.Length > 1 ? args[1] : null);
			Engine.EndLoad();
			Commands.Run(Console.In);
			Engine.Quit();
		}
	}
}
