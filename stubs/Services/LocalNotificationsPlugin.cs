// Plain stand-in for the native local-notification plugin (iOS / Android, not rebuilt): it keeps
// and logs the scheduled reminders.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace pririto.plugins
{
	public static class LocalNotificationsPlugin
	{
		public static readonly List<KeyValuePair<NotificationType, DateTime>> scheduled = new List<KeyValuePair<NotificationType, DateTime>>();

		public static void KillNotification(NotificationType type)
		{
			scheduled.RemoveAll(n => n.Key == type);
			Debug.Log("LocalNotifications: cancelled " + type);
		}

		public static void PostNotification(NotificationType type, DateTime fireDate, string title, string sound)
		{
			scheduled.Add(new KeyValuePair<NotificationType, DateTime>(type, fireDate));
			Debug.Log("LocalNotifications: " + type + " at " + fireDate.ToString("u"));
		}
	}
}
