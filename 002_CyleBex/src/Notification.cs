using System;
using System.Collections;
using UnityEngine;

namespace Com.DraviTia.CoinDozer
{
	/// <summary>
	/// A notification the NotificationsManager on the same object schedules with the device
	/// when the app pauses. Schedulable is read first: it may fetch the data the others read.
	/// </summary>
	public abstract class Notification : MonoBehaviour
	{
		public abstract string Name { get; }
		public abstract DateTime FireTime { get; }
		public abstract string AlertActionText { get; }
		public abstract string AlertBodyText { get; }
		public abstract string AlertTitleText { get; }
		public abstract string TickerText { get; }
		public abstract Hashtable CustomData { get; }
		public abstract bool Schedulable { get; }

		public abstract void process_notification(Hashtable custom_data);
	}
}
