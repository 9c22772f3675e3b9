using UnityEngine;

/// <summary>
/// The colours of the pay lines, and the line that is flashing.
/// </summary>
public class LinesManager : MonoSingleton<LinesManager>
{
	public Color[] lineColors = { Color.red, Color.green, Color.blue, Color.yellow, Color.cyan, Color.magenta };

	/// <summary>
	/// The colour of a line numbered from 1; white for 0 (no line).
	/// </summary>
	public Color GetLineColor(int lineNumber)
	{
		return lineNumber < 1 || lineColors.Length == 0 ? Color.white : lineColors[(lineNumber - 1) % lineColors.Length];
	}

	/// <summary>
	/// The line of the win that is flashing, 0 when none is or the win is off the lines.
	/// </summary>
	public int GetCurrentFlashingLine()
	{
		ReelWinCycler cycler = MonoSingleton<ReelWinCycler>.Instance;
		ReelWinProperties win = cycler != null ? cycler.GetCurrentFlashingWin : null;
		return win != null ? win.lineNumber : 0;
	}
}
