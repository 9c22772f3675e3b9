// Replacement for the NGUI UI library's UIWidget, written from its callers: the colour, alpha and
// depth of a drawn widget (nothing is drawn).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}
