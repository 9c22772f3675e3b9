using System;
using System.Collections.Generic;

/// <summary>
/// The player's extra saved fields (bonus wheel, currencies, owned locations); Player.SaveState
/// writes them with the rest.
/// </summary>
public class PlayerProperties
{
	public int wheel_spins;
	public DateTime last_wheel_spin;
	public int twoJackpotWedges;
	public int coins;
	public int keys;
	public List<string> powerups = new List<string>();
	public List<string> Locations = new List<string>();

	public void SaveJackpotWedgePurchase(int purchased)
	{
		twoJackpotWedges = purchased;
		App.Player.SaveState();
	}

	public void SaveWheelSpins(int spins, DateTime lastReset)
	{
		wheel_spins = spins;
		last_wheel_spin = lastReset;
		App.Player.SaveState();
	}
}
