/*
 * Shows a single wheel wedge: SetWedge writes the amount label and colours or switches to the
 * jackpot sprite, and stores the angle SpinnableWheelManager turns the wheel to for this wedge,
 * plus the highlight angle.
 */
using UnityEngine;

public class WheelWedgeData : MonoBehaviour
{
	public UILabel amountLabel;
	public UISprite wedgeSprite;
	public UISprite wedgeFrame;
	public UISprite wedgeJackpot;
	public float angle;
    public float highlightAngle;
    private string textFormat = "{0:#,##0}";

	public void SetWedge( float amount, string uniqueName, Color textColor, Color effectColor, Color wColor, Color wFrameColor, float inAngle, float inHighlightAngle, string inTextFormat = "{0:#,##0}" )
	{
        // A whole amount drops ".0" from the format: 2 with "{0:0.0}\nX" becomes "{0:0}\nX",
        // showing "2", while 1.5 keeps one decimal.
        if (!amount.ToString(System.Globalization.CultureInfo.InvariantCulture).Contains(".") && inTextFormat.Contains("."))
        {
            textFormat = inTextFormat.Replace(".0", string.Empty);
        }
        else
        {
            textFormat = inTextFormat;
        }
        // The name "Jackpot" becomes the label text, but the label is then disabled below.
        if(uniqueName == "Jackpot")
        {
            amountLabel.text = uniqueName;   
        }
        else
        {
        	amountLabel.text = string.Format(textFormat, amount);
        }
		// Any named preset shows only the jackpot sprite, and its colours are not applied.
		if (!string.IsNullOrEmpty( uniqueName ))
		{
			wedgeSprite.enabled = false;
			wedgeFrame.enabled = false;
			wedgeJackpot.enabled = true;
			if (uniqueName == "Jackpot")
			{
				amountLabel.enabled = false;
			}
		}
		else
		{
			amountLabel.color = textColor;
			amountLabel.effectColor = effectColor;
			wedgeSprite.color = wColor;
			wedgeFrame.color = wFrameColor;
			wedgeSprite.enabled = true;
			wedgeFrame.enabled = true;
			wedgeJackpot.enabled = false;
			amountLabel.enabled = true;
		}
		
		// SpinnableWheelManager reads this angle as the spin target for the wedge.
		angle = inAngle;
		this.highlightAngle = inHighlightAngle;
	}
}
