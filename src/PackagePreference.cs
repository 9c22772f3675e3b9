/// <summary>
/// How StoreController.GetDisplayPurchases picks packages: LAST_PURCHASE offers those nearest to
/// the player's last purchase.
/// </summary>
public enum PackagePreference
{
	LAST_PURCHASE
}
