/*
 * Shows queued window objects one at a time. Update activates the head of the queue; when
 * something deactivates it, the window leaves the queue and the next one is shown on a later
 * frame. The direct children are collected in Start only so active windows can be counted.
 */
using UnityEngine;
using System.Collections.Generic;

public class WindowsManager : MonoBehaviour
{
	public static WindowsManager Instance
	{
		get
		{
			if(mInstance == null)
			{
				mInstance = (WindowsManager)FindObjectOfType(typeof(WindowsManager));
			}
			return mInstance;
		}
	}
	
	private static WindowsManager mInstance = null;
	private GameObject[] windows;
	
	private GameObject currentWindow;
	List<GameObject> queuedWindows = new List<GameObject>();
	
	void Start()
	{
		windows = new GameObject[transform.childCount];
		
		for(int i = 0; i < transform.childCount; i++)
		{
			windows[i] = transform.GetChild(i).gameObject;
		}
	}
	
	void Update()
	{
		// After a close, currentWindow is null, which differs from the new head, so that window
		// gets shown. While the head is showing, the two match and nothing repeats.
		if(queuedWindows.Count > 0 && currentWindow != GetCurrentWindow)
		{
			currentWindow = queuedWindows[0];
			ShowWindow(currentWindow);
		}
		
		if(currentWindow != null && currentWindow.activeSelf == false)
		{
			Debug.Log("CURRENT WINDOW DEACTIVATED. CLOSING IT.");
			CloseCurrentWindow();
		}
	}
	
	public int GetActiveWindowsCount()
	{
		int numActive = 0;
		
		for(int i = 0; i < windows.Length; i++)
		{
			if(windows[i].activeSelf)
			{
				numActive++;
			}
		}
		
		return numActive;
	}
	
	public void AddToQueue(GameObject window)
	{
		queuedWindows.Add(window);
	}
	
	public void ShowWindow(GameObject window)
	{
		NGUITools.SetActive(window.gameObject, true);
	}
	
	public void CloseCurrentWindow()
	{	
		GetCurrentWindow.SetActive(false);
		queuedWindows.RemoveAt(0);
		currentWindow = null;
	}
	
	public GameObject GetCurrentWindow
	{
		get
		{
			GameObject window = null;
			if(queuedWindows.Count > 0)
				window = queuedWindows[0];
			
			return window;
		}
	}
	
}
