// Stands in for the InMobi SDK's iOS plugin: interstitials answered by message, and one banner.
using UnityEngine;

public static class InMobiPlugin
{
	static string s_handler;
	static bool s_interstitial_started, s_banner_started, s_banner, s_banner_visible;

	public static void set_callback_handler(string target) { s_handler = target; }
	public static void init_interstitial(string app_id) { s_interstitial_started = true; }
	public static void init_banner(string app_id) { s_banner_started = true; }
	public static void stop() { s_interstitial_started = false; }

	// Caching loads quietly; a request to show plays the ad and reports it to the handler.
	public static void request_interstitial(bool cache)
	{
		if (cache || s_handler == null) return;
		GameObject handler = GameObject.Find(s_handler);
		string message = "InMobi: default";
		if (!s_interstitial_started) { handler.SendMessage("failedToLoadInterstitial", message); return; }
		Debug.Log(message + " interstitial shown");
		handler.SendMessage("displayedInterstitial", message);
		handler.SendMessage("dismissedInterstitial", message);
	}

	public static void create_banner(int refresh_seconds, int position) { s_banner = s_banner_started; }
	public static void destroy_banner() { set_banner_visible(false); s_banner = false; }
	public static void refresh_banner() { if (s_banner_visible) Debug.Log("InMobi: next banner"); }

	public static void set_banner_visible(bool visible)
	{
		visible &= s_banner;
		if (visible != s_banner_visible) Debug.Log("InMobi: banner " + (visible ? "shown" : "hidden"));
		s_banner_visible = visible;
	}
}
