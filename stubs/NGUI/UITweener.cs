// Replacement for the NGUI 2 UI library's UITweener, written from its callers: plays from "from"
// to "to" over duration after delay, in game time; when done it sends callWhenFinished to
// eventReceiver and switches itself off.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float factor;
	float direction = 1f;
	float startTime = -1f;

	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		startTime = -1f;
		enabled = true;
	}

	public void Reset()
	{
		startTime = -1f;
		factor = direction < 0f ? 1f : 0f;
		Sample(factor);
	}

	void Update()
	{
		if (startTime < 0f)
		{
			startTime = Time.time + delay;
		}
		if (Time.time < startTime)
		{
			return;
		}
		factor = Mathf.Clamp01(factor + direction * (duration > 0f ? Time.deltaTime / duration : 1f));
		Sample(factor);
		if ((direction > 0f && factor >= 1f) || (direction < 0f && factor <= 0f))
		{
			enabled = false;
			startTime = -1f;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	internal void Begin(float seconds)
	{
		duration = seconds;
		direction = 1f;
		factor = 0f;
		startTime = -1f;
		enabled = true;
		if (seconds <= 0f)
		{
			factor = 1f;
			Sample(1f);
			enabled = false;
		}
	}

	protected abstract void Sample(float t);
}
