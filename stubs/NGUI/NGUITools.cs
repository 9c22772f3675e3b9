// Replacement for the NGUI UI library's NGUITools, written from its callers.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Activates the object and, when none of its children is active, its children the
	/// same way; deactivates the object alone.</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null)
		{
			return;
		}
		go.SetActive(state);
		if (!state)
		{
			return;
		}
		for (int i = 0; i < go.transform.childCount; i++)
		{
			if (go.transform.GetChild(i).gameObject.activeSelf)
			{
				return;
			}
		}
		for (int i = 0; i < go.transform.childCount; i++)
		{
			SetActive(go.transform.GetChild(i).gameObject, true);
		}
	}

	public static void SetActiveSelf(GameObject go, bool state)
	{
		go.SetActive(state);
	}

	/// <summary>A copy of the prefab under parent, with its local position, rotation and scale
	/// reset.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		return AddChild(parent, prefab, false);
	}

	/// <summary>As AddChild; keepScale keeps the prefab's own scale.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab, bool keepScale)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.name = prefab.name;
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		if (!keepScale)
		{
			go.transform.localScale = Vector3.one;
		}
		go.layer = parent.layer;
		return go;
	}
}
