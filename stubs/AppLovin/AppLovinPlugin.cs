// Stands in for the AppLovin SDK's iOS plugin: it starts; no placement of this game shows its ads.
using UnityEngine;

public static class AppLovinPlugin
{
	static bool s_started;

	public static void init() { if (!s_started) Debug.Log("AppLovin: started"); s_started = true; }
}
