/*
 * Shows the bonus wheel's spin count and countdown, and opens the wheel window when clicked. When
 * enabled, it registers click handlers and a "BonusWheelUpdateUI" listener on the manager, then
 * polls the timer once per second after a short random delay. The first poll also reads the spin
 * count, in case no update event has arrived yet. The plus button sets openStoreFirst before
 * queuing the window.
 */
using UnityEngine;

public class BonusWheelButton : MonoBehaviour
{

#region Public Fields

	public UILabel countLabel;
	public UILabel timerLabel;
	public GameObject button;
	public GameObject plusButton;

#endregion


#region Private Fields

	bool isRegistered;
	/// <summary>
	/// Set after the first SlowUpdate has pulled the spin count.
	/// </summary>
	bool firstUpdate;

#endregion


#region Unity Functions

	//--------------------------------
	void OnEnable()
	{
		Register();
		InvokeRepeating("SlowUpdate", Random.Range(.05f, .3f), 1);
	}

	//--------------------------------
	void OnDisable()
	{
		// Nothing is unregistered when no manager is found, because removing the listener needs
		// the manager's GameObject.
		if (BonusWheelManager.Instance == null) return;
		UnRegister();
		CancelInvoke("SlowUpdate");
	}
#endregion


#region Methods

	//--------------------------------
	private void SlowUpdate()
	{
		if (timerLabel == null)
		{
			return;
		}
		SetTimerLabel(BonusWheelManager.Instance.TimerMessage);
		if (!firstUpdate)
		{
			firstUpdate = true;
			UpdateNumberOfSpins(null);
		}
	}

	//--------------------------------
	public void SetTimerLabel(string message)
	{
		timerLabel.text = message;
	}

	//--------------------------------
	void Register()
	{
		// Guards against adding the handlers twice on repeated enables.
		if (isRegistered) return;
		isRegistered = true;

		UIEventListener.Get(button).onClick += ButtonClicked;
		UIEventListener.Get(plusButton).onClick += PlusButtonClicked;

		EventExtension.AddEventListener(this.gameObject, "BonusWheelUpdateUI", BonusWheelManager.Instance.gameObject, UpdateNumberOfSpins);
	}

	//--------------------------------
	void UnRegister()
	{
		isRegistered = false;

        UIEventListener.Get(button).onClick -= ButtonClicked;
        UIEventListener.Get(plusButton).onClick -= PlusButtonClicked;

        EventExtension.RemoveEventListener(this.gameObject, "BonusWheelUpdateUI", BonusWheelManager.Instance.gameObject, UpdateNumberOfSpins);
	}

	//--------------------------------
	void UpdateNumberOfSpins(Com.EpixCode.Util.Events.IEventObject ieObject)
	{
		// The event object is ignored; SlowUpdate passes null.
		UpdateSpinCountLabel(BonusWheelManager.Instance.NumberOfSpins);
	}

	//--------------------------------
	void UpdateSpinCountLabel(int count)
	{
		countLabel.text = count.ToString();
	}

	//--------------------------------
	void ButtonClicked(GameObject sender)
	{
		BonusWheelManager.Instance.QueShowWindow();
	}

	//-----------------------------------
	void PlusButtonClicked(GameObject sender)
	{
		BonusWheelManager.Instance.openStoreFirst = true;
		BonusWheelManager.Instance.QueShowWindow();
	}
#endregion
}
