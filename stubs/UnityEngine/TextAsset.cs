// Stand-in for the Unity engine's UnityEngine.TextAsset: a text file loaded from Resources.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset(string content)
		{
			text = content;
		}

		public string text { get; private set; }
	}
}
