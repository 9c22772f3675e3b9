/// <summary>
/// The kinds of store item.
/// </summary>
public enum Consumable
{
	credits,
	keys,
	powerups,
	eggs,
	bundles
}
