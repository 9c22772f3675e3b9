/*
 * Reads the store catalogue from the JSON text asset "store" under the resources data path on
 * first use and keeps it for later calls. Each "packages" entry becomes a StoreItem, with defaults
 * for missing fields.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using MiniJSON;
using UnityEngine;

/// <summary>
/// The store catalogue, read from Resources/data/store in its order.
/// </summary>
public class StoreContent
{
	public class StoreItem : PurchaseModel
	{
	}

	/// <summary>
	/// Null until Items is first read.
	/// </summary>
	private static List<StoreItem> items;

	public static List<StoreItem> Items
	{
		get
		{
			if (items == null)
			{
				items = Load();
			}
			return items;
		}
	}

	private static List<StoreItem> Load()
	{
		List<StoreItem> loaded = new List<StoreItem>();
		TextAsset file = (TextAsset)Resources.Load(App.Config.ResourcesDataPath + "/store");
		foreach (object entry in (IList)((IDictionary)Json.Deserialize(file.text))["packages"])
		{
			JsonDictionary package = new JsonDictionary((IDictionary)entry);
			StoreItem item = new StoreItem();
			item.Id = package.getString("id", string.Empty);
			item.PurchaseType = (Consumable)System.Enum.Parse(typeof(Consumable), package.getString("type", "credits"));
			item.PurchaseScale = package.getInt("scale", 1);
			// Parsed with the invariant culture, so "4.99" reads the same on any device locale.
			item.FalsePrice = float.Parse(package.getString("price", "0"), CultureInfo.InvariantCulture);
			// With no sale_price, the sale price equals price.
			item.SalePrice = float.Parse(package.getString("sale_price", package.getString("price", "0")), CultureInfo.InvariantCulture);
			item.Credits = package.getInt("credits", 0);
			item.Keys = package.getInt("keys", 0);
			item.Powerups = package.getInt("powerups", 0);
			item.Eggs = package.getInt("eggs", 0);
			loaded.Add(item);
		}
		return loaded;
	}

	/// <summary>
	/// The packages of a kind that cost money, in catalogue order.
	/// </summary>
	public static List<StoreItem> Paid(Consumable type)
	{
		// FindAll returns a new list, so callers may sort it without reordering Items.
		return Items.FindAll(item => item.PurchaseType == type && item.SalePrice > 0f);
	}
}
