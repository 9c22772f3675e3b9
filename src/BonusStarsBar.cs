using UnityEngine;

/// <summary>
/// The bar of bonus stars collected in the free spins.
/// </summary>
public class BonusStarsBar : MonoBehaviour
{
	public GameObject[] stars = new GameObject[0];

	public void ResetVisibleStars()
	{
		foreach (GameObject star in stars)
		{
			NGUITools.SetActive(star, false);
		}
	}
}
