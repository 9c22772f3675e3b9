/// <summary>
/// The games built from this code base, and the one that runs.
/// </summary>
public static class GlobalGameNames
{
	public enum GameNames
	{
		UNKNOWN,
		SLOTS_GENIE,
		SLOTS_FAIRY_TALE,
		SLOTS_POWER_SPIN,
		NANACAT,
		RIBBITS
	}

	public static GameNames currentGame;
}
