using UnityEngine;

/// <summary>
/// Atlantis City's free-spins results: the bonus symbols collected and what they paid.
/// </summary>
public class AtlantisCityResults : MonoBehaviour
{
	public UILabel atlantasTotalBonusCount;
	public UILabel atlantasTotalBonusValue;
}
