// Replacement for the NGUI 2 UI library's UICheckbox, written from its callers: a click checks it;
// with a radio root, the checkboxes under that root act as one group.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;
	public Transform radioButtonRoot;
	public GameObject checkSprite;

	void OnClick()
	{
		if (radioButtonRoot == null)
		{
			Set(!isChecked);
			return;
		}
		foreach (UICheckbox other in radioButtonRoot.gameObject.GetComponentsInChildren<UICheckbox>(true))
		{
			other.Set(other == this);
		}
	}

	void Set(bool state)
	{
		isChecked = state;
		if (checkSprite != null)
		{
			checkSprite.SetActive(state);
		}
	}
}
