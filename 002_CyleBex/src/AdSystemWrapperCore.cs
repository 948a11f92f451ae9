using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/* Ad System Wrapper Core
 * 
 * This script is a home for all ad provider information.
 * It also has information on banners and interstials started by the Ad System.
 * 
 * It used to be structured around a generic class that innate defined actions
 * including whether the provider was game, server, or third party.  In the
 * redesign I tried to follow suit, but the scripting was getting too complex
 * and old code snippets were being carried over that were already abstracted.
 * 
 * The class now has two core parts.  One is the collection of ad provider
 * data and banner and interstitial data with some misc infomration.
 * 
 * The other part of the class is the new "wrapping" which is now more like
 * composition than inheritance.  In the interest of speed, many ad providers
 * are wrapped already using specific plugins for Unity.  Instead of integrating
 * code that is already effectively microwrappered behind another interface it
 * makes more sense to define helper functions within the Ad System.
 * In this way ads can still be abstracted, the cost is the code won't be so
 * portable.  However given that ads are an evolving standard at the moment,
 * the speed to deliver ad code inside the game is greater than the benefit of
 * being thoroughly portable between games.  *In addition, the actual script
 * for making the ad calls can still be modular if abstraction is desired.
 */

/* struct RewardFailedInfo
 * This struct is being used to pass pertinent information about failed ad rewards
 */
public struct RewardFailedInfo
{
	public readonly string m_provider_name;
	public readonly string m_error_message;

	public RewardFailedInfo(string provider_name, string error_message)
	{
		m_provider_name = provider_name;
		m_error_message = error_message;
	}
}

/* class AdProviderInfo, class AdProvider
 * These are the main classes two classes used by AdSystemCore
 */
public class AdProviderInfo
{
	public Dictionary<string, string> m_ids;
	public string m_name = string.Empty;

	/* public AdProviderInfo()
   * Constructor for AdProviderInfo which assigns some default values to members
	 */
	public AdProviderInfo()
	{
		// m_name is set again here to the same default as its field initializer. Both leave it
		// empty, never null.
		m_name = string.Empty;
		m_ids = new Dictionary<string, string>();
	}
}

public class AdProvider
{
	public string m_provider;
	public int m_priority;
	public string m_placement_id;
	public string m_params;
}

/* class UtilityToolsAndroid
 * These are just some utility and uncategorized functions needed for Android
 */
public class UtilityToolsAndroid
{
	private static AndroidJavaObject _plugin;

	/// <summary>
	/// The plugin instance is fetched only on Android. On other platforms _plugin stays null, which
	/// is why openMarket checks the platform first.
	/// </summary>
	static UtilityToolsAndroid()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}

		// The AndroidJavaClass is disposed right after use. The AndroidJavaObject returned by
		// "instance" is kept for the life of the app.
		using (var pluginClass = new AndroidJavaClass("com.dalratec.UtilityToolsPlugin"))
		{
			_plugin = pluginClass.CallStatic<AndroidJavaObject>("instance");
		}
	}

	public static void openMarket(string packageName, bool isAmazon)
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}

		// The Java side expects the store choice as an int, 1 for Amazon and 0 otherwise, not as a
		// bool.
		_plugin.Call("OpenMarket", packageName, isAmazon ? 1 : 0);
	}
}

/// <summary>
/// Placeholder banner wrapper. Every method does nothing, so callers can use it wherever no banner
/// provider is set up.
/// </summary>
public class DefaultBannerWrapper
{
	public static void set_callback_handler(string target)
	{
	}

	public static void enable_sdk_logging()
	{
	}

	public static void enable_test_mode()
	{
	}

	public static void init()
	{
	}

	public static void init(string appId)
	{
	}

	public static void init(string publisherId, string appId)
	{
	}

	public static void create_banner(int refresh_frequency, AdSystemBannerPosition position)
	{
	}

	public static void create_banner(int refresh_frequency, AdSystemBannerPosition position, string placementId)
	{
	}

	public static void show_banner()
	{
	}

	public static void hide_banner()
	{
	}

	public static void refresh_banner()
	{
	}

	public static void destroy_banner()
	{
	}

	public static void create_platform_banner(Hashtable value_table)
	{
	}
}

/// <summary>
/// Placeholder interstitial wrapper. Every method does nothing, except request_interstitial, which
/// reports a failure shortly afterwards.
/// </summary>
public class DefaultInterstitialWrapper
{
	public static void set_callback_handler(string target)
	{
	}

	public static void enable_sdk_logging()
	{
	}

	public static void enable_test_mode()
	{
	}

	public static void init(string appId)
	{
	}

	public static void init(string secret, string token)
	{
	}

	public static void set_auto_cache_interstitials(bool cache)
	{
	}

	public static void add_auto_cache_placement(string placement)
	{
	}

	public static void request_interstitial(bool cache)
	{
		// Runs a 0.1-second coroutine that reports a load failure. Callers waiting on a load
		// result still get a reply, even though this wrapper never loads an ad.
		CoroutineManager.Instance.start_coroutine(new object(), "fake_load_fail", fake_load_fail());
	}

	public static void request_interstitial(string location, bool cache)
	{
		CoroutineManager.Instance.start_coroutine(new object(), "fake_load_fail", fake_load_fail());
	}

	/// <summary>
	/// Always false, so callers never try to show an interstitial from this wrapper.
	/// </summary>
	public static bool has_cached_interstitial()
	{
		return false;
	}

	public static bool has_cached_interstitial(string location)
	{
		return false;
	}

	public static void show_cached_interstitial()
	{
	}

	public static void back_button_pressed()
	{
	}

	public static void stop()
	{
	}

	public static void destroy()
	{
	}

	public static void unpaused()
	{
	}

	public static void create_platform_interstitial(Hashtable value_table)
	{
	}

	/// <summary>
	/// Waits briefly, then sends "failedToLoadInterstitial" with an empty provider string. If no
	/// GameObject named "AdSystem" exists at that moment, nothing is reported at all.
	/// </summary>
	private static IEnumerator fake_load_fail()
	{
		yield return new WaitForSeconds(0.1f);
		GameObject ad_system = GameObject.Find("AdSystem");
		if (ad_system != null)
		{
			ad_system.SendMessage("failedToLoadInterstitial", string.Empty);
		}
	}
}

public class AdColonyAdapter : AdWrapperBase, IInterstitial
{
	private const string ID_ADCOLONY = "AppID";
	private const string ZONE_ID_ADCOLONY = "ZoneID";
	private const string TEST_ZONE_ID_ADCOLONY = "TestZoneID";
	private const long TIMEOUT_MILLISECONDS = 10000L;
	private const string AD_SYSTEM_MANAGER_NAME = "AdSystem";

	private string m_zone_placement = string.Empty;

	/// <summary>
	/// The backing event is static, so subscribers are shared by every AdColonyAdapter instance and
	/// outlive any one of them.
	/// </summary>
	public static event AdSystemCore.RewardGrantedAction OnVideoCompletedEvent
	{
		add
		{
			s_on_video_completed_event += value;
		}
		remove
		{
			s_on_video_completed_event -= value;
		}
	}

	void IInterstitial.show(string placement_alias)
	{
		this.load_ad_internal(placement_alias);
	}

	void IInterstitial.cache(string placement_alias)
	{
	}

	void IInterstitial.unpaused()
	{
	}

	private IInterstitial ThisInterstitial
	{
		get { return this as IInterstitial; }
	}

	private GameObject AdSystemGameObject
	{
		get { return GameObject.Find(AD_SYSTEM_MANAGER_NAME); }
	}

	public override string get_identity()
	{
		return "AdColony";
	}

	public override void initialize(string callback_handler)
	{
		string app_id = AppIDs.AdColonyAppID;
		string zone_placement = AppIDs.AdColonyV4VZoneID;
		m_zone_placement = zone_placement;

		// The result handler is attached on every call to initialize and is never detached, not
		// even in shutdown. Calling initialize twice would grant the same reward twice.
		AdColony.OnV4VCResult += this.on_video_completed;

		// The configuration string sent to AdColony is "version:1.0," followed by the store. On
		// Amazon builds it becomes "version:1.0,store:Amazon".
		string configuration = "version:1.0,";
		if (Platforms.IsAmazon)
		{
			configuration += "store:Amazon";
		}
		else
		{
			configuration += "store:GooglePlay";
		}
		// Only the V4VC zone is registered, and load_ad_internal always shows that zone whatever
		// placement alias is passed in.
		AdColony.Configure(configuration, app_id, new string[]
		{
			zone_placement
		});
		SessionManager.OnApplicationResumeEvent += this.on_application_resume;
	}

	public override void shutdown()
	{
		SessionManager.OnApplicationResumeEvent -= this.on_application_resume;
	}

	public override void enable_test_mode()
	{
	}

	public override void create_platform_banner(Hashtable value_table)
	{
	}

	public override void create_platform_interstitial(Hashtable value_table)
	{
	}

	private void on_application_resume(bool new_session)
	{
	}

	/* private string provider_and_placement()
	 * This generates a providerName/placementID string for sending off to the AdSystemGameObject
	 */
	private string provider_and_placement()
	{
		// A fixed string; the placement passed to show is not included.
		return "AdColony: default";
	}
	
	/* private void on_video_completed(bool completed, string currency, int points_rewarded)
	 * This function is called when the V4VC video is completed and should invoke the s_on_video_completed_event.
   */
	private void on_video_completed(bool completed, string currency, int points_rewarded)
	{
		// "dismissedInterstitial" is sent on every result, completed or not, so the AdSystem can
		// close out the ad before any reward is handled.
		AdSystemGameObject.SendMessage("dismissedInterstitial", this.provider_and_placement());
		// A reward is granted only when the video completed and at least one handler is
		// subscribed. A skipped video only produces the dismissal message.
		if (completed && s_on_video_completed_event != null)
    {
      RewardGrantedInfo adInfo = new RewardGrantedInfo(
        "AdColony", 
        points_rewarded);
      // The handlers receive adInfo by ref, so they may change it. Each handler sees the changes
      // made by the ones before it.
      s_on_video_completed_event(ref adInfo);
		}
	}

	/* private void load_ad_internal(string placement)
	 * This function actually calls the ad system with a show function.
	 * All of the following are called internally to actually display ads for their respective offering.
	 */
	private void load_ad_internal(string placement)
	{
		// A false return from ShowV4VC is reported as a load failure. A true return reports
		// nothing here, because the result arrives later through on_video_completed.
		if (!AdColony.ShowV4VC(false, m_zone_placement))
		{
			AdSystemGameObject.SendMessage("failedToLoadInterstitial", this.provider_and_placement());
		}
	}

	private static event AdSystemCore.RewardGrantedAction s_on_video_completed_event;
}

public sealed class AppLovinAdapter : AdWrapperBase
{
	public override string get_identity()
	{
		return "AppLovin";
	}

	public override void initialize(string callback_handler)
	{
		GCAppLovin.init();
	}

	public override void shutdown()
	{
	}

	public override void enable_test_mode()
	{
	}

	public override void create_platform_banner(Hashtable value_table)
	{
	}

	public override void create_platform_interstitial(Hashtable value_table)
	{
	}
}
