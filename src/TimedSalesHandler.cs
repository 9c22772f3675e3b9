using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The timed sales: those the server's "sales" list names run until their end; the tournament
/// consolation sale is marked here while its offer is up.
/// </summary>
public class TimedSalesHandler : MonoBehaviour
{
	public bool isTournamentSaleActived;
	public float tournamentPricePoint;

	public bool IsTimedSaleActive(SaleType type)
	{
		IList sales = App.Storage.getData("sales") as IList;
		if (sales == null)
		{
			return false;
		}
		foreach (object entry in sales)
		{
			JsonDictionary sale = new JsonDictionary(entry as IDictionary);
			if (sale.getString("type", string.Empty) == type.ToString() && DateTime.Parse(sale.getString("end", string.Empty), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal) > DateTimeCheat.UtcNow)
			{
				return true;
			}
		}
		return false;
	}
}
