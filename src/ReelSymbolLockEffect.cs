using UnityEngine;

/// <summary>
/// The lock shown over a locked symbol.
/// </summary>
public class ReelSymbolLockEffect : MonoBehaviour
{
	public GameObject lockOverlay;
	public Animation lockAnimation;

	public void ShowLocked(bool locked)
	{
		NGUITools.SetActive(lockOverlay, locked);
	}

	/// <summary>
	/// Starts the lock's loop again, in step with the other locks.
	/// </summary>
	public void SynchronizeEffect()
	{
		if (lockAnimation != null)
		{
			lockAnimation.Stop();
			lockAnimation.Play();
		}
	}
}
