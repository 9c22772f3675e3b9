using UnityEngine;

public class DarkenReelsOnActivate : MonoBehaviour
{
	public bool unDarkenOnDeactivate = true;
	
	/// <summary>
	/// Darkens the reels while this object is active, and undarkens them on disable when
	/// unDarkenOnDeactivate is set.
	/// </summary>
	void OnEnable ()
	{
		MonoSingleton<WinBoxes>.Instance.DarkenReels();
	}
	
	void OnDisable ()
	{
		if (unDarkenOnDeactivate)
		{
			MonoSingleton<WinBoxes>.Instance.Undarken();
		}
	}
}
