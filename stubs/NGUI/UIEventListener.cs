// Replacement for the NGUI UI library's UIEventListener, written from its callers: the OnClick
// message fires onClick, unless the object's button or collider is disabled.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}

	void OnClick()
	{
		UIButton button = GetComponent<UIButton>();
		if ((button != null && !button.isEnabled) || (gameObject.collider != null && !gameObject.collider.enabled))
		{
			return;
		}
		if (onClick != null)
		{
			onClick(gameObject);
		}
	}
}
