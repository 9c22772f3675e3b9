/*
 * Posts OnWinningLineColorChange from Start and on every later enable, skipping the first
 * OnEnable.
 */
using UnityEngine;

public class WinningLineColorChangeOnEnable : MonoBehaviour
{
	private bool firstEnable = true;
	
	void Start()
	{
		Post();
	}
	
	void OnEnable(){
		if(!firstEnable) {
			Post();
		}
		firstEnable = false;
	}
	
	void Post(){
		NotificationCenter.DefaultCenter.PostNotification(this, "OnWinningLineColorChange");
	}
}
