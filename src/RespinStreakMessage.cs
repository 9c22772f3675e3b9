using UnityEngine;

/// <summary>
/// The message over a run of respins (Casino's winning streak, Pits' respins).
/// </summary>
public class RespinStreakMessage : MonoBehaviour
{
	public UILabel messageLabel;
	public ParticleSystem lockedParticle;

	public void SetCasinoMessage()
	{
		messageLabel.text = Localization.Localize("respin_streak_casino", "WINNING STREAK! RESPIN!");
	}

	public void SetPitsMessage()
	{
		messageLabel.text = Localization.Localize("respin_pits", "RESPIN WITH THE WILDS LOCKED!");
	}

	public void Show()
	{
		NGUITools.SetActive(gameObject, true);
	}

	public void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}

	/// <summary>
	/// The burst over the symbols that were locked first.
	/// </summary>
	public void PlayIntialLockedParticle()
	{
		lockedParticle.Play();
	}
}
