// Stand-in for the Unity engine's player loop, which the real engine keeps to itself: the scene's
// roots, the messages in Unity's order (Awake, OnEnable, Start, Update, LateUpdate, OnDisable,
// OnDestroy), coroutines, Invoke, copies of objects, destruction at the end of the frame, resources
// registered by the host, and one call that runs a frame and one that empties the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame here advances Time.time by exactly this step, so Wait(1f) runs 30 frames,
		/// whereas Unity measures deltaTime from how long each frame really took.
		/// </summary>
		public const float FrameTime = 1f / 30f;

		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Pending> invokes = new List<Pending>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool loading;
		static int frameCount;

		/// <summary>Called each frame after the coroutines (GoKit's tweens run on it).</summary>
		public static event Action Updating;

		public static IList<GameObject> Roots
		{
			get { return roots.AsReadOnly(); }
		}

		/// <summary>Objects made until EndLoad get no messages, as a scene that is still loading.</summary>
		public static void BeginLoad()
		{
			loading = true;
		}

		public static void EndLoad()
		{
			loading = false;
			foreach (GameObject root in roots.ToArray())
			{
				foreach (GameObject go in Subtree(root))
				{
					if (go.Live)
					{
						Activate(go);
					}
				}
			}
		}

		/// <summary>A prefab: an object outside the scene that gets no messages until it is copied.</summary>
		public static GameObject Prefab(string name)
		{
			return new GameObject(name, false);
		}

		public static void Register(string path, Object asset)
		{
			resources[path] = asset;
		}

		internal static Object Resource(string path)
		{
			Object asset;
			resources.TryGetValue(path, out asset);
			return asset;
		}

		internal static List<Object> ResourcesIn(string folder)
		{
			List<Object> found = new List<Object>();
			foreach (KeyValuePair<string, Object> entry in resources)
			{
				if (entry.Key.StartsWith(folder + "/"))
				{
					found.Add(entry.Value);
				}
			}
			return found;
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Frame();
			}
		}

		public static void Wait(float seconds)
		{
			Frames((int)Math.Ceiling(seconds / FrameTime - 0.001));
		}

		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			foreach (MonoBehaviour script in Scripts())
			{
				if (!script.started && Runs(script))
				{
					script.started = true;
					Call(script, "Start", null, false);
				}
			}
			foreach (MonoBehaviour script in Scripts())
			{
				if (script.started && Runs(script))
				{
					Call(script, "Update", null, false);
				}
			}
			RunInvokes();
			foreach (Routine routine in routines.ToArray())
			{
				if (!routine.endOfFrame && routines.Contains(routine) && (routine.wakeAt > 0f ? Time.time >= routine.wakeAt - 0.0001f : frameCount > routine.frame))
				{
					Step(routine);
				}
			}
			if (Updating != null)
			{
				Updating();
			}
			foreach (MonoBehaviour script in Scripts())
			{
				if (script.started && Runs(script))
				{
					Call(script, "LateUpdate", null, false);
				}
			}
			foreach (Routine routine in routines.ToArray())
			{
				if (routine.endOfFrame && routines.Contains(routine))
				{
					Step(routine);
				}
			}
			// Destruction here waits until the end-of-frame coroutines have run, so those
			// coroutines still see objects destroyed this frame, whereas Unity destroys them
			// before rendering, which comes ahead of WaitForEndOfFrame.
			foreach (Object obj in doomed.ToArray())
			{
				DestroyNow(obj);
			}
			doomed.Clear();
		}

		/// <summary>Empties the scene (with OnDisable and OnDestroy, as a scene change) and starts the
		/// clock, the resources and the saved preferences afresh.</summary>
		public static void Reset()
		{
			loading = false;
			foreach (GameObject root in roots.ToArray())
			{
				DestroyNow(root);
			}
			roots.Clear();
			routines.Clear();
			invokes.Clear();
			doomed.Clear();
			resources.Clear();
			Updating = null;
			Time.time = 0f;
			frameCount = 0;
			PlayerPrefs.Unload();
		}

		/// <summary>What the engine does when the player quits: the preferences are written.</summary>
		public static void Quit()
		{
			PlayerPrefs.Save();
		}

		static bool Runs(Behaviour script)
		{
			return !script.destroyed && script.enabled && script.owner.Live;
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject root in roots.ToArray())
			{
				foreach (GameObject go in Subtree(root))
				{
					if (go.Live)
					{
						foreach (Component component in go.components)
						{
							MonoBehaviour script = component as MonoBehaviour;
							if (script != null)
							{
								found.Add(script);
							}
						}
					}
				}
			}
			return found;
		}

		internal static IEnumerable<GameObject> Subtree(GameObject top)
		{
			yield return top;
			foreach (Transform child in top.transform.children.ToArray())
			{
				foreach (GameObject go in Subtree(child.gameObject))
				{
					yield return go;
				}
			}
		}

		internal static List<Component> Components(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			foreach (GameObject root in roots.ToArray())
			{
				Collect(root, type, includeInactive, found);
			}
			return found;
		}

		internal static void Collect(GameObject top, Type type, bool includeInactive, List<Component> found)
		{
			foreach (GameObject go in Subtree(top))
			{
				if (!go.destroyed && (includeInactive || go.activeInHierarchy))
				{
					foreach (Component component in go.components)
					{
						if (type.IsInstanceOfType(component) && !component.destroyed)
						{
							found.Add(component);
						}
					}
				}
			}
		}

		internal static GameObject FindTagged(string tag)
		{
			foreach (GameObject root in roots.ToArray())
			{
				foreach (GameObject go in Subtree(root))
				{
					if (go.tag == tag && go.Live)
					{
						return go;
					}
				}
			}
			return null;
		}

		internal static void AddRoot(GameObject go)
		{
			go.sceneRoot = true;
			roots.Add(go);
		}

		/// <summary>Runs a change of active flags or parents and sends the messages of every object
		/// that it switches on or off.</summary>
		internal static void Change(GameObject top, Action change)
		{
			List<GameObject> subtree = new List<GameObject>(Subtree(top));
			List<bool> before = subtree.ConvertAll(go => go.Live);
			change();
			for (int i = 0; i < subtree.Count; i++)
			{
				bool now = subtree[i].Live;
				if (now && !before[i])
				{
					Activate(subtree[i]);
				}
				else if (!now && before[i])
				{
					Deactivate(subtree[i]);
				}
			}
		}

		internal static void Reparent(Transform child, Transform parent)
		{
			for (Transform t = parent; t != null; t = t.parent)
			{
				if (t == child)
				{
					return;
				}
			}
			GameObject go = child.gameObject;
			Change(go, () =>
			{
				if (child.parent == null)
				{
					roots.Remove(go);
					go.sceneRoot = false;
				}
				child.Attach(parent);
				if (parent == null)
				{
					AddRoot(go);
				}
			});
		}

		internal static void Added(Component component)
		{
			if (!loading && component.owner.Live)
			{
				Wake(component);
			}
		}

		internal static void EnabledChanged(Behaviour behaviour)
		{
			if (loading || !behaviour.owner.Live || !behaviour.awoken)
			{
				return;
			}
			Call(behaviour, behaviour.enabled ? "OnEnable" : "OnDisable", null, false);
		}

		static void Activate(GameObject go)
		{
			if (loading)
			{
				return;
			}
			foreach (Component component in go.components.ToArray())
			{
				if (!go.Live)
				{
					return;
				}
				Wake(component);
			}
		}

		static void Wake(Component component)
		{
			if (component.destroyed)
			{
				return;
			}
			if (!component.awoken)
			{
				component.awoken = true;
				Call(component, "Awake", null, false);
			}
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null && behaviour.enabled && behaviour.owner.Live)
			{
				Call(behaviour, "OnEnable", null, false);
			}
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component component in go.components.ToArray())
			{
				Behaviour behaviour = component as Behaviour;
				if (behaviour != null && behaviour.awoken && behaviour.enabled && !behaviour.destroyed)
				{
					Call(behaviour, "OnDisable", null, false);
				}
			}
			routines.RemoveAll(r => r.owner.owner == go);
		}

		/// <summary>Calls a method of that name (public or not, the most derived one) with no
		/// argument or with one; true when the component has one. An exception is logged, as the
		/// engine does.</summary>
		internal static bool Call(Component target, string methodName, object value, bool hasValue)
		{
			MethodInfo method = Method(target.GetType(), methodName, hasValue);
			if (method == null)
			{
				return false;
			}
			try
			{
				method.Invoke(target, method.GetParameters().Length == 1 ? new object[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + " in " + target.GetType().Name + "." + methodName + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
			}
			return true;
		}

		internal static MethodInfo Method(Type type, string methodName, bool hasValue)
		{
			string key = type.FullName + ":" + methodName + ":" + hasValue;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int count = method.GetParameters().Length;
					if (method.Name == methodName && (count == 0 || (count == 1 && hasValue)) && (found == null || count == 1))
					{
						found = method;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		// ---- coroutines ----

		class Routine
		{
			public MonoBehaviour owner;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public float wakeAt;
			public int frame;
			public bool endOfFrame;
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			if (!owner.owner.Live)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return;
			}
			Routine routine = new Routine();
			routine.owner = owner;
			routine.stack.Push(body);
			routines.Add(routine);
			Step(routine);
		}

		internal static void StopRoutines(MonoBehaviour owner, string methodName)
		{
			routines.RemoveAll(r => r.owner == owner && r.stack.ToArray()[r.stack.Count - 1].GetType().Name.StartsWith("<" + methodName + ">"));
		}

		static void Step(Routine routine)
		{
			routine.wakeAt = 0f;
			routine.endOfFrame = false;
			while (routine.stack.Count > 0)
			{
				IEnumerator top = routine.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e.GetType().Name + " in a coroutine of " + routine.owner.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
					routines.Remove(routine);
					return;
				}
				if (!routines.Contains(routine))
				{
					return;
				}
				if (!more)
				{
					routine.stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator)
				{
					routine.stack.Push((IEnumerator)current);
					continue;
				}
				WaitForSeconds seconds = current as WaitForSeconds;
				if (seconds != null)
				{
					routine.wakeAt = Time.time + seconds.seconds;
				}
				routine.endOfFrame = current is WaitForEndOfFrame;
				routine.frame = frameCount;
				return;
			}
			routines.Remove(routine);
		}

		// ---- Invoke ----

		class Pending
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
			public float repeat;
		}

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
		{
			invokes.Add(new Pending { owner = owner, method = methodName, at = Time.time + time, repeat = repeatRate });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string methodName)
		{
			invokes.RemoveAll(p => p.owner == owner && (methodName == null || p.method == methodName));
		}

		static void RunInvokes()
		{
			foreach (Pending pending in invokes.ToArray())
			{
				if (!invokes.Contains(pending) || Time.time < pending.at - 0.0001f)
				{
					continue;
				}
				if (pending.repeat > 0f)
				{
					pending.at += pending.repeat;
				}
				else
				{
					invokes.Remove(pending);
				}
				if (pending.owner.destroyed)
				{
					invokes.Remove(pending);
					continue;
				}
				Call(pending.owner, pending.method, null, false);
			}
		}

		// ---- destruction ----

		internal static void QueueDestroy(Object obj)
		{
			if (obj && !doomed.Contains(obj))
			{
				doomed.Add(obj);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (!obj)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.Live)
				{
					foreach (GameObject each in Subtree(go))
					{
						if (each.Live)
						{
							Deactivate(each);
						}
					}
				}
				foreach (GameObject each in Subtree(go))
				{
					foreach (Component component in each.components.ToArray())
					{
						Forget(component);
					}
					each.destroyed = true;
				}
				if (go.transform.parent == null)
				{
					roots.Remove(go);
				}
				else
				{
					go.transform.Attach(null);
				}
				return;
			}
			Component part = (Component)obj;
			Behaviour behaviour = part as Behaviour;
			if (behaviour != null && behaviour.awoken && behaviour.enabled && part.owner.Live)
			{
				Call(behaviour, "OnDisable", null, false);
			}
			Forget(part);
			part.owner.components.Remove(part);
		}

		static void Forget(Component component)
		{
			if (component.awoken)
			{
				Call(component, "OnDestroy", null, false);
			}
			component.destroyed = true;
			routines.RemoveAll(r => r.owner == component);
			invokes.RemoveAll(p => p.owner == component);
		}

		// ---- copies ----

		/// <summary>Copies a GameObject with its children and components. Serialized fields are
		/// copied (public ones and [SerializeField] ones); a reference to an object inside the
		/// original points at that object's copy.</summary>
		internal static Object Copy(Object original)
		{
			Component part = original as Component;
			GameObject source = part != null ? part.owner : original as GameObject;
			if (source == null)
			{
				// Anything that is neither a GameObject nor a Component is returned as it is here,
				// whereas Unity's Instantiate makes a new copy of any Object.
				return original;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, pair.Key.GetType(), typeof(Component), map);
				}
			}
			AddRoot(copy);
			if (!loading && copy.Live)
			{
				foreach (GameObject go in Subtree(copy))
				{
					if (go.Live)
					{
						Activate(go);
					}
				}
			}
			return part != null ? map[part] : copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			// The copy keeps the source's name here, whereas Unity's Instantiate adds "(Clone)" to
			// the name of the top object it copies.
			GameObject copy = new GameObject(source.name, false);
			copy.self = source.self;
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			Transform from = source.transform;
			Transform to = copy.transform;
			map[from] = to;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			to.Attach(parent);
			foreach (Component component in source.components)
			{
				if (!(component is Transform) && !component.destroyed)
				{
					Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
					clone.owner = copy;
					copy.components.Add(clone);
					map[component] = clone;
				}
			}
			foreach (Transform child in from.children)
			{
				CopyTree(child.gameObject, to, map);
			}
			return copy;
		}

		static void CopyFields(object from, object to, Type type, Type stop, Dictionary<Object, Object> map)
		{
			for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = (field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && !field.IsDefined(typeof(NonSerializedAttribute), false);
					if (serialized && !typeof(Delegate).IsAssignableFrom(field.FieldType))
					{
						object value;
						if (CopyValue(field.GetValue(from), field.FieldType, map, out value))
						{
							field.SetValue(to, value);
						}
					}
				}
			}
		}

		static bool CopyValue(object value, Type type, Dictionary<Object, Object> map, out object copy)
		{
			copy = value;
			if (value == null || type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal))
			{
				return true;
			}
			Object unityObject = value as Object;
			if (unityObject != null)
			{
				Object mapped;
				if (map.TryGetValue(unityObject, out mapped))
				{
					copy = mapped;
				}
				return true;
			}
			if (type.IsArray)
			{
				Array source = (Array)value;
				Array array = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
				{
					object element;
					CopyValue(source.GetValue(i), type.GetElementType(), map, out element);
					array.SetValue(element, i);
				}
				copy = array;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					object element;
					CopyValue(item, type.GetGenericArguments()[0], map, out element);
					list.Add(element);
				}
				copy = list;
				return true;
			}
			if (type.IsValueType)
			{
				return true;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && value.GetType() == type && !type.FullName.StartsWith("System."))
			{
				copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, type, typeof(object), map);
				return true;
			}
			return false;
		}
	}
}
