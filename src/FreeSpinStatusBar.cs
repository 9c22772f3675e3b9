using UnityEngine;

/// <summary>
/// The free-spins HUD: spins left, total won, the 2x / 3x labels and the locked symbols.
/// spinHUDTween played forward hides it.
/// </summary>
public class FreeSpinStatusBar : MonoBehaviour
{
	public FreeSpinLockedSymbolsIndicator freeSpinLockedSymbols;
	public GameObject freeSpinCoinDestination;
	public UITweener spinHUDTween;
	public UILabel spinsRemainingLabel;
	public TickUpLabel spinsTotalWonLabel;
	public UILabel freeSpin2XLabel;
	public UILabel freeSpin3XLabel;
}
