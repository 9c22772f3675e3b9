/*
 * Sale popup opened when a finished tournament pays nothing. On enable it fills the prize-count,
 * prize and place labels and picks a timed-sale price. It then looks up the nearest credits
 * package and shows its credits with a 30% boost plus the VIP bonus, and flags the tournament sale
 * and its price on TimedSalesHandler. The package button buys the chosen package. Disabling the
 * popup after a package was chosen asks the handler to clear and collect the finished tournament.
 */
using System;
using UnityEngine;

public class TournamentResultSale : MonoBehaviour
{
    [SerializeField]
    private UILabel creditsAmountLabel;

    [SerializeField]
    private UILabel pricePackageLabel;

    [SerializeField]
    private UILabel placeLabel;

    [SerializeField]
    private UILabel tournamentPayoutLabel;

    [SerializeField]
    private UILabel topDetailLabel;

    [SerializeField]
    private GameObject buttonPackage;

    /// <summary>
    /// Set only once a package is found; OnDisable treats it as the sign that the sale was shown.
    /// </summary>
    private PurchaseModel currentPackage;

    private void OnEnable()
    {
        BYOCTournament currentTornament = MonoSingleton<UIBYOCTournamentHandler>.Instance.currentTornament;
        if (currentTornament == null)
        {
            Debug.LogError("[TournamentResultsPopup (BYOCTournament)] - A tournament just completed while the player is in the game scene, but the currentTournament reference is null.");
            CloseWindow();
            return;
        }

		// Tournaments of up to 100 players pay the top 25 and larger ones the top 50: 100 players
		// gives 25, 101 gives 50.
		int prizedPlaces = (currentTornament.totalPlayers <= 100) ? 25 : 50;
		topDetailLabel.text = string.Format(Localization.Localize("top_get_prizes", "TOP {0} GET PRIZES"), prizedPlaces);
		decimal prize = currentTornament.prize;
		// The fallback text is empty, so without a localization entry the label stays blank.
		tournamentPayoutLabel.text = string.Format(Localization.Localize("tournament_sale_description", string.Empty), prize.ToString(Game.numberFormatInt));
		placeLabel.text = currentTornament.getPlayerPlace().ToString();

		float salePrice = SalesHandler.ChoosePriceForTimedSale();
		// Prints up to two decimals with no trailing zeros: 4.99 shows $4.99 and 10 shows $10.
		pricePackageLabel.text = Localization.Localize("for_lower", string.Empty) + " $" + salePrice.ToString("##,##.##");
		var list = StoreController.GetNearestPackagesToPrice(Consumable.credits, salePrice, 1);
		// With no package near the price, the popup closes before any sale flags are set.
		if (list.Count == 0)
		{
			CloseWindow();
			return;
		}
		currentPackage = list[0];
		// Credits get 30% more: 1,000 credits shows 1,300 before VIP bonus.
		decimal value = currentPackage.Credits + currentPackage.Credits * 0.3m;
		value += VipHandler.Instance.GetAdditionalAmountByAmount(value, false);
		creditsAmountLabel.text = value.ToString("##,##0");

		// checkTournamentStatus clears both values the next time a tournament finishes.
		MonoSingletonSelfGenerating<TimedSalesHandler>.Instance.isTournamentSaleActived = true;
		MonoSingletonSelfGenerating<TimedSalesHandler>.Instance.tournamentPricePoint = salePrice;
	}

	private void OnDisable()
    {
        // Skips clearing when the window closed before a package was chosen.
        if (currentPackage != null)
        {
			MonoSingleton<UIBYOCTournamentHandler>.Instance.clearAndCollect();
		}
	}

	public void Awake()
	{
		// Attached in Awake and removed in OnDestroy, so the listener survives disable and enable
		// cycles.
		this.AddEventListener("OnPurchaseTournamentSale", buttonPackage, new Action<IEventObject>(OnPurchaseSale), 1);
	}

	private void OnDestroy()
	{
		this.RemoveEventListener("OnPurchaseTournamentSale", buttonPackage, new Action<Com.EpixCode.Util.Events.EpixEvents.EventObject>(OnPurchaseSale));
	}

	public void OnPurchaseSale(IEventObject obj)
	{
		App.Purchases.Purchase(currentPackage);
	}

	private void CloseWindow()
    {
		NGUITools.SetActive(gameObject, false);
	}
}
