/*
 * Hides its own GameObject whenever enabled unless the current machine type is listed; the list
 * defaults to ReelsOne alone.
 */
using System.Collections.Generic;
using UnityEngine;

public class FreeSpinUIElement : MonoBehaviour
{
	[Header("Show this element if machine type(s):")]
	public List<SlotMachine.MachineType> machineType = new List<SlotMachine.MachineType> { SlotMachine.MachineType.ReelsOne };

	public void OnEnable()
	{
		if (!machineType.Contains(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type))
		{
			NGUITools.SetActiveSelf(gameObject, false);
		}
	}
}
