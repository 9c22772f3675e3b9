/// <summary>
/// A store package, or a purchase of one.
/// </summary>
public class PurchaseModel
{
	public string Id;
	public Consumable PurchaseType;
	public int PurchaseScale;
	public float FalsePrice;
	public float SalePrice;
	public decimal Credits;
	public decimal Keys;
	public decimal Powerups;
	public decimal Eggs;
	public PurchaseFeatureSource PurchaseSource;
	public bool ShowStoreAfterReceipts = true;
	public bool ShowTierTwoReceipts = true;
	public bool ShowTierThreeReceipts = true;

	/// <summary>
	/// On sale when it costs less than its regular ("was") price.
	/// </summary>
	public bool IsSale
	{
		get { return SalePrice < FalsePrice; }
	}

	/// <summary>
	/// The amount of the package's own kind (credits for a bundle).
	/// </summary>
	public decimal Amount
	{
		get
		{
			switch (PurchaseType)
			{
				case Consumable.keys:
					return Keys;
				case Consumable.powerups:
					return Powerups;
				case Consumable.eggs:
					return Eggs;
				default:
					return Credits;
			}
		}
	}
}
