// Replacement for the NGUI UI library's UILabel, written from its callers: a text label.
using UnityEngine;

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public Color effectColor = Color.black;
}
