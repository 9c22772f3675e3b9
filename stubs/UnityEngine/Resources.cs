// Stand-in for the Unity engine's UnityEngine.Resources: the prefab that the host registered under
// a path, else a TextAsset read from the Resources folder beside the program.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path)
		{
			Object asset = Engine.Resource(path);
			if (asset != null)
			{
				return asset;
			}
			foreach (string ending in new[] { ".json", ".txt", "" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ending);
				if (File.Exists(file))
				{
					TextAsset text = new TextAsset(File.ReadAllText(file));
					text.name = Path.GetFileNameWithoutExtension(file);
					return text;
				}
			}
			return null;
		}

		public static ResourceRequest LoadAsync(string path)
		{
			return new ResourceRequest(Load(path));
		}

		public static Object[] LoadAll(string path)
		{
			return Engine.ResourcesIn(path).ToArray();
		}

		/// <summary>Every object of the type in the scene, inactive ones too.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			return Engine.Components(type, true).ToArray();
		}
	}
}
