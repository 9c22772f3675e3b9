/*
 * Results popup shown when a finished tournament pays out, and again after the multiplier wheel.
 * Each enable places the collect button. Below the wheel's minimum level it is centred and the
 * increase button is hidden; otherwise it goes back to its recorded x. The popup then reads the
 * place, payout and multiplier from UIBYOCTournamentHandler. Increase hands over to the wheel and
 * closes. Collect and Continue ask the handler to credit and clear the tournament, which it does
 * only once the tournament is finished, then close.
 */
using System;
using UnityEngine;

public class TournamentResultsPopUp : MonoBehaviour
{
	public UILabel amountLabel;

	public UILabel placeLabel;

	public Ordinal ordinal;

	public GameObject winGroup;

	public UILabel perkLabel;

	public BYOCTournament byocTournament;

	public GameObject btnIncrease;

	public Transform btnCollect;

	private decimal payout;

	private decimal fixPayout;

	/// <summary>
	/// The collect button's designed x, captured on the first enable so later enables can restore
	/// it after centring.
	/// </summary>
	private float originalCollectButtonX;

	private bool firstTime = true;

	/// <summary>
	/// Starts at the neutral multiplier.
	/// </summary>
	private decimal currentMultiplier = 1.0m;

	private void OnEnable()
	{
		SetUpUI();
	}

	private void SetUpUI()
	{
		if (firstTime)
		{
			originalCollectButtonX = btnCollect.transform.localPosition.x;
			firstTime = false;
		}
		// Players below the wheel's minimum level get no increase option, so the collect button
		// moves to x 0 and stands alone.
		if (App.Player.level < MultiplierWheelManager.minLevelValue)
		{
			btnCollect.transform.localPosition = 
				new Vector3(0f, btnCollect.transform.localPosition.y,
				btnCollect.transform.localPosition.z);
			btnIncrease.SetActive(false);
		}
		else
		{
			btnCollect.transform.localPosition = 
				new Vector3(originalCollectButtonX, btnCollect.transform.localPosition.y,
				btnCollect.transform.localPosition.z);
			btnIncrease.SetActive(true);
		}
		// If the handler does not exist, only the button layout is updated.
		if (MonoSingleton<UIBYOCTournamentHandler>.Instance == null)
		{
			return;
		}
		byocTournament = MonoSingleton<UIBYOCTournamentHandler>.Instance.currentTornament;
		if (byocTournament == null)
		{
			Debug.LogError("[TournamentResultsPopup (BYOCTournament)] - A tournament just completed while the player is in the game scene, but the currentTournament reference is null.");
			CloseWindow();
			return;
		}
		int playerPlace = byocTournament.getPlayerPlace();
		placeLabel.text = playerPlace.ToString();
		ordinal.SetOrdinalString(playerPlace);
		payout = MonoSingleton<UIBYOCTournamentHandler>.Instance.TotalTournamentPayment;
		amountLabel.text = payout.ToString("#,##0");
		// The win group shows only for a positive payout.
		NGUITools.SetActive(winGroup, payout > 0m);
		decimal totalWinningsMultiplier = TotalWinningsMultiplier;
		// The multiplier is truncated, not rounded, to three decimals: 2.4567 shows 2.456 and 2
		// shows 2.
		perkLabel.text = string.Format(Localization.Localize("include_x_tournament_wins", "Includes {0}X Tournament Winnings"), (Math.Truncate(totalWinningsMultiplier * 1000.0m) / 1000.0m).ToString("##,##0.###"));
		// The perk line appears only when a multiplier above 1 applies.
		NGUITools.SetActive(perkLabel.gameObject, totalWinningsMultiplier > 1.0m);
	}

	private void Increase()
	{
		MonoSingleton<UIBYOCTournamentHandler>.Instance.ShowMultiplierWheel();
		CloseWindow();
	}

	private decimal TotalWinningsMultiplier
	{
		get
		{
			return MonoSingleton<UIBYOCTournamentHandler>.Instance.TotalMultiplier;
		}
	}

	public void SetAmount(decimal amount)
	{
		fixPayout = amount;
	}

	public void AddMultiplier(decimal amount)
	{
		// Multiplies into the running value: 2 then 1.5 gives 3. Collect resets it to 1.
		currentMultiplier *= amount;
	}

	private void Collect()
	{
		if (MonoSingleton<UIBYOCTournamentHandler>.Instance == null)
		{
			return;
		}
		MonoSingleton<UIBYOCTournamentHandler>.Instance.clearAndCollect();
		currentMultiplier = 1.0m;
		MonoSingleton<SlotsSounds>.Instance.PlaySound(MonoSingleton<SlotsSounds>.Instance.wins.collectWinSound, "UI", false);
		CloseWindow();
	}

	private void Continue()
	{
		if (MonoSingleton<UIBYOCTournamentHandler>.Instance == null)
		{
			return;
		}
		MonoSingleton<UIBYOCTournamentHandler>.Instance.clearAndCollect();
		CloseWindow();
	}

	private void CloseWindow()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
