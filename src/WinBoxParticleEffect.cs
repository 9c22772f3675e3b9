using UnityEngine;

/// <summary>
/// A very key effects to the win-box animations, this is a simple particle effect that fades in and out.
/// </summary>
public class WinBoxParticleEffect : MonoBehaviour 
{
	/// Use the current showing winning line color 
	[Tooltip("Use the current showing winning line color")]
	public bool useColor = false;
	
	/// Need to capture these as we need to change the colors of the particles
	ParticleSystem[] particleSystems;
	
	/// This is a reference to the 'OnDisableResetTweens' component
	OnDisableResetTweens resetTweens;

	/// Allows for a win box animation
	[SerializeField] private Animation animationToPlay;

	/// Updates the color of the animation to match winning line color
	Color color = Color.white;
	
	/// <summary>
	/// Initialize references
	/// </summary>
	public void Awake()
	{
		resetTweens = GetComponent<OnDisableResetTweens>();
		particleSystems = transform.GetComponentsInChildren<ParticleSystem>();
		NotificationCenter.DefaultCenter.AddObserver(this, "OnWinningLineColorChange");
	}

	public void OnWinningLineColorChange(Notification notification)
	{
		// Colour is compared first so tweens reset only when the flashing line changes colour.
		if (color != MonoSingleton<LinesManager>.Instance.GetLineColor(MonoSingleton<LinesManager>.Instance.GetCurrentFlashingLine()))
		{
			color = MonoSingleton<LinesManager>.Instance.GetLineColor(MonoSingleton<LinesManager>.Instance.GetCurrentFlashingLine());
			
			if (resetTweens)
			{
				resetTweens.ResetAndPlay();
			}
		}
		
		if (animationToPlay)
		{
			animationToPlay.Play();
		}
		
		// Particles are cleared and replayed so already-emitted particles don't keep the old
		// colour.
		if (useColor && particleSystems.Length > 0)
		{
			for (int i = 0; i < particleSystems.Length; i++)
			{
				particleSystems[i].Clear();
				particleSystems[i].startColor = color;
				particleSystems[i].Play();
			}
		}
	}
}
