using UnityEngine;

/// <summary>
/// The free-spins start window: "you earned N bonus spins"; its start button starts them
/// (FreeSpinUI.OnStartFreeSpinPressed).
/// </summary>
public class FreeSpinStartBar : MonoBehaviour
{
	public UILabel spinsStartLabel;
	public UITweener closeTween;

	/// <summary>
	/// Plays the window out, then switches it off.
	/// </summary>
	public void CloseAnimation()
	{
		if (closeTween == null)
		{
			Close();
			return;
		}
		closeTween.Play(false);
		Invoke("Close", closeTween.duration + closeTween.delay);
	}

	private void Close()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
