using UnityEngine;

/// <summary>
/// The auto-spin button: a click switches auto-spin on or off; while it is on, the engine spins
/// again whenever it can.
/// </summary>
public class ButtonAutoSpin : MonoBehaviour
{
	private static ButtonAutoSpin instance;

	public bool autoSpinActive;

	public static ButtonAutoSpin Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (ButtonAutoSpin)FindObjectOfType(typeof(ButtonAutoSpin));
			}
			if (instance == null)
			{
				instance = new GameObject("ButtonAutoSpin").AddComponent<ButtonAutoSpin>();
			}
			return instance;
		}
	}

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
