// Replacement for the NGUI UI library's UIButton, written from its callers: a disabled button
// (its collider off, where it has one) takes no clicks.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	[SerializeField]
	bool buttonEnabled = true;

	public bool isEnabled
	{
		get { return buttonEnabled && (gameObject.collider == null || gameObject.collider.enabled); }
		set
		{
			buttonEnabled = value;
			if (gameObject.collider != null)
			{
				gameObject.collider.enabled = value;
			}
		}
	}

	public virtual void OnPress(bool isPressed)
	{
	}
}
