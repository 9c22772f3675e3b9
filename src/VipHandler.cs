using System;

/// <summary>
/// The VIP bonus: a share of extra credits that grows with what the player has spent.
/// </summary>
public class VipHandler
{
	private static VipHandler instance;
	private static readonly decimal[] spentFrom = { 200, 50, 10 };
	private static readonly decimal[] bonusShare = { 0.2m, 0.1m, 0.05m };

	public static VipHandler Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new VipHandler();
			}
			return instance;
		}
	}

	/// <summary>
	/// The extra credits for an amount; roundUp rounds a part credit up, else it is dropped.
	/// </summary>
	public decimal GetAdditionalAmountByAmount(decimal amount, bool roundUp)
	{
		for (int i = 0; i < spentFrom.Length; i++)
		{
			if (App.Player.TotalPurchase >= spentFrom[i])
			{
				decimal extra = amount * bonusShare[i];
				return roundUp ? Math.Ceiling(extra) : Math.Floor(extra);
			}
		}
		return 0;
	}
}
