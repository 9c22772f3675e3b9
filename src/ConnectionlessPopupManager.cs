using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Popup windows of the scene, shown one at a time: a window enabled while another is up waits in
/// a queue, the highest priority first, and shows when the one that is up is closed (deactivated).
/// </summary>
public static class ConnectionlessPopupManager
{
	private class Queued
	{
		public GameObject window;
		public int priority;
	}

	private static readonly List<Queued> queue = new List<Queued>();
	private static GameObject showing;
	private static QueueRunner runner;

	/// <summary>
	/// Shows the window holding T now, or, when queueIfBusy and another popup is up, queues it.
	/// </summary>
	public static void EnableWindow<T>(int priority = 0, bool queueIfBusy = false) where T : Component
	{
		T window = GetWindow<T>();
		if (window == null)
		{
			Debug.LogError("No " + typeof(T).Name + " popup in the scene");
			return;
		}
		if (runner == null)
		{
			runner = new GameObject("ConnectionlessPopupManager").AddComponent<QueueRunner>();
		}
		if (queueIfBusy && showing != null && showing.activeInHierarchy)
		{
			Queued entry = new Queued { window = window.gameObject, priority = priority };
			int at = queue.FindIndex(q => q.priority < priority);
			queue.Insert(at < 0 ? queue.Count : at, entry);
			return;
		}
		Show(window.gameObject);
	}

	/// <summary>
	/// The scene's window of type T, shown or not; null when the scene has none.
	/// </summary>
	public static T GetWindow<T>() where T : Component
	{
		Object[] windows = Resources.FindObjectsOfTypeAll(typeof(T));
		return windows.Length > 0 ? (T)windows[0] : null;
	}

	private static void Show(GameObject window)
	{
		showing = window;
		NGUITools.SetActive(window, true);
	}

	private class QueueRunner : MonoBehaviour
	{
		void Update()
		{
			if ((showing == null || !showing.activeInHierarchy) && queue.Count > 0)
			{
				GameObject next = queue[0].window;
				queue.RemoveAt(0);
				Show(next);
			}
		}
	}
}
