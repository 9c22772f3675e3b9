using System;
using System.Collections;

/// <summary>
/// What a feature hands the multiplier wheel: its texts, the amount to multiply and its handlers.
/// </summary>
public class MultiplierWheelCallbackInterface
{
	public Func<string> GetLocalizedFeatureName { get; set; }
	public Func<string> GetLocalizedFeatureWin { get; set; }
	public Func<decimal> GetInitialMultiplierAmount { get; set; }
	public Action<Hashtable> HandleMultiplierClosed { get; set; }
	public Action<Hashtable> HandleMultiplierSpun { get; set; }
	public Func<bool> ShowCollectionDisplay { get; set; }

	public void Clear()
	{
		GetLocalizedFeatureName = null;
		GetLocalizedFeatureWin = null;
		GetInitialMultiplierAmount = null;
		HandleMultiplierClosed = null;
		HandleMultiplierSpun = null;
		ShowCollectionDisplay = null;
	}
}
