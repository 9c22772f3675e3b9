/*
 * Shows a scatter payout multiplier message through static delegates: callers invoke setupEffect
 * with a multiplier to set the texts, then showVFX or hideVFX to toggle the tween object. Each
 * instance subscribes in Awake and unsubscribes in OnDestroy, so every live instance responds.
 */
using UnityEngine;

/// <summary>
/// This will be responsible for spawning the Golden Dragon Scatter Effect message.
/// </summary>
public class GoldenDragonMultiplierMessage : MonoBehaviour {
	public GameObject effectRoot;
	public GameObject messageTween;
	public EasyFontTextMesh effectMessage;
	public EasyFontTextMesh glowEffectMessage;

	/// <summary>
	/// The empty lambdas mean invoking these with no subscribers does nothing instead of throwing a
	/// null reference.
	/// </summary>
	public static System.Action<decimal> setupEffect = (a) => {  };
	public static System.Action showVFX = () => {  };
	public static System.Action hideVFX = () => {  };

	public void showEffect()
	{
		effectRoot.SetActive(true);
	}

	private void Awake()
	{
		setupEffect += onSetup;
		showVFX += onShowEffect;
		hideVFX += onHideEffct;
	}

	private void OnDestroy()
	{
		setupEffect -= onSetup;
		showVFX -= onShowEffect;
		hideVFX -= onHideEffct;
	}

	private void onSetup(decimal value)
	{
		// A value of 12.6 shows "x13", but zero formats to an empty string, giving just "x".
		effectMessage.Text = "x" + value.ToString("#");	//Round to the nearest whole.
		glowEffectMessage.Text = "SCATTER PAYOUT!";
	}

	private void onShowEffect()
	{
		messageTween.SetActive(true);
	}

	private void onHideEffct()
	{
		messageTween.SetActive(false);
	}
}
