using UnityEngine;

/// <summary>
/// Marks the object that darkens the reels in place of the one tagged "ReelDarkener".
/// </summary>
public class ReelDarkenerOverride : MonoBehaviour
{
}
