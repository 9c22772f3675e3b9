using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes a child from each prefab of a Resources folder, and keeps the children made from which
/// prefab.
/// </summary>
public class PrefabsFromFolder : MonoBehaviour
{
	public string folder = "prefabs/FreeSpinUI";
	public readonly Dictionary<GameObject, GameObject> loaded = new Dictionary<GameObject, GameObject>();

	public void Init()
	{
		foreach (Object asset in Resources.LoadAll(folder))
		{
			GameObject prefab = asset as GameObject;
			if (prefab != null)
			{
				OnLoadedAsset(NGUITools.AddChild(gameObject, prefab), prefab);
			}
		}
	}

	public void OnLoadedAsset(GameObject instance, GameObject prefab)
	{
		loaded[instance] = prefab;
	}
}
