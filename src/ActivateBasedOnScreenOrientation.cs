/*
 * Toggles two inspector-assigned groups of objects on orientation notifications, so that one group
 * is active and the other inactive. The group that turns on is landscape or portrait, matching the
 * notification.
 */
using UnityEngine;

public class ActivateBasedOnScreenOrientation : MonoBehaviour {
	
	public GameObject[] landscape;
	public GameObject[] portrait;
	
	// Use this for initialization
	public void Start () {
		// Each observer name matches one of the public handler methods below.
		NotificationCenter.DefaultCenter.AddObserver(this, "OnScreenOrientationLandscape");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnScreenOrientationPortrait");
	}
	
	// Update is called once per frame
	public void Update () {

	}

	public void OnScreenOrientationLandscape(Notification notification){
		print("oh landscape-o");
		setLandscape(true);
		setPortrait(false);
	}

	public void OnScreenOrientationPortrait(Notification notification){
		setLandscape(false);
		setPortrait(true);
	}
	
	/// <summary>
	/// An empty array leaves nothing to change. Each entry is switched through NGUITools.SetActive
	/// rather than set directly.
	/// </summary>
	public void setLandscape(bool state){
		
		for(int i = 0; i < landscape.Length; i++)
		{
			NGUITools.SetActive(landscape[i], state);
		}
	}
	
	public void setPortrait(bool state){
		for(int i = 0; i < portrait.Length; i++)
			{
			NGUITools.SetActive(portrait[i], state);
		}
	}
}
