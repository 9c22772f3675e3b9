using UnityEngine;

/// <summary>
/// Animates a symbol into another one (on Five Star the free-spin symbol becomes a wild).
/// </summary>
public class AnimatedSwapReelSymbol : MonoBehaviour
{
	public Animation swapAnimation;
	public int reel;
	public int row;
	public bool active;

	public void Play(string symbol)
	{
		if (!active)
		{
			return;
		}
		GetComponent<ReelSymbol>().SetSprite(symbol);
		if (swapAnimation != null)
		{
			swapAnimation.Play();
		}
	}

	/// <summary>
	/// Binds it to a cell; only an active one swaps.
	/// </summary>
	public void SetupReelPos(int reel, int row, bool active)
	{
		this.reel = reel;
		this.row = row;
		this.active = active;
	}
}
