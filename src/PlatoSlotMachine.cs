using System;

/// <summary>
/// Plato: three or more wilds lock and give the respin feature. Won within free spins, the
/// feature plays out over the following free spins instead, its wilds held; won on the last
/// free spin, it keeps its respins.
/// </summary>
public class PlatoSlotMachine : SlotMachine
{
	private int featureFreeSpins;
	private bool featureSpin;

	/// <summary>
	/// The respins of the feature still to play, or its free spins within free spins.
	/// </summary>
	public int respinFeatureSpins
	{
		get { return GetTokenCount(SpinType.RESPIN) + featureFreeSpins; }
	}

	protected override void ReleaseLocks()
	{
		featureSpin = spinType == SpinType.FREESPIN && featureFreeSpins > 0;
		if (featureSpin)
		{
			featureFreeSpins--;
			return;
		}
		base.ReleaseLocks();
	}

	protected override bool HoldsWilds()
	{
		return base.HoldsWilds() || featureSpin;
	}

	protected override decimal OnEvaluated(decimal won)
	{
		if (spinType == SpinType.FREESPIN && GetTokenCount(SpinType.RESPIN) > 0 && GetTokenCount(SpinType.FREESPIN) > 0)
		{
			featureFreeSpins = Math.Min(GetTokenCount(SpinType.RESPIN), GetTokenCount(SpinType.FREESPIN));
			tokens.RemoveAll(token => token == SpinType.RESPIN);
		}
		return 0;
	}
}
