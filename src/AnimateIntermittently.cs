using UnityEngine;

public class AnimateIntermittently : MonoBehaviour {
	
	public float startDelay = 5.0f;
	public float intermittentTime = 5.0f;

	// Use this for initialization
	void Start () {
		// The first play comes after startDelay seconds, then again every intermittentTime
		// seconds.
		InvokeRepeating("playAnimation", startDelay, intermittentTime);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void playAnimation(){
		animation.Play();
	}
}
