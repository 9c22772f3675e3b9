using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One win of a spin: its pay line (0 for a win off the lines), the cells [reel, row] it covers,
/// what it pays, the text on its symbols and its highlight colour.
/// </summary>
public class ReelWinProperties
{
	public string symbolText = string.Empty;
	public int lineNumber;
	public Color highlightColor = Color.white;
	public decimal amount;
	public List<int[]> cells = new List<int[]>();
}
