// Stand-in for the Unity engine's UnityEngine.Component: a part attached to a GameObject.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return owner.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return owner.GetComponent(type);
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return owner.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			return owner.GetComponentsInChildren<T>(includeInactive);
		}
	}
}
