using UnityEngine;

/// <summary>
/// The sounds of the slots by group, and a player that logs what it plays on which channel.
/// </summary>
public class SlotsSounds : MonoSingleton<SlotsSounds>
{
	public SlotsSoundsWins wins = new SlotsSoundsWins();
	public SlotsSoundsRewards rewards = new SlotsSoundsRewards();
	public SlotsSoundsReels reels = new SlotsSoundsReels();

	public void PlaySound(AudioClip clip, string channel, bool loop = false)
	{
		if (clip == null)
		{
			return;
		}
		SoundManager.PlaySFX(clip, loop);
		Debug.Log("Sound: " + clip.name + " on " + channel);
	}
}
