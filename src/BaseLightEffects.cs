/*
 * Base class for light effects: every animation and state hook is virtual and does nothing unless
 * a subclass overrides it.
 */
using UnityEngine;

public class BaseLightEffects : MonoBehaviour {

	public enum STATE{
		IDLE,
		ACTION,
		REWARD,
	};

	public virtual void PlayIdleAnimations()
	{

	}

	public virtual void PlaySpinAnimation()
	{
	
	}

	public virtual void ForceStopAllAnimations()
	{

	}

	public virtual void ChangeState(STATE state = STATE.IDLE)
	{
	
	}

	public virtual void Idle1()
	{
	
	}

}
