using UnityEngine;

/// <summary>
/// The battle arena's prize choice (Knight, Pyramid, Atlantis City).
/// </summary>
public class UIBattleArena : MonoBehaviour
{
}
