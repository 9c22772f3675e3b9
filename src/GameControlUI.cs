using UnityEngine;

/// <summary>
/// The spin HUD: the spin controls, the top bar, the reel frames and the coin stacks.
/// </summary>
public class GameControlUI : MonoSingleton<GameControlUI>
{
	public enum ShowCoinStacks
	{
		NONE
	}

	public ShowCoinStacks showCoinStacks = ShowCoinStacks.NONE;
	public CoinStacks coinStacks = new CoinStacks();
	public GameObject spinControls;
	public GameObject topBar;
	public UITweener reelFramesTween;

	public void HideSpinControls()
	{
		NGUITools.SetActive(spinControls, false);
	}

	public void ShowSpinControls()
	{
		NGUITools.SetActive(spinControls, true);
	}

	/// <summary>
	/// Plays the reel frames in (show) or out.
	/// </summary>
	public void TweenReelFrames(bool show)
	{
		if (reelFramesTween != null)
		{
			reelFramesTween.Play(show);
		}
	}

	/// <summary>
	/// After the free-spin results: the spin controls and the reel frames come back.
	/// </summary>
	public void FinishSpinResults()
	{
		ShowSpinControls();
		TweenReelFrames(true);
	}

	public void HideTopBar()
	{
		NGUITools.SetActive(topBar, false);
	}

	public void ShowTopBar()
	{
		NGUITools.SetActive(topBar, true);
	}
}
