using UnityEngine;

/// <summary>
/// Effects over the whole reels: each is a child named after its effect type.
/// </summary>
public class ReelFX : MonoBehaviour
{
	public class ReelFXTypeSparklingReelBorder
	{
	}

	public void Play<T>()
	{
		SetEffect(typeof(T).Name, true);
	}

	public void Stop<T>()
	{
		SetEffect(typeof(T).Name, false);
	}

	private void SetEffect(string effect, bool playing)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i).name == effect)
			{
				NGUITools.SetActive(transform.GetChild(i).gameObject, playing);
			}
		}
	}
}
