/*
 * Button that registers itself with UIButtonLogManager on Awake, so its object name becomes a
 * tracked event.
 */
using UnityEngine;

public class UIButtonLog : UIButton
{
	void Awake()
	{
		UIButtonLogManager.Register( this );
	}
	
	public override void OnPress(bool isPressed)
	{
	}
}
