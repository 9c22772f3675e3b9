/*
 * Fills one store button from a PurchaseModel and handles its click. Setup stores the purchase,
 * writes the list and sale prices and shows the sale row. It then shows either a single
 * ItemDisplay or up to four bundle slots for credits, keys, powerups and eggs, and switches
 * between the price view and the free view. ClickedItem uses the stored purchase: the free package
 * is redeemed through StoreController, and any other id goes to App.Purchases, so Setup must run
 * before a click.
 */
using UnityEngine;

// I think this is a much more reusable/centralized way to handle the store items/bundles.

public class StoreItemButton : MonoBehaviour
{
	// Possible item buttons are sized..
	public enum IconSize  {  Default = 0,  Small,  Large,  }

	// The item can have a few different configurations
	public IconSize iconSize;

	// for single items
	public ItemDisplay itemDisplay;

	// for bundled items
	public UICenterableGrid bundleItemGrid;
	public Transform bundleItemRoot;
	/// <summary>
	/// Indexed by fixed slot: 0 credits, 1 keys, 2 powerups, 3 eggs, so a bundle button needs at
	/// least four entries.
	/// </summary>
	public ItemDisplay[] bundleItemDisplay;

	// cost of the item	
	public UILabel costLabel;
	
	// regular

	public UILabel regLabel;
	public UILabel regPriceLabel;

	public Transform saleDisplayRoot;
	public UILabel saleLabel;
	public UILabel salePriceLabel;

	public UICheckbox selectedBox;

	public bool isFreeItem;
	public GameObject freeDisplay;
	public GameObject priceAndSale;


	// Storing our data on the object
	Consumable consumableType;
	public bool showSaleDisplay = true;

	string packageId = string.Empty;
	PurchaseModel purchaseItem;

	public void Setup (PurchaseModel purchase)
	{
		purchaseItem = purchase;
		packageId = purchase.Id;
		consumableType = purchase.PurchaseType;

		// The dollar sign is copied literally; e.g. 1234.5 gives "$1,234.50" in a culture with
		// comma grouping and a dot decimal.
		string format = "$#,##0.00";

		regPriceLabel.text = purchase.FalsePrice.ToString(format);
		salePriceLabel.text = purchase.SalePrice.ToString(format);
		
		// The sale row appears only when the purchase is on sale and showSaleDisplay allows it.
		NGUITools.SetActive(saleDisplayRoot.gameObject, purchase.IsSale && showSaleDisplay);
	
		
		string iconAttach = string.Empty;
		// Small gives "_small", Large gives "_large", Default gives an empty suffix.
		switch (iconSize)
		{
			case IconSize.Default:
				iconAttach =string.Empty;
				break;
	
			case IconSize.Small:
				iconAttach = "_" + iconSize.ToString().ToLower();
				break;
				
			case IconSize.Large:
				iconAttach = "_" + iconSize.ToString().ToLower();
				break;
	
		}
	
		name = "store_item_" + purchase.PurchaseType + "_" + purchase.PurchaseScale;
	
		if( consumableType != Consumable.bundles )
		{
			NGUITools.SetActive(bundleItemRoot.gameObject, false);
	
			itemDisplay.SetSprite(consumableType, purchase.PurchaseScale);
			itemDisplay.SetValue(purchase.Credits.ToString(Game.numberFormatInt));        
	
			// Each positive count after credits calls SetValue again, so the last call made is
			// eggs, then powerups, then keys, then credits, in that order of precedence.
			if( purchase.Keys > 0 )
			{
				itemDisplay.SetValue(purchase.Keys.ToString(Game.numberFormatInt));
			}
	
			if( purchase.Powerups > 0 )
			{
				itemDisplay.SetValue(purchase.Powerups.ToString(Game.numberFormatInt));
			}
	
			if( purchase.Eggs > 0 )
			{
				itemDisplay.SetValue(purchase.Eggs.ToString(Game.numberFormatInt));
			}
		}
		else if( consumableType == Consumable.bundles )
		{
	
	
			NGUITools.SetActive(bundleItemRoot.gameObject, true);
			NGUITools.SetActive(itemDisplay.gameObject, false);
	
			// Each slot is shown with its count and sprite when the count is positive and hidden
			// otherwise; the grid is repositioned after all four are set.
			if( purchase.Credits > 0 )
			{
				bundleItemDisplay[0].Show();
				bundleItemDisplay[0].SetValue(purchase.Credits.ToString(Game.numberFormatInt));        
				bundleItemDisplay[0].SetSprite(Consumable.credits, purchase.PurchaseScale);
			}
			else
			{
				bundleItemDisplay[0].Hide();
			}
	
	
			if( purchase.Keys > 0 )
			{
				bundleItemDisplay[1].Show();
				bundleItemDisplay[1].SetValue(purchase.Keys.ToString(Game.numberFormatInt));        
				bundleItemDisplay[1].SetSprite(Consumable.keys, purchase.PurchaseScale);
			}
			else
			{
				bundleItemDisplay[1].Hide();
			}
	
			if( purchase.Powerups > 0 )
			{
	
				bundleItemDisplay[2].Show();
				bundleItemDisplay[2].SetValue(purchase.Powerups.ToString(Game.numberFormatInt));
				bundleItemDisplay[2].SetSprite(Consumable.powerups, purchase.PurchaseScale);
			}
			else 
			{
				bundleItemDisplay[2].Hide();
			}
	
			if( purchase.Eggs > 0 )
			{
				bundleItemDisplay[3].Show();   
				bundleItemDisplay[3].SetValue(purchase.Eggs.ToString(Game.numberFormatInt));
				bundleItemDisplay[3].SetSprite(Consumable.eggs, purchase.PurchaseScale);
			}
			else 
			{
				bundleItemDisplay[3].Hide();
			}
	
			bundleItemGrid.Reposition();
		}
	
		// The free view depends only on the id matching the literal free package id.
		DisplayFree( purchase.Id == "FREE_PACKAGE_1");
	}
	
	void DisplayFree(bool isFree)
	{
		isFreeItem = isFree;
	
		if( null != priceAndSale)
		{
			NGUITools.SetActive(priceAndSale, ! isFree);
		}
		if( null != freeDisplay)
		{
			NGUITools.SetActive(freeDisplay, isFree);
		}
	
	}

	/// <summary>
	/// Uses purchaseItem and packageId stored by Setup.
	/// </summary>
	void ClickedItem ()
	{
		// the Free Store Package
		if( purchaseItem.Id == "FREE_PACKAGE_1" )
		{
			MonoSingleton<StoreController>.Instance.RedeemFreePackage(purchaseItem);
			// After redeeming, it posts BackupFreeRedeemed with this button as sender and returns
			// without starting a paid purchase.
			NotificationCenter.DefaultCenter.PostNotification(this, "BackupFreeRedeemed");
			return;
		}

		App.Purchases.Purchase( packageId );
	}

}
