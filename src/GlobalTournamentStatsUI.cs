using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The tournament HUD of the game: name, time left and place of the machine's tournament. It
/// counts down and, when the time is up, has UIBYOCTournamentHandler check the tournament.
/// </summary>
public class GlobalTournamentStatsUI : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel timeLabel;
	public UILabel placeLabel;
	public UITweener collapseTween;

	private BYOCTournament tournament;
	private bool timeUpReported;

	public void RefreshUITournament()
	{
		tournament = MonoSingleton<UIBYOCTournamentHandler>.Instance.currentTornament;
		timeUpReported = false;
		if (tournament == null)
		{
			return;
		}
		nameLabel.text = tournament.name;
		placeLabel.text = tournament.getPlayerPlace().ToString();
		ShowTimeLeft();
	}

	void Update()
	{
		if (tournament == null)
		{
			return;
		}
		ShowTimeLeft();
		if (!timeUpReported && tournament.getSecondsLeft() <= 0)
		{
			timeUpReported = true;
			MonoSingleton<UIBYOCTournamentHandler>.Instance.checkTournamentStatus();
		}
	}

	private void ShowTimeLeft()
	{
		TimeSpan left = TimeSpan.FromSeconds(Math.Max(0, tournament.getSecondsLeft()));
		timeLabel.text = (int)left.TotalHours + ":" + left.Minutes.ToString("00") + ":" + left.Seconds.ToString("00");
	}

	/// <summary>
	/// Plays the HUD closed; hide then switches it off.
	/// </summary>
	public IEnumerator CollapseMenu(bool hide)
	{
		if (collapseTween != null)
		{
			collapseTween.Play(false);
			yield return new WaitForSeconds(collapseTween.duration + collapseTween.delay);
		}
		if (hide)
		{
			NGUITools.SetActive(gameObject, false);
		}
	}
}
