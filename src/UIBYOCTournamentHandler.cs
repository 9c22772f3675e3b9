/*
 * Tracks the live tournament, if any, for the machine in Game.levelName and drives its
 * end-of-tournament flow. The status value gates each step. RefreshTournament picks a tournament
 * and shows or hides the HUD. checkTournamentStatus marks it finished when time runs out and opens
 * the results popup or the sale popup. clearAndCollect credits the payout, resets the wheel
 * multiplier, clears the tournament and refreshes. The payout is the player payout times
 * TotalMultiplier, which combines a 2x timed sale with the product of multiplier wheel results
 * bound through callbacks in ShowMultiplierWheel.
 */
using System.Collections;
using UnityEngine;

public class UIBYOCTournamentHandler : MonoSingleton<UIBYOCTournamentHandler>
{
    /// <summary>
    /// hidden stops RefreshTournament after LeaveTournament. checkTournamentStatus acts only in
    /// enabled, and clearAndCollect acts only in finished.
    /// </summary>
    public enum TournamentStatus
    {
        disable,
        hidden,
        enabled,
        finished
    }

    public GlobalTournamentStatsUI tournamentHUD;

    public GlobalTournamentLobby tournamentLobby;

    private bool hasShownHUD;

    private BYOCTournament _currentTournament;

	/// <summary>
	/// Product of wheel results for the current tournament; 1 means none yet, and clearAndCollect
	/// resets it to 1.
	/// </summary>
	private decimal totalWedgeMultiplier = 1m;

	public decimal TotalMultiplier
    {
		get
        {
			decimal multiplier = 1m;

			// The 2x tournament-winnings sale doubles the total: wheel results 1.5 and 2 under the
			// sale give 2 × 3 = 6.
			if (MonoSingletonSelfGenerating<TimedSalesHandler>.Instance.IsTimedSaleActive(SaleType.TimedSale10_2xTournamentWinning))
            {
				multiplier *= 2m;
			}
			return multiplier * totalWedgeMultiplier;
		}
	}

    public BYOCTournament currentTornament
    {
        get
        {
            return _currentTournament;
        }
    }

    public TournamentStatus status
    {
        get;
        set;
    }

    public bool backToMenuOnLeaving
    {
        get;
        set;
    }

    public void OnEnable()
    {
        // Each enable resets status so the hidden guard in RefreshTournament does not block the
        // lookup.
        status = TournamentStatus.disable;
        RefreshTournament();
    }

    private void RefreshTournament()
    {
        if (status == TournamentStatus.hidden)
        {
            return;
        }
        _currentTournament = getMachineTournament();
        if (_currentTournament == null)
        {
            status = TournamentStatus.disable;
            NGUITools.SetActive(tournamentHUD.gameObject, false);
        }
        else
        {
            status = TournamentStatus.enabled;
            tournamentHUD.RefreshUITournament();
            NGUITools.SetActive(tournamentHUD.gameObject, true);
        }
    }

    private BYOCTournament getMachineTournament()
    {
        if (MonoSingleton<BYOCTournamentManager>.Instance == null)
        {
            return null;
        }
        BYOCTournament tournamentForMachine = MonoSingleton<BYOCTournamentManager>.Instance.getTournamentForMachine(Game.levelName);
        if (tournamentForMachine == null)
        {
            return null;
        }
        // A tournament with no seconds left counts as none, so the HUD is not shown for it.
        if (tournamentForMachine.getSecondsLeft() <= 0)
        {
            return null;
        }
        return tournamentForMachine;
    }

    public void checkTournamentStatus()
    {
        // Only an enabled tournament can finish, so the popups open once until a refresh enables a
        // tournament again.
        if (status != TournamentStatus.enabled)
        {
            return;
        }
        if (_currentTournament == null)
        {
            return;
        }
        if (_currentTournament.getSecondsLeft() <= 0)
        {
            status = TournamentStatus.finished;
			MonoSingletonSelfGenerating<TimedSalesHandler>.Instance.isTournamentSaleActived = false;
			MonoSingletonSelfGenerating<TimedSalesHandler>.Instance.tournamentPricePoint = 0f;

			// The payout includes the multipliers; a zero payout leads to the sale popup instead
			// of the results popup.
			if (TotalTournamentPayment > 0m)
			{
				ConnectionlessPopupManager.EnableWindow<TournamentResultsPopUp>(PopupPriority.SPIN, true);
			}
			else
			{
				ConnectionlessPopupManager.EnableWindow<TournamentResultSale>(PopupPriority.SPIN, true);
			}
		}
	}

    public void clearAndCollect()
    {
        // Credits are added only after checkTournamentStatus has finished the tournament. A second
        // call finds the status already refreshed and does nothing.
        if (status != TournamentStatus.finished)
        {
            return;
        }
        if (_currentTournament == null)
        {
            return;
        }
        if (TotalTournamentPayment > 0m)
        {
            App.Player.AddCredits(TotalTournamentPayment);
            NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
        }
		// Reset only after crediting, because TotalTournamentPayment above depends on it.
		totalWedgeMultiplier = 1m;
		MonoSingleton<BYOCTournamentManager>.Instance.clearFinishedTourney(_currentTournament);
        RefreshTournament();
    }

    public void LeaveTournament()
    {
        // hidden makes later RefreshTournament calls return early and keeps clearAndCollect from
        // acting.
        status = TournamentStatus.hidden;
        StartCoroutine(tournamentHUD.CollapseMenu(true));
        if (backToMenuOnLeaving)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "LeaveGameScene");
        }
    }

    public void GTS_ShowTournamentResult(Hashtable data)
    {
		// Unbinds the callbacks that ShowMultiplierWheel bound, then reopens the results popup,
		// which reads the updated multiplier.
		MultiplierWheelManager.UnbindToFeature(GetLocalizedFeatureNameForMW, GetLocalizedFeatureWinForMW, GetInitialAmountForMW, GTS_ShowTournamentResult, SetTournamentMultiplier, null);
		ConnectionlessPopupManager.EnableWindow<TournamentResultsPopUp>(PopupPriority.SPIN, true);
	}

	private void SetTournamentMultiplier(Hashtable data)
	{
		decimal lastMultiplier = MultiplierWheelManager.LastMultiplierValue;
		// The first result replaces the starting 1 and later results multiply in: 2 then 3 gives
		// 6.
		if (totalWedgeMultiplier == 1m)
        {
			totalWedgeMultiplier = lastMultiplier;
		}
		else
        {
			totalWedgeMultiplier *= lastMultiplier;
		}
	}

	public string GetLocalizedFeatureNameForMW()
    {
        return Localization.instance.Get("total_winnings", "Total Winnings");
    }

    public string GetLocalizedFeatureWinForMW()
    {
        return Localization.instance.Get("multiplierTournamentWinType", "TOURNAMENT WIN!");
    }

    public decimal GetInitialAmountForMW()
    {
        return TotalTournamentPayment;
    }

    public void ShowMultiplierWheel()
    {
        MultiplierWheelManager.BindToFeature(GetLocalizedFeatureNameForMW, GetLocalizedFeatureWinForMW, GetInitialAmountForMW, GTS_ShowTournamentResult, SetTournamentMultiplier);
        MultiplierWheelManager.ShowMultiplierWheel();
    }

    public decimal TotalTournamentPayment
    {
        get
        {
            if (_currentTournament == null)
            {
                return 0;
            }
            return _currentTournament.getPlayerPayout() * TotalMultiplier;
        }
    }

	public static bool confirmBeforeBackToMenu()
	{
		// Opens the leave popup and returns true only when an enabled tournament has a positive
		// payment. backToMenuOnLeaving then makes LeaveTournament post LeaveGameScene.
		if (MonoSingleton<UIBYOCTournamentHandler>._Instance != null && MonoSingleton<UIBYOCTournamentHandler>.Instance.currentTornament != null && MonoSingleton<UIBYOCTournamentHandler>.Instance.status == TournamentStatus.enabled && MonoSingleton<UIBYOCTournamentHandler>.Instance.TotalTournamentPayment > 0m)
		{
			ConnectionlessPopupManager.EnableWindow<TournamentLeavePopUp>(PopupPriority.SPIN, true);
			MonoSingleton<UIBYOCTournamentHandler>.Instance.backToMenuOnLeaving = true;
			return true;
		}
		return false;
	}
}
