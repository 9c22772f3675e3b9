using UnityEngine;

/// <summary>
/// Five Star's "choose a bonus" window, shown after its free spins.
/// </summary>
public class ChooseABonus : MonoBehaviour
{
}
