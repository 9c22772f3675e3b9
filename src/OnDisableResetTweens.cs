using UnityEngine;

/// <summary>
/// Rewinds the tweens of its object when it is switched off, and plays them again on request.
/// </summary>
public class OnDisableResetTweens : MonoBehaviour
{
	void OnDisable()
	{
		foreach (UITweener tween in GetComponentsInChildren<UITweener>(true))
		{
			tween.Reset();
		}
	}

	public void ResetAndPlay()
	{
		foreach (UITweener tween in GetComponentsInChildren<UITweener>(true))
		{
			tween.Reset();
			tween.Play(true);
		}
	}
}
