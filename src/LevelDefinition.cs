using UnityEngine;

/// <summary>
/// One level (machine): its names, machine type, unlock level and sounds. LevelManager takes the
/// active ones among its children.
/// </summary>
public class LevelDefinition : MonoBehaviour
{
	public string levelName;
	public string displayName;
	public SlotMachine.MachineType machineType;
	public int unlockLevel = 1;
	public SoundSet soundSet;
}
