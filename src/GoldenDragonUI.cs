/// <summary>
/// Golden Dragon's feature: when an orb has come into focus, the scatter payout message shows the
/// centre orb's multiplier.
/// </summary>
public class GoldenDragonUI : MonoSingleton<GoldenDragonUI>
{
	public GoldenDragonOrb centerOrb;
	public int focusedOrbs;

	public void OnFocusComplete()
	{
		focusedOrbs++;
		GoldenDragonMultiplierMessage.setupEffect(centerOrb.multiplier);
		GoldenDragonMultiplierMessage.showVFX();
	}
}
