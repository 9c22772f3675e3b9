using UnityEngine;

/// <summary>
/// A short message ("+5") that shows for showTime seconds.
/// </summary>
public class WinMessage : MonoBehaviour
{
	public UILabel messageLabel;
	public float showTime = 2f;

	public void ShowMessage(string message)
	{
		messageLabel.text = message;
		NGUITools.SetActive(gameObject, true);
		CancelInvoke("Hide");
		Invoke("Hide", showTime);
	}

	private void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
