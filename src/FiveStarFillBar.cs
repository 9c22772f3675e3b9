using UnityEngine;

/// <summary>
/// Five Star's fill bar, shown only on Five Star machines.
/// </summary>
public class FiveStarFillBar : MonoBehaviour
{
}
