// Stands in for the engine's iOS local notifications: the device keeps the scheduled ones in a list and prints each.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class LocalNotification
	{
		public DateTime fireDate;
		public string alertBody;
		public string alertAction;
	}

	public static class NotificationServices
	{
		static List<LocalNotification> s_scheduled = new List<LocalNotification>();

		public static LocalNotification[] scheduledLocalNotifications { get { return s_scheduled.ToArray(); } }

		public static void ScheduleLocalNotification(LocalNotification notification)
		{
			s_scheduled.Add(notification);
			Debug.Log("Notification scheduled for " + notification.fireDate.ToString("yyyy-MM-dd HH:mm:ss") + ": " + notification.alertBody + " [" + notification.alertAction + "]");
		}

		public static void CancelAllLocalNotifications()
		{
			s_scheduled.Clear();
		}
	}
}
