using System;
using UnityEngine;

/// <summary>
/// The reel sounds, with the "spin longer" loop that plays while a spin waits for a feature.
/// </summary>
[Serializable]
public class SlotsSoundsReels
{
	public AudioClip spinLongerLoop;
	private AudioSource spinLongerSource;

	public void PlaySpinLongerLoop()
	{
		StopSpinLongerLoop();
		spinLongerSource = SoundManager.PlaySFX(spinLongerLoop, true);
	}

	public void StopSpinLongerLoop()
	{
		if (spinLongerSource != null)
		{
			SoundManager.StopSFXObject(spinLongerSource);
			spinLongerSource = null;
		}
	}
}
