using System;
using System.Globalization;

/// <summary>
/// Amounts in metric form: 1,500,000 is "1.5M".
/// </summary>
public static class MetricSystem
{
	private static readonly string[] suffixes = { "", "K", "M", "B", "T" };

	/// <summary>
	/// Divides by thousands from minTier up until at most maxWholeDigits digits stand before the
	/// point, and shows from minDecimals up to maxDecimals decimals: (1500000, 2, 0, 1, 3) gives "1.5M".
	/// </summary>
	public static string ConvertCurrencyToMetric(decimal value, int maxDecimals, int minDecimals, int minTier, int maxWholeDigits)
	{
		int tier = minTier;
		decimal limit = (decimal)Math.Pow(10, maxWholeDigits);
		while (tier < suffixes.Length - 1 && Math.Abs(value) / (decimal)Math.Pow(1000, tier) >= limit)
		{
			tier++;
		}
		decimal shown = Math.Round(value / (decimal)Math.Pow(1000, tier), maxDecimals, MidpointRounding.AwayFromZero);
		string format = "0." + new string('0', minDecimals) + new string('#', maxDecimals - minDecimals);
		return shown.ToString(format, CultureInfo.InvariantCulture) + suffixes[tier];
	}
}
