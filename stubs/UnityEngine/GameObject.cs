// Stand-in for the Unity engine's UnityEngine.GameObject: a scene object with its components,
// its active flag, its tag and messages sent by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true;
		internal bool sceneRoot;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool joinScene)
		{
			this.name = name;
			Transform t = new Transform();
			t.owner = this;
			components.Add(t);
			transform = t;
			if (joinScene)
			{
				Engine.AddRoot(this);
			}
		}

		public Transform transform { get; private set; }

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return self; }
		}

		public bool activeInHierarchy
		{
			get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool InScene
		{
			get { return transform.Root.gameObject.sceneRoot; }
		}

		internal bool Live
		{
			get { return !destroyed && InScene && activeInHierarchy; }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public void SetActive(bool value)
		{
			if (self != value)
			{
				Engine.Change(this, () => self = value);
			}
		}

		public T GetComponent<T>() where T : Component
		{
			return GetComponent(typeof(T)) as T;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component component in components)
			{
				if (type.IsInstanceOfType(component) && !component.destroyed)
				{
					return component;
				}
			}
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			return components.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : null;
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			Engine.Collect(this, type, includeInactive, found);
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)c);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(required.requiredComponent) == null)
				{
					AddComponent(required.requiredComponent);
				}
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			component.owner = this;
			components.Add(component);
			Engine.Added(component);
			return component;
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy && !destroyed)
			{
				foreach (Component component in components.ToArray())
				{
					if (component is MonoBehaviour && !component.destroyed)
					{
						received |= Engine.Call(component, methodName, value, value != null);
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
			}
		}

		/// <summary>
		/// This stub returns the first live object with that tag in scene order, or null when none
		/// has it, even for a tag that is not defined, whereas Unity throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.FindTagged(tag);
		}
	}
}
