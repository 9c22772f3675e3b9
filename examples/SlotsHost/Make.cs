// Helpers that make scene objects and prefabs the way the engine's editor would, with the
// inspector's references set.
using System.Reflection;
using UnityEngine;

namespace SlotsHost
{
	public static class Make
	{
		public static GameObject Object(string name, GameObject parent = null, bool active = true)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
			{
				go.transform.parent = parent.transform;
			}
			go.SetActive(active);
			return go;
		}

		public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
		{
			return Object(name, parent, active).AddComponent<T>();
		}

		public static UILabel Label(string name, GameObject parent, string text = "", bool active = true)
		{
			UILabel label = Add<UILabel>(name, parent, active);
			label.text = text;
			return label;
		}

		public static UISprite Sprite(string name, GameObject parent, string spriteName, bool active = true)
		{
			UISprite sprite = Add<UISprite>(name, parent, active);
			sprite.spriteName = spriteName;
			return sprite;
		}

		/// <summary>A clickable object: a collider and a button.</summary>
		public static GameObject Button(string name, GameObject parent, bool active = true)
		{
			GameObject go = Object(name, parent, active);
			go.AddComponent<Collider>();
			go.AddComponent<UIButton>();
			return go;
		}

		public static AudioClip Clip(string name)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			return clip;
		}

		/// <summary>Sets a serialized field, private ones too, as the inspector does.</summary>
		public static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
		}

		/// <summary>A prefab registered under a Resources path.</summary>
		public static GameObject Resource(string path, GameObject prefab)
		{
			Engine.Register(path, prefab);
			return prefab;
		}
	}
}
