using System.Collections.Generic;

namespace pririto.storage
{
	/// <summary>
	/// The app's data by key, as the server last sent it.
	/// </summary>
	public class StorageManager
	{
		private readonly Dictionary<string, object> data = new Dictionary<string, object>();

		/// <summary>
		/// The stored data, or null when none is stored under the key.
		/// </summary>
		public object getData(string key)
		{
			object value;
			return data.TryGetValue(key, out value) ? value : null;
		}

		public void setData(string key, object value)
		{
			data[key] = value;
		}
	}
}
