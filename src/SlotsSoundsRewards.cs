using System;
using UnityEngine;

/// <summary>
/// The reward sounds.
/// </summary>
[Serializable]
public class SlotsSoundsRewards
{
	public AudioClip getStar;
	public AudioClip freeSpinsStartSound;
}
