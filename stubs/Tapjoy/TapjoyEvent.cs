// Stands in for the Tapjoy SDK's Unity plugin: a placement event that reports its content and shows it.
using UnityEngine;

public class TapjoyEvent
{
	// What one completed video pays into the balance.
	public const int VIDEO_POINTS = 10;

	string m_name;
	ITapjoyEvent m_callback;
	bool m_auto_present = true;

	public TapjoyEvent(string name, ITapjoyEvent callback) { m_name = name; m_callback = callback; }

	public void EnableAutoPresent(bool auto_present) { m_auto_present = auto_present; }

	// The content is a video, there whenever the plugin is connected.
	public void Send()
	{
		m_callback.SendEventSucceeded(this, TapjoyPlugin.s_connected);
		if (TapjoyPlugin.s_connected && m_auto_present) Show();
	}

	public void Show()
	{
		m_callback.ContentDidAppear(this);
		Debug.Log("Tapjoy: " + m_name + " video played");
		TapjoyPlugin.CreditTapPoints(VIDEO_POINTS);
		m_callback.ContentDidDisappear(this);
		TapjoyPlugin.CloseView(TapjoyViewType.VIDEO_AD);
	}
}

public class TapjoyEventRequest
{
}
