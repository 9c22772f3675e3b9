using UnityEngine;

/// <summary>
/// One pay line on the help screen: the row of each reel, in the line's colour.
/// </summary>
public class LineHelpBlock : MonoBehaviour
{
	public UILabel patternLabel;

	public void Init(int[] reelOrder, Color color)
	{
		patternLabel.text = string.Join("-", reelOrder);
		patternLabel.color = color;
	}
}
