using UnityEngine;

/// <summary>
/// The Birthday Party choice window.
/// </summary>
public class BirthdayPartyChoiceSelection : MonoBehaviour
{
	public void Show()
	{
		NGUITools.SetActive(gameObject, true);
	}
}
