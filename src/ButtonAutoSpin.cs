using UnityEngine;

/// <summary>
/// The auto-spin button: a click switches auto-spin on or off; while it is on, the engine spins
/// again whenever it can.
/// </summary>
public class ButtonAutoSpin : MonoSingletonSelfGenerating<ButtonAutoSpin>
{
	public bool autoSpinActive;

	void OnClick()
	{
		autoSpinActive = !autoSpinActive;
	}

	public void CancelAutoSpin()
	{
		autoSpinActive = false;
	}

	void Update()
	{
		SlotsEngine engine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
		if (autoSpinActive && !engine.spinning && engine.machine.NextToken() == SlotMachine.SpinType.NORMAL)
		{
			engine.PlayerPressSpinButton();
		}
	}
}
