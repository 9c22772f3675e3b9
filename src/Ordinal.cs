using UnityEngine;

/// <summary>
/// The ordinal suffix of a number: 1st, 2nd, 3rd, 4th, 11th, 21st.
/// </summary>
public class Ordinal : MonoBehaviour
{
	public UILabel label;

	public void SetOrdinalString(int number)
	{
		int lastTwo = number % 100;
		string suffix = "th";
		if (lastTwo < 11 || lastTwo > 13)
		{
			switch (number % 10)
			{
				case 1:
					suffix = "st";
					break;
				case 2:
					suffix = "nd";
					break;
				case 3:
					suffix = "rd";
					break;
			}
		}
		label.text = suffix;
	}
}
