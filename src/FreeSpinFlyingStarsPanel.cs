using UnityEngine;

/// <summary>
/// The panel the flying stars of the free spins fly in, through its midpoint.
/// </summary>
public class FreeSpinFlyingStarsPanel : MonoBehaviour
{
	public GameObject flyingStarMidPoint;
}
