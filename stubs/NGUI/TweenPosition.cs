// Replacement for the NGUI UI library's TweenPosition, written from its callers: the local position.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float t)
	{
		transform.localPosition = Vector3.LerpUnclamped(from, to, t);
	}
}
