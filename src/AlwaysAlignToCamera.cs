using UnityEngine;

public class AlwaysAlignToCamera : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void LateUpdate () {
		// Runs in LateUpdate so the world rotation is reset after animations and parents have
		// moved.
		transform.rotation = Quaternion.identity;
	}
}
