using UnityEngine;

/// <summary>
/// The popup about one machine's big-win collection (BigWinCollectionsManager.lastMachineName).
/// </summary>
public class BigWinCollectionInfoWindow : MonoBehaviour
{
	public BigWinCollectionDisplay display;

	void OnEnable()
	{
		display.setupUI();
	}
}
