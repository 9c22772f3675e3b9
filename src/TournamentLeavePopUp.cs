/*
 * Popup shown before leaving a tournament machine with a pending payment. On each enable it reads
 * the current tournament from UIBYOCTournamentHandler and shows the player's place with its
 * ordinal suffix, the total payment including multipliers, and a place band. Its leave button
 * hands off to the handler's LeaveTournament.
 */
using UnityEngine;

public class TournamentLeavePopUp : MonoBehaviour
{
	[SerializeField]
	private UILabel placeLabel;

	[SerializeField]
	private Ordinal placeOrdinalLabel;

	[SerializeField]
	private UILabel rangePlaceLabel;

	[SerializeField]
	private UILabel prizeAmountLabel;

	[SerializeField]
	private GameObject leaveButton;

    private void Awake()
    {
        // Hooked once in Awake, so the handler stays attached across enables.
        UIEventListener.Get(leaveButton).onClick += OnLeaveClicked;
    }

    private void OnEnable()
    {
		BYOCTournament currentTornament = MonoSingleton<UIBYOCTournamentHandler>.Instance.currentTornament;
		// With no tournament there is nothing to show, so the popup hides itself.
		if (currentTornament == null)
        {
			Debug.LogError("[TournamentResultsPopup (BYOCTournament)] - A tournament just completed while the player is in the game scene, but the currentTournament reference is null.");
			CloseWindow();
			return;
		}
		int playerPlace = currentTornament.getPlayerPlace();
		placeLabel.text = playerPlace.ToString();
		placeOrdinalLabel.SetOrdinalString(playerPlace);
		decimal totalTournamentPayment = MonoSingleton<UIBYOCTournamentHandler>.Instance.TotalTournamentPayment;
		// Grouped whole number: 12345.6 shows 12,346.
		prizeAmountLabel.text = totalTournamentPayment.ToString("#,##0");
		// Places 1 to 3 show the place itself; 6–10, 11–25 and 26–50 show their band. Any other
		// place leaves the label's previous text unchanged.
		if (playerPlace >= 1 && playerPlace <= 3)
        {
			rangePlaceLabel.text = playerPlace.ToString();
		}
		else if (playerPlace >= 6 && playerPlace <= 10)
        {
			rangePlaceLabel.text = "6 - 10";
		}
		else if (playerPlace >= 11 && playerPlace <= 25)
        {
			rangePlaceLabel.text = "11 - 25";
		}
		else if (playerPlace >= 26 && playerPlace <= 50)
        {
			rangePlaceLabel.text = "26 - 50";
		}
	}

	private void CloseWindow()
	{
		NGUITools.SetActive(gameObject, false);
	}

	private void OnLeaveClicked(GameObject obj)
    {
		MonoSingleton<UIBYOCTournamentHandler>.Instance.LeaveTournament();
	}
}
