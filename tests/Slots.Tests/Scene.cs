using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Slots.Tests
{
	/// <summary>
	/// A scene built in the test's own process: an empty engine with a new data folder. Objects
	/// made until Start get no messages, as a loading scene.
	/// </summary>
	public static class Scene
	{
		public static void Load()
		{
			string folder = Path.Combine(Path.GetTempPath(), "slots-scene-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("SLOTS_DATA", folder);
			Engine.Reset();
			Engine.BeginLoad();
		}

		public static void Start()
		{
			Engine.EndLoad();
			Engine.Frame();
		}

		public static T Add<T>(string name, GameObject parent = null) where T : Component
		{
			GameObject go = new GameObject(name);
			if (parent != null)
			{
				go.transform.parent = parent.transform;
			}
			return go.AddComponent<T>();
		}

		/// <summary>A level manager with a level for each of the machine types given.</summary>
		public static LevelManager Levels(params SlotMachine.MachineType[] types)
		{
			LevelManager manager = Add<LevelManager>("Levels");
			foreach (SlotMachine.MachineType type in types)
			{
				LevelDefinition level = Add<LevelDefinition>(type.ToString(), manager.gameObject);
				level.levelName = type.ToString();
				level.displayName = type + " Machine";
				level.machineType = type;
			}
			return manager;
		}
	}
}
