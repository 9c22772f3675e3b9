// Replacement for the NGUI UI library's TweenScale, written from its callers: the local scale.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float t)
	{
		transform.localScale = Vector3.LerpUnclamped(from, to, t);
	}
}
