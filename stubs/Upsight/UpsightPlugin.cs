// Stands in for the Upsight (PlayHaven) SDK's iOS plugin: content placements, answered by message.
using UnityEngine;

public static class UpsightPlugin
{
	static string s_handler;
	static bool s_started;

	public static void set_callback_handler(string target) { s_handler = target; }
	public static void init(string secret, string token) { s_started = true; }
	public static void stop() { s_started = false; }

	// Caching loads quietly; a request to show plays the placement's content and reports it to the handler.
	public static void request(string placement, bool cache)
	{
		if (cache || s_handler == null) return;
		GameObject handler = GameObject.Find(s_handler);
		string message = "Upsight: " + placement;
		if (!s_started) { handler.SendMessage("failedToLoadInterstitial", message); return; }
		Debug.Log(message + " interstitial shown");
		handler.SendMessage("displayedInterstitial", message);
		handler.SendMessage("dismissedInterstitial", message);
	}
}
