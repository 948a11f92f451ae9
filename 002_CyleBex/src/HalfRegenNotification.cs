using System;
using System.Collections;
using UnityEngine;
using Com.DraviTia.CoinDozer;

public class HalfRegenNotification : Notification 
{
	private const string NOTIFICATION_NAME = "You Have Coins";

	private const string NOTIFICATION_ALERT_ACTION_TEXT = "Play!";
	private const string NOTIFICATION_ALERT_TITLE_TEXT = "Coin Dozer Seasons";
	
	private RegenNotificationData m_notification_data = null;
	
	/// <summary>
	/// Must hold at least one entry once data is set; an empty array makes the index lookup throw.
	/// </summary>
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
			// DateTime.MinValue marks the case where no regen data was supplied.
			if(m_notification_data == null) 
				return DateTime.MinValue;
			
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
		// The text is chosen once for each data set and cached, so the body and ticker always
		// match.
		if(m_selected_alert_body == null)
		{
			int random_index = UnityEngine.Random.Range(0, m_random_alert_body_text.Length);
			m_selected_alert_body = m_random_alert_body_text[random_index];
			// {0} becomes the max regen amount and {1} becomes the game type. For example, max 30
			// and type "Classic" fill "{0} coins in {1}" as "30 coins in Classic".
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
			// Stale data is cleared first, so only data set during the SendMessage below counts.
			// SendMessage runs synchronously and the script is expected to call set_regen_data on
			// this object.
			m_notification_data = null;
			
			// Only when the A/B variable equals 2; any other value means this notification is
			// never scheduled.
			if(ABVariables.get_notify_at_half_coins() == 2)
			{
				SeasonsIAP.get_js_proxy().SendMessage( "calculate_half_regen", this);
			}
			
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
