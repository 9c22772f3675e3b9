using System;
using System.Collections.Generic;

/// <summary>
/// The economy's tables: bet levels, level-up bonuses and the two wheels.
/// </summary>
public static class Economy
{
	private static readonly decimal[] fixedBets = { 1, 2, 5, 10, 25, 50, 100 };
	// Shares of the player's balance offered as bets above the fixed ones.
	private static readonly decimal[] percentageBets = { 0.05m, 0.1m };
	private static readonly List<decimal> bets = new List<decimal>(fixedBets);

	public static readonly decimal levelCreditBonus = 1000;
	public static readonly decimal levelCoinBonus = 10;
	public static readonly decimal levelKeyBonus = 1;
	public static readonly decimal rubyPerSymbol = 5;

	public static List<decimal> multiplierWheel = new List<decimal>();
	public static int multiplierWheelResultIndex;
	public static List<decimal> bonusWheel = new List<decimal>();

	/// <summary>
	/// The fixed bets, then each share of the balance, rounded down to tens, that is above them.
	/// </summary>
	public static void recalcPercentageBets()
	{
		bets.Clear();
		bets.AddRange(fixedBets);
		foreach (decimal share in percentageBets)
		{
			decimal bet = Math.Floor(App.Player.credits * share / 10) * 10;
			if (bet > bets[bets.Count - 1])
			{
				bets.Add(bet);
			}
		}
	}

	public static int getBetCount()
	{
		return bets.Count;
	}

	public static decimal getBet(int index)
	{
		return bets[index];
	}

	public static void constructMultiplierWheel()
	{
		multiplierWheel = new List<decimal> { 1.5m, 2m, 1.5m, 3m, 1.5m, 2m, 5m, 2m, 1.5m, 10m };
	}

	/// <summary>
	/// Picks a wedge of the multiplier wheel, each as likely as the others.
	/// </summary>
	public static void spinMultiplierWheel()
	{
		multiplierWheelResultIndex = UnityEngine.Random.Range(0, multiplierWheel.Count);
	}

	/// <summary>
	/// Seconds between two free spins of the bonus wheel.
	/// </summary>
	public static int getPeriodicIntervalSeconds()
	{
		return 3 * 60 * 60;
	}

	/// <summary>
	/// A bought jackpot wedge takes the place of the 1000 wedge opposite the jackpot.
	/// </summary>
	public static void constructBonusWheel()
	{
		bonusWheel = new List<decimal> { 500, 1000, 2500, 1000, 5000, 500, 1000, 25000 };
		if (BonusWheelManager.Instance.HasPurchasedJackpotWedge)
		{
			bonusWheel[3] = 25000;
		}
	}
}
