// Replacement for the MiniJSON library, written from its callers: JSON objects become
// Dictionary<string, object>, arrays List<object>, numbers long or double. It hands the parsing on
// to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		/// <summary>The value of the text, or null when it is not JSON.</summary>
		public static object Deserialize(string json)
		{
			try
			{
				// A null text throws ArgumentNullException here, which the catch lets through,
				// unlike MiniJSON, which returns null for it.
				using (JsonDocument document = JsonDocument.Parse(json))
				{
					return Read(document.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object Read(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> table = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						table[property.Name] = Read(property.Value);
					}
					return table;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
					{
						list.Add(Read(item));
					}
					return list;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long whole;
					return element.TryGetInt64(out whole) ? (object)whole : element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		public static string Serialize(object obj)
		{
			StringBuilder text = new StringBuilder();
			Write(obj, text);
			return text.ToString();
		}

		static void Write(object value, StringBuilder text)
		{
			if (value == null)
			{
				text.Append("null");
			}
			else if (value is string || value is char || value is Enum)
			{
				text.Append(JsonSerializer.Serialize(value.ToString()));
			}
			else if (value is bool)
			{
				text.Append((bool)value ? "true" : "false");
			}
			else if (value is DateTime)
			{
				// A DateTime is written as an ISO 8601 round-trip string, while MiniJSON has no
				// such case and writes the value's ToString text.
				text.Append(JsonSerializer.Serialize(((DateTime)value).ToString("o", CultureInfo.InvariantCulture)));
			}
			else if (value is IDictionary)
			{
				text.Append('{');
				bool first = true;
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					text.Append(first ? "" : ",");
					first = false;
					Write(entry.Key.ToString(), text);
					text.Append(':');
					Write(entry.Value, text);
				}
				text.Append('}');
			}
			else if (value is IEnumerable)
			{
				text.Append('[');
				bool first = true;
				foreach (object item in (IEnumerable)value)
				{
					text.Append(first ? "" : ",");
					first = false;
					Write(item, text);
				}
				text.Append(']');
			}
			else if (value is IConvertible)
			{
				text.Append(((IConvertible)value).ToString(CultureInfo.InvariantCulture));
			}
			else
			{
				Write(value.ToString(), text);
			}
		}
	}
}
