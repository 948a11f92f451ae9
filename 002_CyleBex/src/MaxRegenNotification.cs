/*
 * Schedules a notification for when regenerating coins are full, using data sent back by a script
 * proxy. Reading Schedulable clears the data and sends calculate_regen to the proxy, which is
 * expected to call set_regen_data with a fresh RegenNotificationData. FireTime and the body text
 * then read that data, so Schedulable must be read before AlertBodyText or TickerText.
 */
using System;
using System.Collections;
using UnityEngine;
using Com.DraviTia.CoinDozer;

public class MaxRegenNotification : Notification 
{
	private const string NOTIFICATION_NAME = "Max Regen";

	private const string NOTIFICATION_ALERT_ACTION_TEXT = "Play!";
	private const string NOTIFICATION_ALERT_TITLE_TEXT = "Coin Dozer Seasons";
	
	private RegenNotificationData m_notification_data = null;

	[SerializeField] private string[] m_random_alert_body_text = null;
	private string m_selected_alert_body = null;
	
	//set in javascript
	public void set_regen_data(RegenNotificationData data)
	{
		this.m_notification_data = data;
		this.m_selected_alert_body = null;
	}
	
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
			if(m_notification_data == null) 
				return DateTime.MinValue;
			
			// Example: m_regen_minutes of 90 read at 10:00 gives 11:30 the same day.
			return DateTime.Now.AddMinutes(m_notification_data.m_regen_minutes);
		}
	}
	
	
	public override string AlertActionText
	{
		get
		{
			return NOTIFICATION_ALERT_ACTION_TEXT;
		}
	}
	
	private void update_alert_body_text()
	{
		// The chosen text is cached until set_regen_data clears it, so body and ticker match. {0}
		// becomes m_max_regen and {1} the game type; this needs a non-empty text array and data
		// already set.
		if(m_selected_alert_body == null)
		{
			int random_index = UnityEngine.Random.Range(0, m_random_alert_body_text.Length);
			m_selected_alert_body = m_random_alert_body_text[random_index];
			m_selected_alert_body = m_selected_alert_body.Replace("{0}", m_notification_data.m_max_regen.ToString()).Replace("{1}", m_notification_data.m_game_type);
		}
	}

	public override string AlertBodyText
	{
		get
		{
			update_alert_body_text();
			return m_selected_alert_body;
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
			update_alert_body_text();
			return m_selected_alert_body;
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
			// Cleared first so that data from an earlier check cannot make this return true when
			// the proxy supplies nothing. The null test below relies on SendMessage running the
			// receiver before it returns.
			m_notification_data = null;
			SeasonsIAP.get_js_proxy().SendMessage( "calculate_regen", this);
			
			//if the data is null, javascript didn't provide it
			if(m_notification_data == null) 
			{
				return false;
			}
			
			return true;
		}
	}

	//this method is called when the app is launched from a notification only, passing in the
	//custom dictionary that is stored in the notification
	public override void process_notification(Hashtable custom_data)
	{}
}
