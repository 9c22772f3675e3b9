using UnityEngine;

/// <summary>
/// The tournament lobby of the start scene.
/// </summary>
public class GlobalTournamentLobby : MonoBehaviour
{
}
