/// <summary>
/// Casino: a winning spin locks its winning symbols and gives a respin; each respin that makes a
/// new win with a respun symbol grows the streak and gives another, up to five; a spin without a
/// new win ends it. The held wins were paid, and their free spins given, on the spin that made
/// them.
/// </summary>
public class CasinoSlotMachine : SlotMachine
{
	private const int MAX_STREAK = 5;

	public int winningStreak;

	protected override decimal OnEvaluated(decimal won)
	{
		if (spinType == SpinType.FREESPIN)
		{
			return 0;
		}
		decimal held = 0;
		if (spinType == SpinType.RESPIN)
		{
			foreach (ReelWinProperties win in wins.FindAll(win => win.cells.TrueForAll(cell => symbolsLocked[cell[0], cell[1]])))
			{
				held += win.amount;
				wins.Remove(win);
				if (GetSymbol(win.cells[0][0], win.cells[0][1]) == SYMBOL_FREESPIN)
				{
					tokens.RemoveRange(tokens.Count - freespinsGained, freespinsGained);
					freespinsGained = 0;
				}
			}
		}
		if (won > held && winningStreak < MAX_STREAK)
		{
			winningStreak++;
			foreach (ReelWinProperties win in wins)
			{
				foreach (int[] cell in win.cells)
				{
					symbolsLocked[cell[0], cell[1]] = true;
				}
			}
			QueueTokens(SpinType.RESPIN, 1);
		}
		else
		{
			winningStreak = 0;
		}
		return -held;
	}
}
