/// <summary>
/// Atlantis City: the minigame symbols of the free spins are collected as bonus symbols, and the
/// last free spin pays ten bets for each of them.
/// </summary>
public class AtlantisSlotMachine : SlotMachine
{
	private const int BETS_PER_BONUS_SYMBOL = 10;

	public int totalFreespinBonusSymbols;
	public decimal finalFreespinExtraBonus;

	protected override decimal OnEvaluated(decimal won)
	{
		if (spinType != SpinType.FREESPIN)
		{
			if (freespinsGained > 0)
			{
				totalFreespinBonusSymbols = 0;
				finalFreespinExtraBonus = 0;
			}
			return 0;
		}
		totalFreespinBonusSymbols += Cells(SYMBOL_MINIGAME).Count;
		if (GetTokenCount(SpinType.FREESPIN) > 0)
		{
			return 0;
		}
		finalFreespinExtraBonus = totalFreespinBonusSymbols * bet * BETS_PER_BONUS_SYMBOL;
		return finalFreespinExtraBonus;
	}
}
