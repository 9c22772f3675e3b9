/// <summary>
/// The chain bonus (a sequence of purchase bonuses), on while the server says so.
/// </summary>
public static class ChainBonusHandler
{
	public static bool isBonusEnabled
	{
		get { return App.Storage.getData("chain_bonus") is bool && (bool)App.Storage.getData("chain_bonus"); }
	}
}
