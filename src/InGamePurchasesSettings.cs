using System.Collections.Generic;
using UnityEngine;

public class InGamePurchasesSettings{
	
	// Note: this method must be called from a gameobject that exists
	// in the hierarchy so that dynamic changes in the playerstate 
	// are observed correctly.
	public static List<string> GetInGamePurchases()
	{		
		// The no-ads upgrade is always included. The other ids are added only for the game that
		// matches.
		List<string> retValue = new List<string>();
		
		retValue.Add(App.Config.Key("noAdsUpgrade"));

		if (SlotsApp.getGame() == GlobalGameNames.GameNames.SLOTS_FAIRY_TALE)
		{
			retValue.Add("slots_fairy_tale_buyboth1");
		}
		if (SlotsApp.getGame() == GlobalGameNames.GameNames.SLOTS_POWER_SPIN)
		{
			retValue.Add("slots_powerspin_6");
			retValue.Add("slots_powerspin_7");
			retValue.Add("slots_powerspin_8");
		}
		return retValue;
	}
}
