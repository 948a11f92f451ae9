using UnityEngine;


/// <summary>
/// This class keeps track of all the notification objects and
/// determines when and if a notification should be scheduled
/// with theOS.
/// </summary>
public class NotificationManager : MonoBehaviour
{
	public void Awake()
	{
		init();
	}

	private void init()
	{
		// Keeps this object alive across scene loads.
		GameObject.DontDestroyOnLoad(this);

		NotificationsManager notifications_manager = NotificationsManager.Instance;

		//check to see if notification setting changed from options menu
		if (PlayerPrefs.GetInt("NotificationsManager::notifications_enabled", -1) == -1)
		{
			int toggleOn = PlayerPrefs.GetInt("Notifications::on", 1);//Player Has not interacted with options menu yet, use default notification On state

			if (toggleOn == 0)
				NotificationsManager.Instance.NotificationsEnabled = false;
			else
				NotificationsManager.Instance.NotificationsEnabled = true;
		}
	}
}
