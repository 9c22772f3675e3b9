// The tournaments' part of the game scene: the manager, the handler with its HUD and the
// tournament panel (root "Tournaments"), and the results, sale and leave popups under "Popups".
using UnityEngine;

namespace SlotsHost
{
	public static class TournamentScene
	{
		/// <summary>
		/// Builds the Tournaments root (manager, handler with HUD, panel) and then three popups
		/// under the given popups object. Each popup is made with false, like the other popups. The
		/// results popup's parts go straight into its public fields. The sale and leave popups are
		/// wired through Make.Set by field name instead.
		/// </summary>
		public static void Build(GameObject popups)
		{
			GameObject tournaments = Make.Object("Tournaments");
			Make.Add<BYOCTournamentManager>("Manager", tournaments);
			UIBYOCTournamentHandler handler = Make.Add<UIBYOCTournamentHandler>("Handler", tournaments);
			GlobalTournamentStatsUI hud = Make.Add<GlobalTournamentStatsUI>("HUD", handler.gameObject);
			hud.nameLabel = Make.Label("Name", hud.gameObject);
			hud.timeLabel = Make.Label("TimeLeft", hud.gameObject);
			hud.placeLabel = Make.Label("Place", hud.gameObject);
			// The HUD is a child of the handler's object and is also held in the handler's
			// tournamentHUD field.
			handler.tournamentHUD = hud;
			Panel(tournaments);

			TournamentResultsPopUp results = Make.Add<TournamentResultsPopUp>("TournamentResults", popups, false);
			results.amountLabel = Make.Label("Amount", results.gameObject);
			results.placeLabel = Make.Label("Place", results.gameObject);
			// Ordinal returns an object carrying both the Ordinal component and the UILabel it
			// writes to.
			results.ordinal = Ordinal(results.gameObject);
			results.winGroup = Make.Object("WinGroup", results.gameObject);
			results.perkLabel = Make.Label("Perk", results.gameObject);
			results.btnIncrease = Make.Button("Increase", results.gameObject);
			// Only the Collect button's transform is kept. Its local position places it at x 120,
			// y -200 relative to the results popup.
			results.btnCollect = Make.Button("Collect", results.gameObject).transform;
			results.btnCollect.localPosition = new Vector3(120f, -200f, 0f);

			TournamentResultSale sale = Make.Add<TournamentResultSale>("TournamentSale", popups, false);
			// The field names are plain strings here. Each must match a field of
			// TournamentResultSale exactly, and the compiler will not check them.
			Make.Set(sale, "topDetailLabel", Make.Label("TopDetail", sale.gameObject));
			Make.Set(sale, "tournamentPayoutLabel", Make.Label("PrizePool", sale.gameObject));
			Make.Set(sale, "placeLabel", Make.Label("Place", sale.gameObject));
			Make.Set(sale, "pricePackageLabel", Make.Label("Price", sale.gameObject));
			Make.Set(sale, "creditsAmountLabel", Make.Label("Credits", sale.gameObject));
			GameObject buy = Make.Button("BuyButton", sale.gameObject);
			// The buy button carries the event name OnPurchaseTournamentSale for its
			// DispatchOnClick. It is also handed to the popup as buttonPackage.
			buy.AddComponent<DispatchOnClick>().eventName = "OnPurchaseTournamentSale";
			Make.Set(sale, "buttonPackage", buy);
			// The close button's CloseOnClick targets the sale popup itself, so clicking it closes
			// the whole popup.
			Make.Button("CloseButton", sale.gameObject).AddComponent<CloseOnClick>().window = sale.gameObject;

			TournamentLeavePopUp leave = Make.Add<TournamentLeavePopUp>("TournamentLeave", popups, false);
			Make.Set(leave, "placeLabel", Make.Label("Place", leave.gameObject));
			Make.Set(leave, "placeOrdinalLabel", Ordinal(leave.gameObject));
			Make.Set(leave, "rangePlaceLabel", Make.Label("Range", leave.gameObject));
			Make.Set(leave, "prizeAmountLabel", Make.Label("Prize", leave.gameObject));
			Make.Set(leave, "leaveButton", Make.Button("LeaveButton", leave.gameObject));
			// Stay closes the leave popup through CloseOnClick. LeaveButton gets no click
			// component here and is only handed to the popup's leaveButton field.
			Make.Button("StayButton", leave.gameObject).AddComponent<CloseOnClick>().window = leave.gameObject;
		}

		/// <summary>
		/// Adds the UILabel on the Ordinal's own object and points the Ordinal's label field at it.
		/// </summary>
		static Ordinal Ordinal(GameObject parent)
		{
			Ordinal ordinal = Make.Add<Ordinal>("Ordinal", parent);
			ordinal.label = ordinal.gameObject.AddComponent<UILabel>();
			return ordinal;
		}

		/// <summary>The tournament panel with four machine logo slots in a grid.</summary>
		static void Panel(GameObject parent)
		{
			TournamentGamePanel panel = Make.Add<TournamentGamePanel>("Panel", parent);
			panel.tournamentLabel = Make.Label("Name", panel.gameObject);
			panel.prizePoolLabel = Make.Label("PrizePool", panel.gameObject);
			panel.playersLabel = Make.Label("Players", panel.gameObject);
			panel.timeLeftLabel = Make.Label("TimeLeft", panel.gameObject);
			panel.goldPanel = Make.Sprite("GoldPanel", panel.gameObject, "gold_panel");
			// Stretches the gold panel sprite 300 times along x, keeping y and z at 1.
			panel.goldPanel.transform.localScale = new Vector3(300f, 1f, 1f);
			panel.arrowGroup = Make.Object("Arrow", panel.gameObject);
			panel.plusButton = Make.Button("Plus", panel.gameObject);
			// The minus button is made with false while the plus button is not.
			panel.minusButton = Make.Button("Minus", panel.gameObject, false);
			panel.gridWidthLimits = new Vector2(80f, 120f);
			panel.bgWidthLimits = new Vector2(300f, 600f);
			panel.gameGrid = Make.Add<UIGrid>("Grid", panel.gameObject);
			panel.gameGrid.cellWidth = 80f;
			// Four launch buttons, Logo0 to Logo3, go under the grid in order. Each has its own
			// UISprite as its logo and a Collider to take clicks, and is stored in logoObjects at
			// the same index.
			panel.logoObjects = new LaunchTournamentButton[4];
			for (int i = 0; i < panel.logoObjects.Length; i++)
			{
				LaunchTournamentButton logo = Make.Add<LaunchTournamentButton>("Logo" + i, panel.gameGrid.gameObject);
				logo.logo = logo.gameObject.AddComponent<UISprite>();
				logo.gameObject.AddComponent<Collider>();
				panel.logoObjects[i] = logo;
			}
		}
	}
}
