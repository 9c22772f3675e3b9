using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The six big-win milestones of one machine; two items of the same machine are equal.
/// </summary>
public class BigWinCollectionDataItem
{
	public string prettyName;
	public string machineName;
	public List<decimal> levelThresholds;

	public BigWinCollectionDataItem(string prettyName, string machineName, List<object> values)
	{
		this.prettyName = prettyName;
		this.machineName = machineName;
		levelThresholds = values.ConvertAll(value => Convert.ToDecimal(value, CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// From what Encode gave.
	/// </summary>
	public BigWinCollectionDataItem(string prettyName, string machineName, string encoded)
	{
		this.prettyName = prettyName;
		this.machineName = machineName;
		levelThresholds = new List<string>(encoded.Split(',')).ConvertAll(value => decimal.Parse(value, CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// The thresholds joined by commas.
	/// </summary>
	public string Encode()
	{
		return string.Join(",", levelThresholds.ConvertAll(value => value.ToString(CultureInfo.InvariantCulture)));
	}

	public override bool Equals(object other)
	{
		BigWinCollectionDataItem item = other as BigWinCollectionDataItem;
		return item != null && item.machineName == machineName;
	}

	public override int GetHashCode()
	{
		return machineName == null ? 0 : machineName.GetHashCode();
	}
}
