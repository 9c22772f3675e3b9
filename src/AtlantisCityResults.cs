using UnityEngine;

/// <summary>
/// Atlantis City's free-spins results: the bonus symbols collected and what they paid. The spins
/// wait while it is up; continue closes it.
/// </summary>
public class AtlantisCityResults : MonoBehaviour
{
	public UILabel atlantasTotalBonusCount;
	public UILabel atlantasTotalBonusValue;
	public GameObject continueButton;

	void Awake()
	{
		UIEventListener.Get(continueButton).onClick += Continue;
	}

	private void Continue(GameObject sender)
	{
		NGUITools.SetActive(gameObject, false);
	}

	void OnDisable()
	{
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.RemoveOverlay();
	}
}
