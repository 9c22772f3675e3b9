/// <summary>
/// Global game settings and state.
/// </summary>
public static class Game
{
	public static bool useMetricDisplay;
	public static string numberFormatInt = "#,##0";
	public static SceneEnum currentScene = SceneEnum.GAME;

	/// <summary>
	/// The machine being played; empty when none is.
	/// </summary>
	public static string levelName
	{
		get { return LevelManager.CurrentLevel != null ? LevelManager.CurrentLevel.levelName : string.Empty; }
	}

	/// <summary>
	/// Experience for a tournament rank: the top three get the most, then the top ten.
	/// </summary>
	public static float getTournamentExp(int rank)
	{
		if (rank < 1)
		{
			return 0f;
		}
		float[] podium = { 1000f, 750f, 500f };
		if (rank <= podium.Length)
		{
			return podium[rank - 1];
		}
		return rank <= 10 ? 250f : 100f;
	}
}
