/// <summary>
/// Casino: a winning spin locks its winning symbols and gives a respin; each winning respin grows
/// the streak and gives another, up to five; a spin without a win ends it.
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
		if (won > 0 && winningStreak < MAX_STREAK)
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
		return 0;
	}
}
