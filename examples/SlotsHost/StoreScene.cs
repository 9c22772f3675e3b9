// The store prefab that StoreRoot and StoreRootOnDemand load (Resources/prefabs/StoreRoot): the
// store controller and the store screen with an empty item grid that fills itself from the store
// item button prefab.
using UnityEngine;

namespace SlotsHost
{
	public static class StoreScene
	{
		/// <summary>
		/// Builds the store prefab from a resource path and a fresh prefab object, then attaches
		/// the controller, the view and an item grid that is handed a button prefab to fill itself
		/// from.
		/// </summary>
		public static void Build()
		{
			GameObject store = Make.Resource("prefabs/StoreRoot", Engine.Prefab("StoreRoot"));
			store.AddComponent<StoreController>();
			// The chain bonus window is the GameObject of a label named ChainBonus made as a child
			// of the store, not a separate window object.
			store.AddComponent<StoreViewUI>().chainBonusWindow = Make.Label("ChainBonus", store, "CHAIN BONUS", false).gameObject;
			GameObject grid = Make.Object("Grid", store);
			grid.AddComponent<StoreItemGrid>().buttonPrefab = ButtonPrefab();
			// An empty array rather than null, so the grid starts with zero buttons and only the
			// prefab to make them from.
			grid.GetComponent<StoreItemGrid>().buttons = new StoreItemButton[0];
		}

		/// <summary>
		/// Builds one item button prefab: a single item display, a bundle group whose four displays
		/// (credits, keys, powerups, eggs) are laid out by a centerable grid, the cost and price
		/// labels, a selection checkbox and a free marker. The Collider is what lets the button
		/// take clicks.
		/// </summary>
		static StoreItemButton ButtonPrefab()
		{
			GameObject prefab = Engine.Prefab("StoreItemButton");
			prefab.AddComponent<Collider>();
			StoreItemButton button = prefab.AddComponent<StoreItemButton>();
			button.itemDisplay = Display("Item", prefab);
			GameObject bundle = Make.Object("Bundle", prefab);
			button.bundleItemGrid = bundle.AddComponent<UICenterableGrid>();
			button.bundleItemRoot = bundle.transform;
			button.bundleItemDisplay = new[] { Display("Credits", bundle), Display("Keys", bundle), Display("Powerups", bundle), Display("Eggs", bundle) };
			button.costLabel = Make.Label("Cost", prefab);
			button.regLabel = Make.Label("RegularText", prefab, "REGULAR");
			button.priceAndSale = Make.Object("PriceAndSale", prefab);
			// The regular price label and the Sale group both sit under priceAndSale, so switching
			// that one object off hides the regular and sale prices together.
			button.regPriceLabel = Make.Label("Price", button.priceAndSale);
			GameObject sale = Make.Object("Sale", button.priceAndSale);
			button.saleDisplayRoot = sale.transform;
			button.saleLabel = Make.Label("Label", sale, "SALE");
			button.salePriceLabel = Make.Label("Price", sale);
			button.selectedBox = Make.Add<UICheckbox>("Selected", prefab);
			button.freeDisplay = Make.Label("Free", prefab, "FREE", false).gameObject;
			return button;
		}

		/// <summary>
		/// Each item display gets its own icon sprite and amount label as children of its own
		/// object.
		/// </summary>
		static ItemDisplay Display(string name, GameObject parent)
		{
			ItemDisplay display = Make.Add<ItemDisplay>(name, parent);
			display.icon = Make.Sprite("Icon", display.gameObject, "");
			display.amountLabel = Make.Label("Amount", display.gameObject);
			return display;
		}
	}
}
