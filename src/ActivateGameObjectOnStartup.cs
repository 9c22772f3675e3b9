using UnityEngine;

public class ActivateGameObjectOnStartup : MonoBehaviour {
	
	public GameObject[] activateGameObject;
	
	// Use this for initialization
	void Start () {
		foreach(GameObject obj in activateGameObject)
			{
				NGUITools.SetActive(obj, true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
