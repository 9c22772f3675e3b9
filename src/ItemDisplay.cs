using UnityEngine;

/// <summary>
/// The icon and amount of a store item.
/// </summary>
public class ItemDisplay : MonoBehaviour
{
	public UISprite icon;
	public UILabel amountLabel;

	/// <summary>
	/// The icon of a kind and size, e.g. "credits_3".
	/// </summary>
	public void SetSprite(Consumable type, int scale)
	{
		icon.spriteName = type + "_" + scale;
	}

	public void SetValue(string value)
	{
		amountLabel.text = value;
	}

	public void Show()
	{
		NGUITools.SetActive(gameObject, true);
	}

	public void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
