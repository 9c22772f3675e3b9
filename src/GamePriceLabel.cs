/*
 * Each time the object is enabled, fills the attached UILabel with the play price of the highest
 * bet level, taken from the SlotsEngine singleton's machine. priceToDisplay picks between that
 * price and the price divided by 100, and the price is shown as integer-formatted text or as
 * metric currency. When HighRollerManager.isEnabled is set, the label reads "NO LIMIT" instead.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class GamePriceLabel : MonoBehaviour
{
	public UILabel priceLabel;
	private UILabel label;
	private HighRollerManager manager;
	[PopupAttribute(new object[]
	{
		"Current Max Bet (Default)",
		"Current Max Bet (Pre-HighRoller)"
	})]
	public string priceToDisplay;
	
	public GamePriceLabel()
	{
		this.priceToDisplay = "Current Max Bet (Default)";
	}
	
	private void Awake()
	{
		this.label = gameObject.GetComponent<UILabel>();
	}
	
	private void OnEnable()
	{
		Economy.recalcPercentageBets();
		// With no bet levels the method returns early and leaves the label's existing text in
		// place.
		if (Economy.getBetCount() < 1)
		{
			return;
		}
		decimal value = 0m;
		switch (this.priceToDisplay)
		{
			case "Current Max Bet (Default)":
				// The last index is the highest bet level; with 5 levels this reads getBet(4).
				value = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.PlayPriceForBetLevel(Economy.getBet(Economy.getBetCount() - 1));
				break;
			case "Current Max Bet (Pre-HighRoller)":
				value = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.PlayPriceForBetLevel(Economy.getBet(Economy.getBetCount() - 1)) / 100m;
				break;
			default:
				// An unrecognised option leaves value at 0, and that 0 is still written to the
				// label below.
				Debug.LogError("'" + this.priceToDisplay + "' not implemented in GamePriceLabel", gameObject);
				break;
		}
		if (!Game.useMetricDisplay)
		{
			this.label.text = value.ToString(Game.numberFormatInt);
		}
		else
		{
			this.label.text = MetricSystem.ConvertCurrencyToMetric(value, 2, 0, 1, 3);
		}
		// Replaces whichever price text was set above.
		if (HighRollerManager.isEnabled)
		{
			this.label.text = "NO LIMIT";
		}
	}
}
