/// <summary>
/// The brands ("umbrellas") the games are published under.
/// </summary>
public static class UmbrellaGames
{
	public enum GameNames
	{
	}
}
