/*
 * Routes named notifications to Unity components by reflection. AddObserver files a component
 * under a name, and PostNotification calls, on each component filed under that name, the instance
 * method of the same name that takes one Notification. One shared instance is made on first use of
 * DefaultCenter. Observers on inactive objects are skipped but stay registered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Observers by notification name: a post calls the observer's method of that name, with a
/// Notification, on each observer that is still alive and active.
/// </summary>
public class NotificationCenter
{
	private static NotificationCenter defaultCenter;
	private readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter
	{
		get
		{
			if (defaultCenter == null)
			{
				defaultCenter = new NotificationCenter();
			}
			return defaultCenter;
		}
	}

	public void AddObserver(Component observer, string name)
	{
		if (observer == null)
		{
			return;
		}
		if (!observers.ContainsKey(name))
		{
			observers[name] = new List<Component>();
		}
		if (!observers[name].Contains(observer))
		{
			observers[name].Add(observer);
		}
	}

	public void RemoveObserver(Component observer, string name)
	{
		if (observers.ContainsKey(name))
		{
			observers[name].Remove(observer);
		}
	}

	public void PostNotification(Component sender, string name)
	{
		PostNotification(sender, name, null);
	}

	public void PostNotification(Component sender, string name, Hashtable data)
	{
		if (!observers.ContainsKey(name))
		{
			return;
		}
		Notification notification = new Notification(sender, name, data);
		// Destroyed components compare equal to null in Unity, so they are pruned from the list
		// before the loop.
		observers[name].RemoveAll(observer => observer == null);
		// Loops over a copy, so an observer may add or remove observers for this name while it is
		// being called.
		foreach (Component observer in observers[name].ToArray())
		{
			if (observer == null || !observer.gameObject.activeInHierarchy)
			{
				continue;
			}
			// Only an instance method with exactly one Notification parameter matches; a component
			// without one is passed over with no error.
			MethodInfo method = observer.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(Notification) }, null);
			try
			{
				if (method != null)
				{
					method.Invoke(observer, new object[] { notification });
				}
			}
			catch (TargetInvocationException e)
			{
				// Invoke wraps an exception thrown by the observer's method, so the inner
				// exception is logged, and the remaining observers still get the notification.
				Debug.LogError(e.InnerException.GetType().Name + " in " + observer.GetType().Name + "." + name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
			}
		}
	}
}
