using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A queue of the other popups: a window shows when none of those it showed is still up; the
/// others wait, the highest priority first.
/// </summary>
public class OtherWindowsManager : MonoSingletonSelfGenerating<OtherWindowsManager>
{
	private readonly List<KeyValuePair<GameObject, int>> queued = new List<KeyValuePair<GameObject, int>>();
	private readonly List<GameObject> open = new List<GameObject>();

	public int DebugGetQueuedWindowsCount()
	{
		return queued.Count;
	}

	public int DebugGetActiveWindowsCount()
	{
		open.RemoveAll(window => window == null || !window.activeInHierarchy);
		return open.Count;
	}

	public void ShowWindow(GameObject window)
	{
		ShowWindow(window, 0);
	}

	public void ShowWindow(GameObject window, int priority)
	{
		if (DebugGetActiveWindowsCount() > 0)
		{
			int at = queued.FindIndex(entry => entry.Value < priority);
			queued.Insert(at < 0 ? queued.Count : at, new KeyValuePair<GameObject, int>(window, priority));
			return;
		}
		open.Add(window);
		NGUITools.SetActive(window, true);
	}

	void Update()
	{
		if (queued.Count > 0 && DebugGetActiveWindowsCount() == 0)
		{
			GameObject next = queued[0].Key;
			queued.RemoveAt(0);
			ShowWindow(next, 0);
		}
	}
}
