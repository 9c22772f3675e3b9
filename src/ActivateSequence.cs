/*
 * Each time this object is enabled, reveals a list of objects one at a time. After the last one
 * appears, it can optionally switch itself off.
 */
using UnityEngine;
using System.Collections;

public class ActivateSequence : MonoBehaviour 
{
	public GameObject[] gameObjects;
	public float delay;
	public float interval = 0.3f;
	
	public bool deactivateSelfWhenFinished;
	
	void OnEnable()
	{
		foreach(GameObject obj in gameObjects)
		{
			NGUITools.SetActive(obj, false);
		}
		
		// Stopping by name first keeps a re-enable from running two overlapping sequences.
		StopCoroutine("PlaySequence");
		StartCoroutine("PlaySequence");
	}
	
	void OnDisable()
	{
		foreach(GameObject obj in gameObjects)
		{
			NGUITools.SetActive(obj, false);
		}
	}
	
	IEnumerator PlaySequence()
	{	
		if(delay > 0)
		{
			yield return new WaitForSeconds(delay);
		}
		
		foreach(GameObject obj in gameObjects)
		{
			// The wait comes before each object. With delay 1 and interval 0.3, three objects
			// appear at 1.3, 1.6 and 1.9 seconds.
			yield return new WaitForSeconds(interval);
			NGUITools.SetActive(obj, true);
		}
		
		if(deactivateSelfWhenFinished)
		{
			NGUITools.SetActive(gameObject, false);
		}
		
	}
}
