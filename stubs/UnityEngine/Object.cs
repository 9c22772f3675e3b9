// Stand-in for the Unity engine's UnityEngine.Object: names, copies, destruction and the engine's
// "fake null" (a destroyed object compares equal to null and tests false).
using System;

namespace UnityEngine
{
	public class Object
	{
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Copy(original);
		}

		/// <summary>
		/// This does nothing here, so Engine.Reset destroys such an object with the rest, whereas
		/// Unity keeps it alive across a scene load.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static void Destroy(Object obj)
		{
			Engine.QueueDestroy(obj);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Component component in Engine.Components(type, false))
			{
				return component;
			}
			return null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.Components(type, false).ToArray();
		}

		public static implicit operator bool(Object exists)
		{
			return !ReferenceEquals(exists, null) && !exists.destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xMissing = !x;
			bool yMissing = !y;
			if (xMissing || yMissing)
			{
				return xMissing && yMissing;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}
	}
}
