using UnityEngine;

public class DarkenReelsOnActivate : MonoBehaviour
{
	public bool unDarkenOnDeactivate = true;
	
	/// <summary>
	/// Darkens the reels while this object is active. Undarken always runs on disable, whatever
	/// unDarkenOnDeactivate says.
	/// </summary>
	void OnEnable ()
	{
		MonoSingleton<WinBoxes>.Instance.DarkenReels();
	}
	
	void OnDisable ()
	{
		MonoSingleton<WinBoxes>.Instance.Undarken();
	}
}
