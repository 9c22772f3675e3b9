using System;
using System.Collections;
using System.Globalization;

/// <summary>
/// Typed reads of a dictionary from JSON.
/// </summary>
public class JsonDictionary
{
	private readonly IDictionary data;

	public JsonDictionary(IDictionary data)
	{
		this.data = data;
	}

	/// <summary>
	/// The value as text (numbers in the invariant culture), or defaultValue when it is missing.
	/// </summary>
	public string getString(string key, string defaultValue)
	{
		object value = data.Contains(key) ? data[key] : null;
		if (value == null)
		{
			return defaultValue;
		}
		IConvertible convertible = value as IConvertible;
		return convertible != null ? convertible.ToString(CultureInfo.InvariantCulture) : value.ToString();
	}

	public int getInt(string key, int defaultValue)
	{
		object value = data.Contains(key) ? data[key] : null;
		return value == null ? defaultValue : Convert.ToInt32(value, CultureInfo.InvariantCulture);
	}

	public IDictionary getData()
	{
		return data;
	}
}
