using System;
using UnityEngine;

/// <summary>
/// The win sounds.
/// </summary>
[Serializable]
public class SlotsSoundsWins
{
	public AudioClip collectWinSound;
}
