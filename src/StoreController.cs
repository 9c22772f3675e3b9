using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Store logic over the catalogue: price points, the packages to offer, and the free package.
/// </summary>
public class StoreController : MonoSingleton<StoreController>
{
	private const string FREE_REDEEMED_KEY = "store_free_redeemed_";
	// How many packages an offer shows.
	private const int DISPLAY_COUNT = 4;

	/// <summary>
	/// The count paid packages of a kind whose price is nearest to price, nearest first.
	/// </summary>
	public static List<StoreContent.StoreItem> GetNearestPackagesToPrice(Consumable type, float price, int count = 1)
	{
		List<StoreContent.StoreItem> packages = StoreContent.Paid(type);
		packages.Sort((a, b) => Math.Abs(a.SalePrice - price).CompareTo(Math.Abs(b.SalePrice - price)));
		return packages.GetRange(0, Math.Min(count, packages.Count));
	}

	/// <summary>
	/// The prices of a kind's paid packages, cheapest first.
	/// </summary>
	public static List<float> GetAvailablePricePoints(Consumable type)
	{
		List<float> prices = new List<float>();
		foreach (StoreContent.StoreItem item in StoreContent.Paid(type))
		{
			if (!prices.Contains(item.SalePrice))
			{
				prices.Add(item.SalePrice);
			}
		}
		prices.Sort();
		return prices;
	}

	/// <summary>
	/// The packages of a kind to offer: those priced at lowValue or more, and with LAST_PURCHASE
	/// the ones nearest to the player's last purchase.
	/// </summary>
	public static List<PurchaseModel> GetDisplayPurchases(Consumable type, int lowValue, PackagePreference preference)
	{
		List<StoreContent.StoreItem> packages = StoreContent.Paid(type).FindAll(item => item.SalePrice >= lowValue);
		float lastPrice = App.Player.LastPurchasePrice;
		if (preference == PackagePreference.LAST_PURCHASE)
		{
			packages.Sort((a, b) => Math.Abs(a.SalePrice - lastPrice).CompareTo(Math.Abs(b.SalePrice - lastPrice)));
		}
		return packages.GetRange(0, Math.Min(DISPLAY_COUNT, packages.Count)).ConvertAll(item => (PurchaseModel)item);
	}

	/// <summary>
	/// Gives the free package's credits, once.
	/// </summary>
	public void RedeemFreePackage(PurchaseModel purchase)
	{
		if (PlayerPrefs.GetInt(FREE_REDEEMED_KEY + purchase.Id, 0) == 1)
		{
			Debug.Log("Free package " + purchase.Id + " was redeemed already");
			return;
		}
		PlayerPrefs.SetInt(FREE_REDEEMED_KEY + purchase.Id, 1);
		App.Player.AddCredits(purchase.Credits);
		App.Player.SaveState();
	}
}
