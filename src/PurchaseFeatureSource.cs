/// <summary>
/// What started a purchase, so its result goes back there; Store is the store screen.
/// </summary>
public enum PurchaseFeatureSource
{
	Store,
	Multiplier_Wheel
}
