using UnityEngine;

/// <summary>
/// The high-roller mode, in which bets have no limit.
/// </summary>
public class HighRollerManager : MonoBehaviour
{
	public static bool isEnabled;
}
