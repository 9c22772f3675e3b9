// Replacement for the NGUI UI library's TweenColor, written from its callers: the colour of the
// object's widget.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Sample(float t)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.color = Color.LerpUnclamped(from, to, t);
		}
	}

	/// <summary>Tweens the widget of go from its colour now to color.</summary>
	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tween = go.GetComponent<TweenColor>();
		if (tween == null)
		{
			tween = go.AddComponent<TweenColor>();
		}
		UIWidget widget = go.GetComponent<UIWidget>();
		tween.from = widget != null ? widget.color : color;
		tween.to = color;
		tween.Begin(duration);
		return tween;
	}
}
