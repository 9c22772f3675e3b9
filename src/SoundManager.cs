using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sound effects and music on audio sources of its own object. soundConnections are levels
/// whose music goes on from another scene.
/// </summary>
public static class SoundManager
{
	public static readonly List<KeyValuePair<string, AudioClip>> soundConnections = new List<KeyValuePair<string, AudioClip>>();

	private static GameObject speaker;
	private static AudioSource music;

	private static AudioSource NewSource()
	{
		if (speaker == null)
		{
			speaker = new GameObject("SoundManager");
			music = null;
		}
		return speaker.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Plays a sound effect; the source is returned, so that a looping one can be stopped.
	/// </summary>
	public static AudioSource PlaySFX(AudioClip clip, bool loop = false, float volume = 1)
	{
		AudioSource source = NewSource();
		source.clip = clip;
		source.loop = loop;
		source.volume = volume;
		source.Play();
		return source;
	}

	public static void StopSFXObject(AudioSource source)
	{
		source.Stop();
		Object.Destroy(source);
	}

	public static void Play(AudioClip clip, bool loop)
	{
		if (music == null)
		{
			music = NewSource();
		}
		music.clip = clip;
		music.loop = loop;
		music.Play();
	}

	public static void StopMusic()
	{
		if (music != null)
		{
			music.Stop();
		}
	}

	/// <summary>
	/// The index of the level's music connection, -1 when it has none.
	/// </summary>
	public static int SoundConnectionsContainsThisLevel(string levelName)
	{
		return soundConnections.FindIndex(connection => connection.Key == levelName);
	}

	public static void PlayConnection(string levelName)
	{
		Play(soundConnections[SoundConnectionsContainsThisLevel(levelName)].Value, true);
	}
}
