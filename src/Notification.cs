using System.Collections;
using UnityEngine;

/// <summary>
/// What an observer of NotificationCenter is called with.
/// </summary>
public class Notification
{
	public Component sender;
	public string name;
	public Hashtable data;

	public Notification(Component sender, string name, Hashtable data)
	{
		this.sender = sender;
		this.name = name;
		this.data = data;
	}
}
