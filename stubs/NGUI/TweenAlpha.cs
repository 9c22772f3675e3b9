// Replacement for the NGUI UI library's TweenAlpha, written from its callers: the alpha of the
// object's widget or panel.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float t)
	{
		float alpha = from + (to - from) * t;
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.alpha = alpha;
		}
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.alpha = alpha;
		}
	}
}
