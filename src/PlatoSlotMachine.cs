/// <summary>
/// Plato: three or more wilds lock and give the respin feature.
/// </summary>
public class PlatoSlotMachine : SlotMachine
{
	/// <summary>
	/// The respins of the feature still to play.
	/// </summary>
	public int respinFeatureSpins
	{
		get { return GetTokenCount(SpinType.RESPIN); }
	}
}
