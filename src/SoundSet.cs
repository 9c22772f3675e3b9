using System;
using UnityEngine;

/// <summary>
/// A level's sounds.
/// </summary>
[Serializable]
public class SoundSet
{
	public AudioClip freeSpinsMusic;
}
