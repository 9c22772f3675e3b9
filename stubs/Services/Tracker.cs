// Plain stand-in for the analytics SDK's tracker (not rebuilt): it keeps and logs the event names
// registered with it.
using System.Collections.Generic;
using UnityEngine;

public class Tracker
{
	public readonly List<string> events = new List<string>();

	public void AddEvent(string eventName)
	{
		events.Add(eventName);
		Debug.Log("Tracker: event " + eventName);
	}
}
