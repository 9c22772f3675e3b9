/*
 * Lazily creates a loader that survives scene loads, loads the StoreRoot prefab from Resources
 * asynchronously and instantiates it once the request is done, then disables itself. Instance
 * creates the loader object on first access.
 */
using UnityEngine;
using System;

public class StoreRoot : MonoBehaviour
{	
	ResourceRequest request;
	DateTime start_time;
	bool initialized = false;
	bool loaded = false;

	private static StoreRoot _instance = null;
	
	public static StoreRoot Instance
	{
		get
		{
			// create it if it doesnt exist
			if( _instance == null )
			{
				GameObject go = new GameObject("StoreInstancer (self-instantiated)");
				_instance = go.AddComponent<StoreRoot>();
			}
			return _instance;
		}
	}
	
	void Awake ()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		if (loaded)
			return;

		// In the editor with the StoreRoot scene itself loaded, the loader disables and destroys
		// itself and starts no request.
		if (Application.isEditor && Application.loadedLevelName == "StoreRoot")
		{
			enabled = false;
			Destroy(gameObject);
			return;
		}
	
		request = Resources.LoadAsync("prefabs/StoreRoot");
	}
	
	void Update()
	{
		// The initialized flag keeps the prefab from being instantiated more than once.
		if (request.isDone && initialized == false)
		{
			initialized = true;
			
			GameObject obj = Instantiate(request.asset) as GameObject;
			obj.name = "Store (instanced)";
			DontDestroyOnLoad(obj);
			
			enabled = false;
			loaded = true;
		}
	}
}
