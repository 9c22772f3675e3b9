/// <summary>
/// Launches machines from the lobby.
/// </summary>
public static class MachineStateManager
{
	/// <summary>
	/// Loads the machine of a tournament straight away.
	/// </summary>
	public static void LaunchBYOCMachine(string machineName)
	{
		LevelManager levelManager = LevelManager.Instance;
		levelManager.loadLevelDelay = 0f;
		levelManager.SetCurrentLevel(machineName, true);
		levelManager.StartTransitionToLevel();
	}
}
