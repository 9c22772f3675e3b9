using System.Collections;
using System.Collections.Generic;
using System.IO;
using MiniJSON;
using UnityEngine;

/// <summary>
/// JSON dictionaries saved as files under Application.persistentDataPath, or shipped in Resources.
/// </summary>
public class DataStoring
{
	private static string FilePath(string path)
	{
		return Path.Combine(Application.persistentDataPath, path + ".json");
	}

	public void SaveData(Dictionary<string, object> data, string path)
	{
		File.WriteAllText(FilePath(path), Json.Serialize(data));
	}

	/// <summary>
	/// What SaveData saved under the path, or null when nothing was.
	/// </summary>
	public IDictionary LoadData(string path)
	{
		return File.Exists(FilePath(path)) ? Json.Deserialize(File.ReadAllText(FilePath(path))) as IDictionary : null;
	}

	/// <summary>
	/// The JSON dictionary shipped in Resources under the path, or null when there is none.
	/// </summary>
	public IDictionary LoadFromResources(string path)
	{
		TextAsset file = Resources.Load(path) as TextAsset;
		return file != null ? Json.Deserialize(file.text) as IDictionary : null;
	}
}
