using UnityEngine;

/// <summary>
/// A button that opens the store screen.
/// </summary>
public class ButtonOpenStore : MonoBehaviour
{
	void OnClick()
	{
		StoreViewUI store = StoreViewUI.GetInstance();
		if (store != null)
		{
			NGUITools.SetActive(store.gameObject, true);
		}
	}
}
