/// <summary>
/// Prices of the timed sales.
/// </summary>
public static class SalesHandler
{
	/// <summary>
	/// The cheapest credit price point above the player's last purchase, else the dearest one.
	/// </summary>
	public static float ChoosePriceForTimedSale()
	{
		System.Collections.Generic.List<float> prices = StoreController.GetAvailablePricePoints(Consumable.credits);
		foreach (float price in prices)
		{
			if (price > App.Player.LastPurchasePrice)
			{
				return price;
			}
		}
		return prices[prices.Count - 1];
	}
}
