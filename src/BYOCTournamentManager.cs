using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tournaments of the server's answer ("tournaments"). A collected one leaves the list and goes
/// into the player's tournament history.
/// </summary>
public class BYOCTournamentManager : MonoSingleton<BYOCTournamentManager>
{
	public readonly List<BYOCTournament> tournaments = new List<BYOCTournament>();

	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnServerSync");
		Load();
	}

	public void OnServerSync(Notification notification)
	{
		Load();
		// A game scene that found no tournament yet, or plays one, looks again: the running one's
		// object is the answer's new one.
		UIBYOCTournamentHandler handler = MonoSingleton<UIBYOCTournamentHandler>.Instance;
		if (handler != null && (handler.status == UIBYOCTournamentHandler.TournamentStatus.disable || handler.status == UIBYOCTournamentHandler.TournamentStatus.enabled))
		{
			handler.OnEnable();
		}
	}

	private void Load()
	{
		tournaments.Clear();
		IList entries = App.Storage.getData("tournaments") as IList;
		if (entries == null)
		{
			return;
		}
		foreach (object entry in entries)
		{
			tournaments.Add(new BYOCTournament(entry as IDictionary));
		}
	}

	/// <summary>
	/// The machine's tournament, or null when it has none.
	/// </summary>
	public BYOCTournament getTournamentForMachine(string machineName)
	{
		return tournaments.Find(tournament => tournament.machineName == machineName);
	}

	public void clearFinishedTourney(BYOCTournament tournament)
	{
		tournaments.RemoveAll(entry => entry.name == tournament.name && entry.machineName == tournament.machineName);
		if (SlotsApp.Data == null)
		{
			return;
		}
		Dictionary<string, object> record = new Dictionary<string, object>();
		record.Add("name", tournament.name);
		record.Add("date", DateTimeCheat.UtcNow);
		record.Add("rank", tournament.getPlayerPlace());
		record.Add("exp", (int)Game.getTournamentExp(tournament.getPlayerPlace()));
		record.Add("payout", (double)tournament.getPlayerPayout());
		SlotsApp.Data.tournamentHistory.Add(record);
		SlotsApp.Data.SaveTournaments();
	}
}
