/// <summary>
/// Starburst: a wild expands over its whole reel and locks it. In free spins this holds for any
/// reel until the free spins end; on a paid spin a wild on a middle reel gives one wild respin.
/// </summary>
public class StarburstSlotMachine : SlotMachine
{
	public bool[] reelsExpandingAndLocking = new bool[5];

	protected override void ReleaseLocks()
	{
		if (spinType == SpinType.FREESPIN)
		{
			return;
		}
		base.ReleaseLocks();
		reelsExpandingAndLocking = new bool[numberOfReels];
	}

	protected override void OnDrawn()
	{
		bool expanded = false;
		for (int reel = 0; reel < numberOfReels; reel++)
		{
			bool middle = reel > 0 && reel < numberOfReels - 1;
			if (reelsExpandingAndLocking[reel] || (spinType != SpinType.FREESPIN && !middle) || !HasWild(reel))
			{
				continue;
			}
			reelsExpandingAndLocking[reel] = true;
			expanded = true;
			for (int row = 0; row < numberOfRows; row++)
			{
				symbols[reel, row] = SYMBOL_WILD;
				symbolsLocked[reel, row] = true;
			}
		}
		if (expanded && spinType == SpinType.NORMAL)
		{
			QueueTokens(SpinType.RESPIN, 1);
		}
	}

	private bool HasWild(int reel)
	{
		for (int row = 0; row < numberOfRows; row++)
		{
			if (symbols[reel, row] == SYMBOL_WILD)
			{
				return true;
			}
		}
		return false;
	}
}
