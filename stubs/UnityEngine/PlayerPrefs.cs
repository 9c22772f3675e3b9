// Stand-in for the Unity engine's UnityEngine.PlayerPrefs: kept in
// Application.persistentDataPath/PlayerPrefs.json, read at first use and written on Save.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(FilePath))
					{
						using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(FilePath)))
						{
							foreach (JsonProperty property in document.RootElement.EnumerateObject())
							{
								values[property.Name] = property.Value.ValueKind == JsonValueKind.Number ? (object)property.Value.GetInt32() : property.Value.GetString();
							}
						}
					}
				}
				return values;
			}
		}

		/// <summary>
		/// Engine.Reset calls this, which drops any value set since the last Save, whereas Unity
		/// keeps unsaved values in memory and writes them when the application quits.
		/// </summary>
		internal static void Unload()
		{
			values = null;
		}

		public static string GetString(string key, string defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
		}
	}
}
