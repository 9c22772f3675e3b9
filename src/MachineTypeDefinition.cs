using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a machine type brings with it: the free-spin windows. Each is a prefab with this component
/// at Resources/prefabs/MachineTypeDefinitions/(machine type).
/// </summary>
public class MachineTypeDefinition : MonoBehaviour
{
	public List<GameObject> freeSpinUIPrefabs = new List<GameObject>();

	/// <summary>
	/// The definition of the current level's machine type, or null when it has none.
	/// </summary>
	public static MachineTypeDefinition Current
	{
		get
		{
			if (LevelManager.CurrentLevel == null)
			{
				return null;
			}
			GameObject prefab = Resources.Load("prefabs/MachineTypeDefinitions/" + LevelManager.CurrentLevel.machineType) as GameObject;
			return prefab != null ? prefab.GetComponent<MachineTypeDefinition>() : null;
		}
	}
}
