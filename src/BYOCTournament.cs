using System;
using System.Collections;
using System.Globalization;

/// <summary>
/// A tournament on a machine as the server reports it: its end, prize pool and players, and the
/// player's place and payout.
/// </summary>
public class BYOCTournament
{
	public string name;
	public string machineName;
	public DateTime end;
	public decimal prize;
	public int totalPlayers;
	public int place;
	public decimal payout;

	/// <summary>
	/// From the server's entry: name, machine, end (UTC), prize, players, place, payout.
	/// </summary>
	public BYOCTournament(IDictionary entry)
	{
		JsonDictionary data = new JsonDictionary(entry);
		name = data.getString("name", string.Empty);
		machineName = data.getString("machine", string.Empty);
		end = DateTime.Parse(data.getString("end", string.Empty), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
		prize = decimal.Parse(data.getString("prize", "0"), CultureInfo.InvariantCulture);
		totalPlayers = data.getInt("players", 0);
		place = data.getInt("place", 0);
		payout = decimal.Parse(data.getString("payout", "0"), CultureInfo.InvariantCulture);
	}

	public int getPlayerPlace()
	{
		return place;
	}

	/// <summary>
	/// Whole seconds until the end, 0 or less once it is over.
	/// </summary>
	public int getSecondsLeft()
	{
		return (int)Math.Ceiling((end - DateTimeCheat.UtcNow).TotalSeconds);
	}

	public decimal getPlayerPayout()
	{
		return payout;
	}
}
