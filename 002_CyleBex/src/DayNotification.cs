/*
 * Builds a fixed daily reminder notification from two inspector fields. The fire time is a
 * serialized number of days after the moment FireTime is read. Body and ticker share one
 * serialized text, no custom data is attached, and it is always schedulable.
 */
using System;
using System.Collections;
using UnityEngine;
using Com.DraviTia.CoinDozer;

public class DayNotification : Notification 
{
	private const string NOTIFICATION_NAME = "Day Notification";
	
	private const string NOTIFICATION_ALERT_ACTION_TEXT = "Play!";
	private const string NOTIFICATION_ALERT_TITLE_TEXT = "Coin Dozer Seasons";

	[SerializeField] public int m_num_days_from_now = 1;
	[SerializeField] public string m_alert_body = "Your Coins have fully regenerated in all Machines! Use them now!";

	public override string Name 
	{
		get
		{
			return NOTIFICATION_NAME;
		}
	}
	
	public override System.DateTime FireTime
	{
		get
		{
			// Computed from the local clock on each read, so the moment of reading sets the
			// schedule. With the default of 1, a read at 20:00 gives 20:00 the next day; 0 gives
			// the present moment.
			return DateTime.Now.AddDays(m_num_days_from_now);
		}
	}
	
	public override string AlertActionText
	{
		get
		{
			return NOTIFICATION_ALERT_ACTION_TEXT;
		}
	}

	public override string AlertBodyText
	{
		get
		{
			return m_alert_body;
		}
	}

	public override string AlertTitleText
	{
		get
		{
			return NOTIFICATION_ALERT_TITLE_TEXT;
		}
	}

	public override string TickerText
	{
		get
		{
			return m_alert_body;
		}
	}
	
	public override Hashtable CustomData
	{
		get
		{
			return null;
		}
	}
	
	public override bool Schedulable
	{
		get
		{
			return true;
		}
	}

	//this method is called when the app is launched from a notification only, passing in the
	//custom dictionary that is embedded in the notification
	public override void process_notification (Hashtable custom_data)
	{}
}
