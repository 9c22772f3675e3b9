/*
 * Starts and stops the light animations: idle and spin requests both go through ChangeState, which
 * records the state, sets playing and starts every light, while ForceStopAllAnimations clears
 * playing and stops every light.
 */
using UnityEngine;

/// <summary>
/// The cabinet lights of the multiplier wheel: idle, spinning or off.
/// </summary>
public class LightEffects : BaseLightEffects
{
	public STATE state = STATE.IDLE;
	public bool playing;
	public Animation[] lights = new Animation[0];

	public override void PlayIdleAnimations()
	{
		ChangeState(STATE.IDLE);
	}

	public override void PlaySpinAnimation()
	{
		ChangeState(STATE.ACTION);
	}

	public override void ForceStopAllAnimations()
	{
		playing = false;
		foreach (Animation light in lights)
		{
			light.Stop();
		}
	}

	/// <summary>
	/// Every light plays the same animation whatever the state, so the state is only recorded.
	/// </summary>
	public override void ChangeState(STATE state = STATE.IDLE)
	{
		this.state = state;
		playing = true;
		foreach (Animation light in lights)
		{
			light.Play();
		}
	}
}
