using UnityEngine;

/// <summary>
/// The free-spins results window: "you won X credits"; continue closes it.
/// </summary>
public class FreeSpinResults : MonoBehaviour
{
	public UILabel spinsResultsLabel;
	public UIButton continueButton;

	void Awake()
	{
		UIEventListener.Get(continueButton.gameObject).onClick += Continue;
	}

	private void Continue(GameObject sender)
	{
		NGUITools.SetActive(gameObject, false);
	}
}
