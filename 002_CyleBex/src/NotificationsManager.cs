using UnityEngine;
using Com.DraviTia.CoinDozer;


/// <summary>
/// Sits on the object holding the game's notifications. While enabled, it schedules each
/// schedulable one with the device when the app pauses, and cancels them all when it resumes.
/// </summary>
public class NotificationsManager : MonoBehaviourSingleton<NotificationsManager>
{
	private const string NOTIFICATIONS_ENABLED_KEY = "NotificationsManager::notifications_enabled";

	public bool NotificationsEnabled
	{
		get
		{
			return PlayerPrefs.GetInt(NOTIFICATIONS_ENABLED_KEY, 1) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(NOTIFICATIONS_ENABLED_KEY, value ? 1 : 0);
		}
	}

	void Awake()
	{
		Instance = this;
	}

	void OnApplicationPause(bool paused)
	{
		if (!paused)
		{
			NotificationServices.CancelAllLocalNotifications();
			return;
		}

		if (!NotificationsEnabled)
			return;

		foreach (Notification notification in gameObject.GetComponents<Notification>())
		{
			if (!notification.Schedulable)
				continue;

			LocalNotification local_notification = new LocalNotification();
			local_notification.fireDate = notification.FireTime;
			local_notification.alertBody = notification.AlertBodyText;
			local_notification.alertAction = notification.AlertActionText;
			NotificationServices.ScheduleLocalNotification(local_notification);
		}
	}
}
