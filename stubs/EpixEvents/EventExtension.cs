// Replacement for the EpixEvents library's EventExtension, written from its callers: listeners by
// dispatcher and event name, matched by their target and method.
using System;
using System.Collections.Generic;
using Com.EpixCode.Util.Events.EpixEvents;

public static class EventExtension
{
	class Listener
	{
		public object owner;
		public string name;
		public object dispatcher;
		public Action<EventObject> method;
		public int priority;

		public bool Matches(object aObject, string aEvent, object aDispatcher, Action<EventObject> aMethod)
		{
			return owner == aObject && name == aEvent && dispatcher == aDispatcher && method.Target == aMethod.Target && method.Method == aMethod.Method;
		}
	}

	static readonly List<Listener> listeners = new List<Listener>();

	public static void AddEventListener(this object aObject, string aEvent, object aDispatcher, Action<EventObject> aMethod, int aPriority = 1)
	{
		if (!listeners.Exists(l => l.Matches(aObject, aEvent, aDispatcher, aMethod)))
		{
			listeners.Add(new Listener { owner = aObject, name = aEvent, dispatcher = aDispatcher, method = aMethod, priority = aPriority });
		}
	}

	public static void RemoveEventListener(this object aObject, string aEvent, object aDispatcher, Action<EventObject> aMethod)
	{
		listeners.RemoveAll(l => l.Matches(aObject, aEvent, aDispatcher, aMethod));
	}

	/// <summary>Calls each listener of that dispatcher and name, the highest priority first.</summary>
	public static void DispatchEvent(this object aObject, string aEvent)
	{
		List<Listener> called = listeners.FindAll(l => l.dispatcher == aObject && l.name == aEvent);
		called.Sort((a, b) => b.priority.CompareTo(a.priority));
		foreach (Listener listener in called)
		{
			listener.method(new EventObject(aEvent, aObject));
		}
	}
}
