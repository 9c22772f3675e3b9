/*
 * Shows one orb with a multiplier label and tweens its position and scale. Animate(true) plays
 * both tweens forward; when the scale tween finishes, it copies this sprite's color to
 * GoldenDragonUI's center orb and calls OnFocusComplete. Animate(false) plays them backward
 * without that callback.
 */
using UnityEngine;

public class GoldenDragonOrb : MonoBehaviour
{
	public GameObject target;

	public TweenPosition tweenPos;

	public TweenScale tweenScale;

	public UILabel multiplierLabel;

	public UISprite sprite;

	public int multiplier = 1;

	public Color effectColor = Color.cyan;

	public void SetUpLabel(int multiplier)
	{
		multiplierLabel.text = "x" + multiplier;
		this.multiplier = multiplier;
	}

	public void SetActive(bool isActive)
	{
		NGUITools.SetActive(target, isActive);
	}

	public void Animate(bool direction)
	{
		tweenScale.eventReceiver = gameObject;
		if (direction)
		{
			tweenScale.callWhenFinished = "OnTweenComplete";
		}
		else
		{
			tweenScale.callWhenFinished = string.Empty;
		}
		tweenPos.Play(direction);
		tweenScale.Play(direction);
	}

	private void OnTweenComplete()
	{
		MonoSingleton<GoldenDragonUI>.Instance.centerOrb.sprite.color = sprite.color;
		MonoSingleton<GoldenDragonUI>.Instance.OnFocusComplete();
	}
}
