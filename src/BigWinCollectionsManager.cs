/*
 * Keeps, for each slot machine, six big-win thresholds and the largest big win the player has
 * recorded, stored as JSON in PlayerPrefs. Awake runs loadDataFromPrefs once per process and
 * chooses a path: generate thresholds from store credit pricing, load the saved JSON, or convert
 * an older comma-separated format. Each path then saves the JSON form. Wins arrive through the
 * static saveWin action, and only a higher win is kept. The static getters read the shared lists
 * and dictionaries, so loading must finish before they give machine-specific results.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using System;

public class BigWinCollectionsManager : MonoBehaviour
{
	/// <summary>
	/// PlayerPrefs key for the best win per machine: JSON in the current format, name,value pairs
	/// in the older one.
	/// </summary>
	public const string BWC_BigWins_KEY = "PREFS_BigWinCollectionsData_KEY";
	/// <summary>
	/// PlayerPrefs key for the thresholds: JSON of encoded items in the current format, seven
	/// comma-separated fields per machine in the older one.
	/// </summary>
	public const string BWC_Thresholds_KEY = "PREFS_BigWinCollectionsGeneratedData_KEY";
	/// <summary>
	/// Marker key that SaveDataV2 always writes as 2; its presence selects the JSON loading path.
	/// </summary>
	private const string BWC_CONVERTED = "BWC_Conv";

	public static Dictionary<string, decimal> machineNameToCollectedNumber = new Dictionary<string, decimal>();
	public static string lastMachineName = string.Empty;

	/// <summary>
	/// Starts as an empty delegate, so invoking it before any manager subscribes does nothing.
	/// </summary>
	public static Action<string> showCollectionInfo = delegate { };

	public static Action<string, decimal> saveWin = delegate { };

	/// <summary>
	/// Two views of the same items: the list is searched by the getters, and the dictionary guards
	/// against adding a machine twice.
	/// </summary>
	private static List<BigWinCollectionDataItem> collectionDataList = new List<BigWinCollectionDataItem>();
	private static Dictionary<string, BigWinCollectionDataItem> nameToData = new Dictionary<string, BigWinCollectionDataItem>();

	/// <summary>
	/// Set once the first Awake has loaded, so later instances still subscribe but do not reload.
	/// </summary>
	public static bool isReady = false;

	/// <summary>
	/// CreateDataV2 multiplies one of these by the base credit amount, chosen by level index modulo
	/// the table length.
	/// </summary>
	private static float[] baseVal = {
		0.005f,  0.0075f, 0.01f,  0.0125f,
		0.0175f, 0.025f,  0.0375f,0.05f,
		0.0625f, 0.075f,  0.0875f,0.1f,
		0.125f,  0.175f,  0.2f,   0.225f,
		0.25f,   0.3f,    0.35f,  0.375f,
		0.4f,    0.45f,   0.5f,   1.25f,
		2.5f,    3.75f,   5f,    12.5f,
		25f,     37.5f,   50f
	};

	/// <summary>
	/// Multipliers between consecutive thresholds, used in rotation by CalculateValues.
	/// </summary>
	private static int[] baseMul = {
		2,
		3,
		4,
		5
	};

	private void Awake()
	{
		showCollectionInfo += OnShowBigWinCollectionInfo;
		saveWin += OnSaveBigWin;
		// A rebuilt level list triggers regeneration, which adds thresholds for machines that have
		// none yet.
		LevelManager.onRebuildLevelList += checkForMissingMachines;

		if (!isReady)
		{
			loadDataFromPrefs();
			isReady = true;
		}
	}

	private void OnDestroy()
	{
		showCollectionInfo -= OnShowBigWinCollectionInfo;
		saveWin -= OnSaveBigWin;
		LevelManager.onRebuildLevelList -= checkForMissingMachines;
	}

	/// <summary>
	/// Builds thresholds for every level from the first package returned for the first credits
	/// price point. Names already in nameToData keep their existing item.
	/// </summary>
	private static void CreateDataV2() {
		StoreContent.StoreItem smallestCreditPackage = StoreController.GetNearestPackagesToPrice(Consumable.credits, StoreController.GetAvailablePricePoints(Consumable.credits)[0])[0];
		decimal baseAmount = smallestCreditPackage.Credits;

		for (int i = 0; i < LevelManager.Instance.levels.Length; i++) {
			// Example: level 2 with a base of 1000 credits gives 0.01 × 1000 = 10 as the first
			// threshold, with multiplier index 2.
			decimal bigWinStat = ((decimal)baseVal[i % baseVal.Length]) * baseAmount;
			var values = CalcValues(bigWinStat, i % baseMul.Length);
			
			string machineName = LevelManager.Instance.levels[i].levelName;
			string machinePrettyName = LevelManager.Instance.levels[i].displayName;
			BigWinCollectionDataItem item = new BigWinCollectionDataItem(machinePrettyName, machineName, values);
			if (!collectionDataList.Contains(item)) {
				collectionDataList.Add(item);
			} 
			if (!nameToData.ContainsKey(machineName)) {
				nameToData.Add(machineName, item);
			}
		}
	}

	/// <summary>
	/// Reads the JSON thresholds, replacing any item already held under the same name, and then
	/// reads the best wins. An empty thresholds string returns before any wins are read.
	/// </summary>
	private static void LoadDataV2() {
		string originalStr = PlayerPrefs.GetString(BWC_Thresholds_KEY, string.Empty);
		if (string.IsNullOrEmpty(originalStr))
		{
			return;
		}

		Dictionary<string, object> dict = MiniJSON.Json.Deserialize(originalStr) as Dictionary<string, object>;

		foreach (var kvp in dict) {
			BigWinCollectionDataItem item = new BigWinCollectionDataItem(findPrettyNameFor(kvp.Key), kvp.Key, kvp.Value as string);
			if (!collectionDataList.Contains(item)) {
				collectionDataList.Add(item);
			} 
			if (!nameToData.ContainsKey(kvp.Key)) {
				nameToData.Add(kvp.Key, item);
			} else {
				nameToData[kvp.Key] = item;
			}
		}

		string dictStr = PlayerPrefs.GetString(BWC_BigWins_KEY, string.Empty);
		if (string.IsNullOrEmpty(dictStr)) { 
			return;
		}

		Dictionary<string, object> collectedDict = MiniJSON.Json.Deserialize(dictStr) as Dictionary<string, object>;

		// Values are parsed from their string form with NumberStyles.Any, whatever type the JSON
		// parser produced.
		foreach (var kvp in collectedDict)
		{
			if (machineNameToCollectedNumber.ContainsKey(kvp.Key))
			{
				machineNameToCollectedNumber[kvp.Key] = decimal.Parse(kvp.Value.ToString(), NumberStyles.Any);
			}
			else
			{
				machineNameToCollectedNumber.Add(kvp.Key, decimal.Parse(kvp.Value.ToString(), NumberStyles.Any));
			}
		}
	}

	/// <summary>
	/// Writes the marker, the best wins and the encoded thresholds, then flushes PlayerPrefs.
	/// </summary>
	private static void SaveDataV2()
	{
		PlayerPrefs.SetInt(BWC_CONVERTED, 2);
		PlayerPrefs.SetString(BWC_BigWins_KEY, MiniJSON.Json.Serialize(machineNameToCollectedNumber));

		Dictionary<string, string> data = new Dictionary<string, string>();
		foreach (var kvp in nameToData) {
			data.Add(kvp.Key, kvp.Value.Encode());
		}
		PlayerPrefs.SetString(BWC_Thresholds_KEY, MiniJSON.Json.Serialize(data));
		PlayerPrefs.Save();
	}

	private static void loadDataFromPrefs()
	{
		// The wins dictionary is replaced, but the threshold list and dictionary are not cleared,
		// so reloading keeps items already present.
		machineNameToCollectedNumber = new Dictionary<string, decimal>();
		bool isConverted = PlayerPrefs.HasKey(BWC_CONVERTED);
		bool milestonesArentCreated = !PlayerPrefs.HasKey(BWC_Thresholds_KEY);
		if (milestonesArentCreated) {
			CreateDataV2();
			SaveDataV2();
		} else if (isConverted) {
			LoadDataV2();
			SaveDataV2();
		} else {
			// Older format: wins are stored as name,value,name,value, so the loop steps by two.
			string dictStr = PlayerPrefs.GetString(BWC_BigWins_KEY, string.Empty);
			if (!string.IsNullOrEmpty(dictStr))
			{
				string[] keyValue = dictStr.Split(',');
				for (int i = 0; i < keyValue.Length; i += 2)
				{
                    decimal theValue =decimal.Parse(keyValue[i + 1], NumberStyles.Any);
					if (!machineNameToCollectedNumber.ContainsKey(keyValue[i]))
					{
						machineNameToCollectedNumber.Add(keyValue[i], theValue);
					}
				}
			}
            string lifeTimeStr = PlayerPrefs.GetString(BWC_Thresholds_KEY, string.Empty);
            string[] lifeTime = lifeTimeStr.Split(',');
            // Each older threshold record is seven fields, a name followed by six values; the
            // record number (index / 7) becomes the multiplier index.
            for (int lifeTimeIndex = 0; lifeTimeIndex < lifeTime.Length; lifeTimeIndex += 7)
            {
                if (nameToData.ContainsKey(lifeTime[lifeTimeIndex])) {
                    continue;
                }
                var arr = new[] {
                    lifeTime[lifeTimeIndex], 
                    lifeTime[lifeTimeIndex+1], 
                    lifeTime[lifeTimeIndex+2], 
                    lifeTime[lifeTimeIndex+3], 
                    lifeTime[lifeTimeIndex+4], 
                    lifeTime[lifeTimeIndex+5], 
                    lifeTime[lifeTimeIndex+6], 
                };

                // A machine with no recorded win is compared as 0.
                decimal[] values = ConvertPreviousValues(arr, machineNameToCollectedNumber.ContainsKey(arr[0]) ? machineNameToCollectedNumber[arr[0]] : 0, lifeTimeIndex / 7);
                List<object> curValues = new List<object>();
                foreach (var value in values) {
                    curValues.Add(value);
                }
                collectionDataList.Add(new BigWinCollectionDataItem(findPrettyNameFor(lifeTime[lifeTimeIndex]), lifeTime[lifeTimeIndex], curValues));
                nameToData.Add(lifeTime[lifeTimeIndex], collectionDataList[collectionDataList.Count - 1]);
            }

            // Fills in levels that had no older record, then saves everything in the JSON format.
            checkForMissingMachines();
        }
    }

	/// <summary>
	/// Boxes the computed values as objects, the form the item constructor accepts here.
	/// </summary>
	private static List<object> CalcValues(decimal basePrize, int multiplierIndex) {

		decimal[] values = CalculateValues(basePrize, multiplierIndex);

		List<object> curValues = new List<object>();
		foreach (var value in values) {
			curValues.Add(value);
		}
		return curValues;
	}

	/// <summary>
	/// Each threshold is the previous one times the next multiplier in rotation. Example: base 10
	/// with index 1 gives 10, 30, 120, 600, 1200, 3600.
	/// </summary>
	private static decimal[] CalculateValues (decimal basePrize, int multiplierIndex) {
		decimal[] values = new decimal[6];
		values[0] = basePrize;
		// Decremented so that the pre-increment in the loop uses the given index for the first
		// step.
		multiplierIndex--;
		for (int i = 1; i < values.Length; i++) {
			values[i] = values[i - 1] * baseMul[++multiplierIndex % baseMul.Length];
		}
		return values;
	}

	/// <summary>
	/// Rebuilds an older record from its first threshold. If the stored best win had reached an old
	/// tier, it moves to the new threshold of that same tier. Example: old thresholds 10, 50, …
	/// with a best win of 60 reach tier 1; with multiplier index 1 the win becomes 30.
	/// </summary>
	private static decimal[] ConvertPreviousValues(string[] prevValues, decimal biggestWin, int multiplierIndex) {
		int theStart = 1;
		// For this game, the first old threshold is divided by 15 before it is compared and
		// regenerated.
		if (SlotsApp.getGame() == GlobalGameNames.GameNames.RIBBITS) {
			prevValues[theStart]= (decimal.Parse(prevValues[theStart], NumberStyles.Any) / 15).ToString();
		}
		decimal[] values = new decimal[6];
		int biggestWinIndex = -1;
		for (int i = 0; i < values.Length; i++) {
			values[i] = decimal.Parse(prevValues[i+theStart], NumberStyles.Any);
			// Takes the last tier whose threshold is at or below the win, which is the highest
			// tier reached when the thresholds rise.
			if (biggestWin >= values[i]) {
				biggestWinIndex = i;
			}
		}
		string machineName = prevValues[0];
		values = CalculateValues(decimal.Parse(prevValues[theStart], NumberStyles.Any), multiplierIndex);
		
		// The win is only rewritten when the machine already has an entry.
		if (biggestWinIndex > -1) {
			decimal theNewLargestStat = values[biggestWinIndex];
			if (machineNameToCollectedNumber.ContainsKey(machineName))
			{
				machineNameToCollectedNumber[machineName] = theNewLargestStat;
			}
		}
		return values;
	}
	
	public static void reloadData() {
		loadDataFromPrefs();
	}

	private static void checkForMissingMachines()
	{
		CreateDataV2();
		SaveDataV2();
	}

	/// <summary>
	/// Falls back to a descriptive message when no level has this name.
	/// </summary>
	private static string findPrettyNameFor(string machineName)
	{
		foreach (var i in LevelManager.Instance.levels)
		{
			if (i.levelName == machineName)
			{
				return i.displayName;
			}
		}
		return "Could not find Level Definition with name: " + machineName;
	}

	private void OnShowBigWinCollectionInfo(string machineName)
	{
		lastMachineName = machineName;
		// Stores the machine name first; the info window reads it from lastMachineName.
		ConnectionlessPopupManager.EnableWindow<BigWinCollectionInfoWindow>(128, true);
	}

	/// <summary>
	/// Records a win only if it is the machine's first or is higher than the stored one; then it
	/// saves and refreshes the sidebar. An empty name is ignored.
	/// </summary>
	private void OnSaveBigWin(string machineName, decimal bigWinValue)
	{
		if (machineName.Length < 1) {
			return;
		}
		bool shouldSave = true;

		if (machineNameToCollectedNumber.ContainsKey(machineName))
		{
			if (bigWinValue > machineNameToCollectedNumber[machineName])
			{
				machineNameToCollectedNumber[machineName] = bigWinValue;
			}
			else
			{
				shouldSave = false;
			}
		}
		else
		{
			machineNameToCollectedNumber.Add(machineName, bigWinValue);
		}

		if (shouldSave) {
			SaveDataV2();

			BigWinCollectionInGameSideBar.refresh.Invoke ();
		}
	}

	public static string getPrettyNameForMachine(string machineName) {
		foreach (BigWinCollectionDataItem item in collectionDataList) {
			if (item.machineName == machineName) {
				return item.prettyName;
			}
		}
		return "NA";
	}

	public static List<decimal> getValuesForMachine(string machineName)
	{
		foreach (BigWinCollectionDataItem item in collectionDataList) {
			if (item.machineName == machineName)
			{
				return item.levelThresholds;
			}
		}
		// Default thresholds for a machine with no data.
		return new List<decimal>() { 1000, 10000, 30000, 100000, 1000000, 1000000000 };
	}

	/// <summary>
	/// Returns the index of the highest threshold the amount has reached, or -1 below the first.
	/// With the defaults, 500 gives -1, 5000 gives 0 and 2,000,000,000 gives 5.
	/// </summary>
	public static int getClosestLevelFromAmount(string machineName, decimal amount)
	{
		int i = 0;
		List<decimal> values = getValuesForMachine(machineName);
		int cnt = values.Count;
		for (i = 0; i < cnt; i++)
		{
			if (amount < values[i])
			{
				break;
			}
		}
		//At the very beginning
		if (i == 0 && amount < values[0])
		{
			return -1;
		}
		//If is at 0 -1 level amount
		if (i == 0)
		{
			return 0;
		}
		return i - 1;
	}

	/// <summary>
	/// The level must be a valid index into the threshold list; the -1 from
	/// getClosestLevelFromAmount is not one.
	/// </summary>
	public static decimal getMachineLevelAmount(string machineName, int level)
	{
		return getValuesForMachine(machineName)[level];
	}

	/// <summary>
	/// Returns 0 when no win has been recorded for the machine.
	/// </summary>
	public static decimal getLastSavedBigWin(string machineName)
	{
		decimal result = 0;
		if (machineNameToCollectedNumber.ContainsKey(machineName))
		{
			result = machineNameToCollectedNumber[machineName];
		}
		return result;
	}
}
