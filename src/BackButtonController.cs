using UnityEngine;

/// <summary>
/// The device's back button handler; start-up makes the scene's one when there is none.
/// </summary>
public class BackButtonController : MonoBehaviour
{
}
