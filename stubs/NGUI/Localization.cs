// Replacement for the NGUI UI library's Localization, written from its callers: "key = value"
// lines of Resources/Localization/<language>.txt (English when the language has no file), with
// the project's fallback-text overloads.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization current;
	readonly Dictionary<string, string> texts = new Dictionary<string, string>();
	string language;

	public static Localization instance
	{
		get
		{
			if (current == null)
			{
				current = (Localization)FindObjectOfType(typeof(Localization));
			}
			if (current == null)
			{
				current = new GameObject("Localization").AddComponent<Localization>();
			}
			return current;
		}
	}

	public string currentLanguage
	{
		get
		{
			if (language == null)
			{
				currentLanguage = "English";
			}
			return language;
		}
		set
		{
			TextAsset file = Resources.Load("Localization/" + value) as TextAsset;
			if (file == null)
			{
				if (language != null)
				{
					return;
				}
				file = Resources.Load("Localization/English") as TextAsset;
				value = "English";
			}
			language = value;
			texts.Clear();
			foreach (string line in (file != null ? file.text : string.Empty).Split('\n'))
			{
				int equals = line.IndexOf('=');
				if (equals > 0 && !line.StartsWith("//"))
				{
					texts[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim().Replace("\\n", "\n");
				}
			}
		}
	}

	public string Get(string key, string fallback)
	{
		string text;
		if (currentLanguage != null && texts.TryGetValue(key, out text))
		{
			return text;
		}
		return fallback ?? key;
	}

	public static string Localize(string key)
	{
		return instance.Get(key, null);
	}

	public static string Localize(string key, string fallback)
	{
		return instance.Get(key, fallback);
	}
}
