using System.Globalization;
using UnityEngine;

/// <summary>
/// Sets the language of the texts from the system's language (English when the game has no texts
/// in it).
/// </summary>
public class SetLangugeFromOS : MonoBehaviour
{
	public void SetupLanguage()
	{
		CultureInfo culture = CultureInfo.CurrentUICulture;
		Localization.instance.currentLanguage = (culture.IsNeutralCulture ? culture : culture.Parent).EnglishName;
		Debug.Log("Language: " + Localization.instance.currentLanguage);
	}
}
