using System;
using UnityEngine;

/// <summary>
/// The levels (machines), taken from the active LevelDefinitions under it, the one being played,
/// and the switch to another one after loadLevelDelay.
/// </summary>
public class LevelManager : MonoSingleton<LevelManager>
{
	private const string LAST_LEVEL_KEY = "last_level";

	public static Action onRebuildLevelList = delegate { };

	private static LevelDefinition currentLevel;

	public string startLevel;
	public float loadLevelDelay;
	public LevelDefinition[] levels = new LevelDefinition[0];
	private string nextLevel;

	/// <summary>
	/// The level being played: at first startLevel, or the first level.
	/// </summary>
	public static LevelDefinition CurrentLevel
	{
		get
		{
			if (currentLevel == null && Instance != null)
			{
				if (Instance.levels.Length == 0)
				{
					Instance.CollectLevels();
				}
				currentLevel = Instance.GetLevelDefinition(Instance.startLevel) ?? (Instance.levels.Length > 0 ? Instance.levels[0] : null);
			}
			return currentLevel;
		}
	}

	/// <summary>
	/// Whether the machine exists here and the player has unlocked or bought it.
	/// </summary>
	public static bool IsMachineTrulyAvailable(string machineName)
	{
		LevelDefinition level = Instance != null ? Instance.GetLevelDefinition(machineName) : null;
		return level != null && (App.Player.level >= level.unlockLevel || App.Player.Properties.Locations.Contains(machineName));
	}

	void Awake()
	{
		CollectLevels();
	}

	private void CollectLevels()
	{
		levels = GetComponentsInChildren<LevelDefinition>(false);
	}

	/// <summary>
	/// Takes the active levels under the manager again and tells onRebuildLevelList.
	/// </summary>
	public void RebuildLevelList()
	{
		CollectLevels();
		onRebuildLevelList();
	}

	public LevelDefinition GetLevelDefinition(string levelName)
	{
		return Array.Find(levels, level => level.levelName == levelName);
	}

	/// <summary>
	/// Selects the level that the next transition loads; remember keeps it as the last one played.
	/// </summary>
	public void SetCurrentLevel(string levelName, bool remember)
	{
		nextLevel = levelName;
		if (remember)
		{
			PlayerPrefs.SetString(LAST_LEVEL_KEY, levelName);
		}
	}

	public void StartTransitionToLevel()
	{
		Invoke("LoadNextLevel", loadLevelDelay);
	}

	private void LoadNextLevel()
	{
		LevelDefinition level = GetLevelDefinition(nextLevel);
		if (level == null)
		{
			Debug.LogError("No level " + nextLevel);
			return;
		}
		currentLevel = level;
		Game.currentScene = SceneEnum.GAME;
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.LoadMachine();
		// The game scene is set up again: the tournament handler looks for the new machine's tournament.
		if (MonoSingleton<UIBYOCTournamentHandler>.Instance != null)
		{
			MonoSingleton<UIBYOCTournamentHandler>.Instance.OnEnable();
		}
		Debug.Log("Level loaded: " + level.levelName);
	}
}
