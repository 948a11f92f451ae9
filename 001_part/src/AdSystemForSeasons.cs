/*
 * Builds an ad profile name from the platform, store and a static no-ads flag, and requests that
 * profile from AdSystem. Start requests the profile, subscribes to session pause and resume and to
 * internal banner touches, then shows the banner. set_ads_disabled changes the flag and requests
 * the profile again so the change takes effect at once. Pause saves a logoff time, and resume may
 * show the default interstitial.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class AdSystemForSeasons : MonoBehaviour
{
	[NonSerialized]
	public static string DEFAULT_INTERSTITIAL = "default";

	[NonSerialized]
	public static string DEFAULT_BANNER = "default";

	[NonSerialized]
	public static string MORE_GAMES_INTERSTITIAL = "more_games";

	[NonSerialized]
	private static bool s_ads_disabled;

	public AdSystemForSeasons()
	{
	}

	public virtual void Start()
	{
		if (Debug.isDebugBuild)
		{
			DebugManager.LogLevel = LogLevel.LogVerbose;
		}
		AdSystemForSeasons.refresh_ad_profile();
		SessionManager.OnApplicationResumeEvent += new Action<bool>(this.on_application_resume);
		SessionManager.OnApplicationPauseEvent += new Action<bool>(this.on_application_pause);
		InternalBanner.OnTouchedBannerEvent += new Action<AppType>(this.on_internal_banner_touched);
		AdSystem.show_banner();
	}

	public static void refresh_ad_profile()
	{
		// Suffixes are added in order: platform, then store variant, then .NoAds. For example, an
		// unlocked Amazon build with ads disabled gives the base name plus
		// ".AmazonUnlocked.NoAds". Any other platform keeps only the base name, plus .NoAds when
		// ads are disabled.
		string profile_name = "CoinDozerSeasons";
		if (Platforms.platform == Platform.ANDROID)
		{
			if (!Platforms.IsAmazon)
			{
				profile_name += ".GooglePlay";
			}
			else
			{
				profile_name += ".Amazon";
				if (Platforms.IsAmazonUnlocked)
				{
					profile_name += "Unlocked";
				}
			}
		}
		else if (Platforms.platform == Platform.IOS_IPHONE)
		{
			profile_name += ".iPhone";
		}
		else if (Platforms.platform == Platform.IOS_IPAD)
		{
			profile_name += ".iPad";
		}
		if (AdSystemForSeasons.s_ads_disabled)
		{
			profile_name += ".NoAds";
		}
		AdSystem.request_profile(profile_name);
	}

	private void on_application_pause(bool session_ending)
	{
		// Stores the current local time under the logoff_time key.
		TimeUtility.save_date_with_key("logoff_time", DateTime.Now);
	}

	public virtual void on_application_resume(bool new_session_started)
	{
		if (GameState.should_show_game_launch())
		{
			AdSystem.show_interstitial(AdSystemForSeasons.DEFAULT_INTERSTITIAL);
		}
	}

	public static void set_ads_disabled(bool status)
	{
		AdSystemForSeasons.s_ads_disabled = status;
		// Requesting again straight away applies the .NoAds suffix without waiting for another
		// Start.
		AdSystemForSeasons.refresh_ad_profile();
	}

	private void on_internal_banner_touched(AppType data)
	{
		if (!NetworkStateManager.isConnected)
		{
			PopupMessage.show(PopupMessage.PopupType.NETWORK_REQUIRED, "Internet Connection \n Required");
		}
	}
}
