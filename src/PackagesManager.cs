using System;

/// <summary>
/// The paid packages of a kind ("credits") by their place in the catalogue, from 0.
/// </summary>
public static class PackagesManager
{
	private static StoreContent.StoreItem Package(string type, int index)
	{
		return StoreContent.Paid((Consumable)Enum.Parse(typeof(Consumable), type))[index];
	}

	public static float GetPriceByIndex(string type, int index)
	{
		return Package(type, index).FalsePrice;
	}

	public static float GetSalePriceByIndex(string type, int index)
	{
		return Package(type, index).SalePrice;
	}

	public static decimal GetCreditsAmountByIndex(string type, int index)
	{
		return Package(type, index).Credits;
	}

	public static string GetIdByIndex(string type, int index)
	{
		return Package(type, index).Id;
	}
}
