// The game scene, as the engine would load it from the scene file: the app, the levels (one for
// each machine type the scripts name), the machine, the wheels, the tournaments, the popups, the
// big-win collections, the data labels and the scene helpers. Object names are the paths of
// README.md.
using System;
using System.Text.RegularExpressions;
using UnityEngine;

namespace SlotsHost
{
	public static class GameScene
	{
		public static void Build(string game, string level)
		{
			GameObject app = Make.Object("App");
			app.AddComponent<SlotsApp>().game = SlotsApp.GetGameEnum(game);
			app.AddComponent<SetLangugeFromOS>();
			Levels(level);
			StoreScene.Build();
			SlotsScene.Build();
			GameObject popups = Make.Object("Popups");
			WheelScene.Build(popups);
			TournamentScene.Build(popups);
			Make.Add<BigWinCollectionsManager>("BigWins");
			Labels();
			HelperScene.Build();
		}

		/// <summary>A level for each machine type; each unlocks two player levels after the one
		/// before. "Bonanza" is a level that is switched off until a rebuild adds it.</summary>
		static void Levels(string level)
		{
			LevelManager manager = Make.Add<LevelManager>("Levels");
			manager.startLevel = level ?? SlotMachine.MachineType.ReelsOne.ToString();
			int unlock = 1;
			foreach (SlotMachine.MachineType type in Enum.GetValues(typeof(SlotMachine.MachineType)))
			{
				Level(manager.gameObject, type.ToString(), type, unlock, true);
				unlock += 2;
			}
			Level(manager.gameObject, "Bonanza", SlotMachine.MachineType.ReelsOne, 1, false);
		}

		static void Level(GameObject parent, string name, SlotMachine.MachineType type, int unlock, bool active)
		{
			LevelDefinition level = Make.Add<LevelDefinition>(name, parent, active);
			level.levelName = name;
			level.displayName = Regex.Replace(name, "(?<=[a-z])(?=[A-Z])", " ");
			level.machineType = type;
			level.unlockLevel = unlock;
			level.soundSet = new SoundSet();
			level.soundSet.freeSpinsMusic = Make.Clip(name + "_free_spins");
		}

		/// <summary>A label for each data key (store keys with index 1); credits tells
		/// Labels/Receiver when it is bound.</summary>
		static void Labels()
		{
			GameObject labels = Make.Object("Labels");
			GameObject receiver = Make.Add<LoggingReceiver>("Receiver", labels).gameObject;
			string[] keys = { "player_level", "player_credits", "player_coins", "player_keys", "player_experience", "player_powerups", "level_credits", "level_coins", "level_keys", "credit_store_price", "credit_store_sale_price", "credit_store_credits", "credit_store_id", "contact_email", "player_mood" };
			foreach (string key in keys)
			{
				BSlotsDataBind bind = Make.Label(key, labels).gameObject.AddComponent<BSlotsDataBind>();
				bind.key = key;
				bind.index = key.StartsWith("credit_store") ? "1" : null;
				if (key == "player_credits")
				{
					bind.eventReceiver = receiver;
					bind.callWhenFinished = "OnLabelBound";
				}
			}
		}
	}
}
