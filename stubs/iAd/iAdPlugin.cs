// Stands in for Apple's iAd through the studio's iOS plugin: one banner at the top or bottom of the screen.
using UnityEngine;

public static class iAdPlugin
{
	static bool s_started, s_banner, s_visible;
	static string s_position;

	public static void init() { s_started = true; }
	public static void create_banner(int refresh_seconds, int position) { s_banner = s_started; s_position = position == 1 ? "top" : "bottom"; }
	public static void destroy_banner() { set_visible(false); s_banner = false; }
	public static void refresh_banner() { if (s_visible) Debug.Log("iAd: next banner"); }

	public static void set_visible(bool visible)
	{
		visible &= s_banner;
		if (visible != s_visible) Debug.Log("iAd: banner " + (visible ? "shown at the " + s_position : "hidden"));
		s_visible = visible;
	}
}
