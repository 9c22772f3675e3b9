using UnityEngine;

/// <summary>
/// The player's credits in the HUD, unless the shown value is held (during free spins, until
/// they end).
/// </summary>
public class CurrencyStatView : MonoBehaviour
{
	public UILabel valueLabel;
	private bool held;

	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnFreeSpinsEnd");
	}

	public void OnFreeSpinsEnd(Notification notification)
	{
		HoldDisplayValue(false);
	}

	public void HoldDisplayValue(bool hold)
	{
		held = hold;
	}

	void Update()
	{
		if (!held)
		{
			valueLabel.text = App.Player.credits.ToString(Game.numberFormatInt);
		}
	}
}
