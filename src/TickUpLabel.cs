using System;
using UnityEngine;

/// <summary>
/// A number label that counts to a value over tickTime seconds.
/// </summary>
public class TickUpLabel : MonoBehaviour
{
	public enum TickOptions
	{
		TickUpOnly,
		TickTo
	}

	public UILabel label;
	public float tickTime = 1f;
	public decimal shownValue;

	private decimal from;
	private decimal target;
	private string format = "#,##0";
	private float elapsed = -1f;

	/// <summary>
	/// TickUpOnly counts up from 0; TickTo goes from the value shown now.
	/// </summary>
	public void TickTo(decimal value, string format, TickOptions options)
	{
		this.format = format;
		from = options == TickOptions.TickUpOnly ? 0 : shownValue;
		target = value;
		elapsed = 0f;
		Show(from);
	}

	public void SetText(decimal value)
	{
		elapsed = -1f;
		Show(value);
	}

	void Update()
	{
		if (elapsed < 0f)
		{
			return;
		}
		elapsed += Time.deltaTime;
		float t = tickTime > 0f ? Mathf.Clamp01(elapsed / tickTime) : 1f;
		Show(t >= 1f ? target : Math.Round(from + (target - from) * (decimal)t));
		if (t >= 1f)
		{
			elapsed = -1f;
		}
	}

	private void Show(decimal value)
	{
		shownValue = value;
		label.text = value.ToString(format);
	}
}
