/*
 * Instantiates the StoreRoot prefab synchronously in Awake as a child of this self-generating
 * singleton, and keeps both across scene loads.
 */
using UnityEngine;

public class StoreRootOnDemand : MonoSingletonSelfGenerating<StoreRootOnDemand>
{
	void Awake ()
	{
		DontDestroyOnLoad(gameObject);
		Object obj = Resources.Load("prefabs/StoreRoot");
		GameObject go = Instantiate(obj) as GameObject;
		go.name = "Store (instanced)";
		go.transform.parent = transform;
		DontDestroyOnLoad(go);
	}	
}
