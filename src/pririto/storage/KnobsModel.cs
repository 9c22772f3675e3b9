using System.Collections;

namespace pririto.storage
{
	/// <summary>
	/// The server's "knobs": tunable settings by name.
	/// </summary>
	public class KnobsModel
	{
		public readonly IDictionary values;

		public KnobsModel(object data)
		{
			values = data as IDictionary;
		}
	}
}
