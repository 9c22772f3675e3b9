using UnityEngine;

/// <summary>
/// Progress on the daily goals, kept in the PlayerPrefs by goal type and id.
/// </summary>
public static class DailyGoalsManager
{
	public static void sendEvent(GoalType type, int goalId, int amount)
	{
		string key = "daily_goal_" + type + "_" + goalId;
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + amount);
	}
}
