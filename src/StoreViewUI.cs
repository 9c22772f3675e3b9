using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The store screen: when it opens, each StoreItemButton under it is set up with a package of the
/// catalogue, in order.
/// </summary>
public class StoreViewUI : MonoBehaviour
{
	public GameObject chainBonusWindow;

	/// <summary>
	/// The scene's store screen, loading the store when there is none yet.
	/// </summary>
	public static StoreViewUI GetInstance()
	{
		Object[] views = Resources.FindObjectsOfTypeAll(typeof(StoreViewUI));
		if (views.Length == 0 && StoreRootOnDemand.Instance != null)
		{
			views = Resources.FindObjectsOfTypeAll(typeof(StoreViewUI));
		}
		return views.Length > 0 ? (StoreViewUI)views[0] : null;
	}

	void OnEnable()
	{
		// A frame later, so that grids which fill themselves in Start have their buttons.
		StartCoroutine(SetUpButtons());
	}

	IEnumerator SetUpButtons()
	{
		yield return null;
		StoreItemButton[] buttons = GetComponentsInChildren<StoreItemButton>(true);
		List<StoreContent.StoreItem> packages = StoreContent.Items;
		for (int i = 0; i < buttons.Length && i < packages.Count; i++)
		{
			buttons[i].Setup(packages[i]);
		}
	}

	public void ShowChainBonusWindow()
	{
		NGUITools.SetActive(chainBonusWindow, true);
	}
}
