using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// The shipped settings, read from Resources/data/config.
/// </summary>
public class AppConfig
{
	public string gameName;
	public string gamePathName;
	public string ResourcesDataPath;
	private Dictionary<string, object> keys;
	private string supportEmail;
	private string vipSupportEmail;
	private int vipSpend;

	public static AppConfig Load()
	{
		TextAsset file = (TextAsset)Resources.Load("data/config");
		JsonDictionary data = new JsonDictionary(Json.Deserialize(file.text) as IDictionary);
		AppConfig config = new AppConfig();
		config.gameName = data.getString("gameName", string.Empty);
		config.gamePathName = data.getString("gamePathName", string.Empty);
		config.ResourcesDataPath = data.getString("resourcesDataPath", string.Empty);
		config.keys = data.getData()["keys"] as Dictionary<string, object>;
		config.supportEmail = data.getString("supportEmail", string.Empty);
		config.vipSupportEmail = data.getString("vipSupportEmail", string.Empty);
		config.vipSpend = data.getInt("vipSpend", 0);
		return config;
	}

	/// <summary>
	/// The configured id for a key name, e.g. the product id of "noAdsUpgrade"; null when none is set.
	/// </summary>
	public string Key(string name)
	{
		object value;
		return keys.TryGetValue(name, out value) ? value.ToString() : null;
	}

	/// <summary>
	/// Players who spent vipSpend or more write to the VIP address.
	/// </summary>
	public string GetSupportEmail(int totalPurchase)
	{
		return totalPurchase >= vipSpend ? vipSupportEmail : supportEmail;
	}
}
