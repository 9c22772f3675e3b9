using UnityEngine;

/// <summary>
/// Spins a symbol round (the Fortunate Wheel minigame symbol).
/// </summary>
public class AnimatedSpinReelSymbol : MonoBehaviour
{
	public Animation spinAnimation;
	public int reel;
	public int row;
	public bool active;
	public bool isSpinning;

	public void Play()
	{
		if (!active)
		{
			return;
		}
		isSpinning = true;
		if (spinAnimation != null)
		{
			spinAnimation.Play();
		}
	}

	/// <summary>
	/// Stops a spin that was left running.
	/// </summary>
	public void ClearAnimation()
	{
		isSpinning = false;
		if (spinAnimation != null)
		{
			spinAnimation.Stop();
		}
	}

	/// <summary>
	/// Binds it to a cell; only an active one spins.
	/// </summary>
	public void SetupReelPos(int reel, int row, bool active)
	{
		this.reel = reel;
		this.row = row;
		this.active = active;
	}
}
