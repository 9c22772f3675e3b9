using System.Reflection;
using UnityEngine;

/// <summary>
/// The purchase flow over the billing store. The package is completed from the catalogue; when the
/// store answers paid, the player gets its contents and each DefaultHandler in the scene gets
/// ProcessPurchase, else HandlePurchaseFailed.
/// </summary>
public class PurchasesService
{
	public void Purchase(string packageId)
	{
		PurchaseModel purchase = new PurchaseModel();
		purchase.Id = packageId;
		Purchase(purchase);
	}

	public void Purchase(PurchaseModel purchase)
	{
		StoreContent.StoreItem package = StoreContent.Items.Find(item => item.Id == purchase.Id);
		if (package == null)
		{
			Debug.LogError("No store package " + purchase.Id);
			return;
		}
		purchase.PurchaseType = package.PurchaseType;
		purchase.PurchaseScale = package.PurchaseScale;
		purchase.FalsePrice = package.FalsePrice;
		purchase.SalePrice = package.SalePrice;
		purchase.Credits = package.Credits;
		purchase.Keys = package.Keys;
		purchase.Powerups = package.Powerups;
		purchase.Eggs = package.Eggs;
		BillingStore.Purchase(purchase.Id, purchase.SalePrice, paid =>
		{
			if (paid)
			{
				Deliver(purchase);
			}
			foreach (Object handler in Object.FindObjectsOfType(typeof(DefaultHandler)))
			{
				MethodInfo method = handler.GetType().GetMethod(paid ? "ProcessPurchase" : "HandlePurchaseFailed");
				if (method != null)
				{
					object[] arguments = paid ? new object[] { purchase } : null;
					method.Invoke(handler, arguments);
					purchase = paid ? (PurchaseModel)arguments[0] : purchase;
				}
			}
		});
	}

	private static void Deliver(PurchaseModel purchase)
	{
		Player player = App.Player;
		decimal credits = purchase.Credits;
		// While the tournament sale is on, a package at its price point gives the 30% more its popup shows.
		TimedSalesHandler sales = MonoSingletonSelfGenerating<TimedSalesHandler>.Instance;
		if (sales.isTournamentSaleActived && purchase.SalePrice == sales.tournamentPricePoint)
		{
			credits *= 1.3m;
		}
		player.AddCredits(credits + VipHandler.Instance.GetAdditionalAmountByAmount(credits, false));
		player.Properties.keys += (int)purchase.Keys;
		for (int i = 0; i < purchase.Powerups; i++)
		{
			player.Properties.powerups.Add(purchase.Id);
		}
		player.LastPurchasePrice = purchase.SalePrice;
		player.TotalPurchase += (decimal)purchase.SalePrice;
		player.SaveState();
	}
}
