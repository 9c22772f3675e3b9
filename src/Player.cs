/*
 * Stores the local player's progress as one JSON string under a single PlayerPrefs key. SaveState
 * flattens the player's fields and those of its PlayerProperties into a dictionary and serializes
 * it. Load reverses this: it starts from a default Player and overwrites each field from the saved
 * data. Both methods must use the same keys, so a field added to one must also be added to the
 * other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using MiniJSON;
using UnityEngine;

/// <summary>
/// The local player's state, kept as JSON in the PlayerPrefs; a new player starts at level 1 with
/// 5,000 credits.
/// </summary>
public class Player
{
	private const string PREFS_KEY = "player_state";

	public int level = 1;
	public decimal credits = 5000;
	public decimal experience;
	public float LastPurchasePrice;
	public decimal TotalPurchase;
	public DateTime last_daily_credits;
	public PlayerProperties Properties = new PlayerProperties();

	/// <summary>
	/// A negative amount takes credits away.
	/// </summary>
	public void AddCredits(decimal amount)
	{
		credits += amount;
	}

	public void SaveState()
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data["level"] = level;
		data["credits"] = credits;
		data["experience"] = experience;
		data["last_purchase_price"] = LastPurchasePrice;
		data["total_purchase"] = TotalPurchase;
		data["last_daily_credits"] = last_daily_credits;
		data["wheel_spins"] = Properties.wheel_spins;
		data["last_wheel_spin"] = Properties.last_wheel_spin;
		data["two_jackpot_wedges"] = Properties.twoJackpotWedges;
		data["coins"] = Properties.coins;
		data["keys"] = Properties.keys;
		data["powerups"] = Properties.powerups;
		data["locations"] = Properties.Locations;
		PlayerPrefs.SetString(PREFS_KEY, Json.Serialize(data));
		PlayerPrefs.Save();
	}

	public static Player Load()
	{
		Player player = new Player();
		// A missing key reads as "{}", which gives an empty dictionary, so a first launch returns
		// the defaults of level 1 and 5,000 credits.
		IDictionary saved = Json.Deserialize(PlayerPrefs.GetString(PREFS_KEY, "{}")) as IDictionary;
		if (saved == null || saved.Count == 0)
		{
			return player;
		}
		JsonDictionary data = new JsonDictionary(saved);
		player.level = data.getInt("level", 1);
		// Decimals are read as text and parsed with the invariant culture, so a stored 1500.5
		// parses the same in any device locale; the "0" fallback replaces the 5,000 default here.
		player.credits = decimal.Parse(data.getString("credits", "0"), CultureInfo.InvariantCulture);
		player.experience = decimal.Parse(data.getString("experience", "0"), CultureInfo.InvariantCulture);
		player.LastPurchasePrice = float.Parse(data.getString("last_purchase_price", "0"), CultureInfo.InvariantCulture);
		player.TotalPurchase = decimal.Parse(data.getString("total_purchase", "0"), CultureInfo.InvariantCulture);
		// A missing timestamp falls back to DateTime.MinValue in round-trip form, and
		// RoundtripKind keeps the Kind that the stored text carries.
		player.last_daily_credits = DateTime.Parse(data.getString("last_daily_credits", DateTime.MinValue.ToString("o")), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
		PlayerProperties properties = player.Properties;
		properties.wheel_spins = data.getInt("wheel_spins", 0);
		properties.last_wheel_spin = DateTime.Parse(data.getString("last_wheel_spin", DateTime.MinValue.ToString("o")), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
		properties.twoJackpotWedges = data.getInt("two_jackpot_wedges", 0);
		properties.coins = data.getInt("coins", 0);
		properties.keys = data.getInt("keys", 0);
		// Unlike the fields above, these two lists have no fallback value. They index the raw
		// dictionary directly and pass the value to Strings.
		properties.powerups = Strings(saved["powerups"]);
		properties.Locations = Strings(saved["locations"]);
		return player;
	}

	/// <summary>
	/// Turns each element of a deserialized JSON array into its string form, so a saved list of ids
	/// comes back as a List&lt;string&gt;.
	/// </summary>
	private static List<string> Strings(object list)
	{
		List<string> strings = new List<string>();
		foreach (object item in (IList)list)
		{
			strings.Add(item.ToString());
		}
		return strings;
	}
}
