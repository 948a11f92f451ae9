// Stands in for the Chartboost SDK's iOS plugin: interstitials and the more-apps page, answered by message.
using UnityEngine;

public static class ChartboostPlugin
{
	static string s_handler;
	static bool s_started;

	public static void set_callback_handler(string target) { s_handler = target; }
	public static void init(string app_id, string signature) { s_started = true; }
	public static void stop() { s_started = false; }

	// Caching loads quietly; a request to show plays the ad and reports it to the handler.
	public static void request(string location, bool cache)
	{
		if (cache || s_handler == null) return;
		GameObject handler = GameObject.Find(s_handler);
		string message = "Chartboost: " + location;
		if (!s_started) { handler.SendMessage("failedToLoadInterstitial", message); return; }
		Debug.Log(message + " interstitial shown");
		handler.SendMessage("displayedInterstitial", message);
		handler.SendMessage("dismissedInterstitial", message);
	}
}
