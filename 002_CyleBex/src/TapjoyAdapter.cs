using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Tapjoy adapter for the offer wall and the video placement; caching is not supported.
/// </summary>
public class TapjoyAdapter : AdWrapperBase, ITapjoyEvent, IInterstitial
{
    private enum TapjoyAwardType
    {
        OFFERWALL,
        VIDEOAD
    }
    private const string KEY_TAPJOY = "AppID"; 
    private const string KEY_SECRET = "AppSecret";
    private const long TIMEOUT_MILLISECONDS = 10000;
    private static System.Action<int> s_on_tapjoy_points_awarded_event;
    private static System.Action<string, int> s_on_video_complete_event;
    private const string AD_SYSTEM_MANAGER_NAME = "AdSystem";
    private const string VIDEO_PLACEMENT = "video";
    private const string OFFER_WALL_PLACEMENT = "offer_wall";
    /// <summary>
    /// Static so the static points_loaded callback can tell which kind of ad produced the points;
    /// starts as OFFERWALL.
    /// </summary>
    private static TapjoyAwardType recent_award_type = TapjoyAwardType.OFFERWALL;

    public static event System.Action<int> OnTapjoyPointsAwardedEvent
    {
        add { s_on_tapjoy_points_awarded_event += value; }
        remove { s_on_tapjoy_points_awarded_event -= value; }
    }
    public static event System.Action<string, int> OnVideoCompletedEvent
    {
        add { s_on_video_complete_event += value; }
        remove { s_on_video_complete_event -= value; }
    }

    void IInterstitial.show(string placement_alias)
    {
        load_ad_internal(placement_alias);
    }

    void IInterstitial.cache(string placement_alias)
    {
    }

    void IInterstitial.unpaused()
    {
    }

    private IInterstitial ThisInterstitial
    {
        get { return this;  }
    }

    private GameObject AdSystemGameObject
    {
        // Looked up by name on every call, so a scene object named "AdSystem" must exist when
        // Tapjoy callbacks arrive.
        get { return GameObject.Find(AD_SYSTEM_MANAGER_NAME); }
    }

    public override string get_identity()
    {
        return "Tapjoy";
    }

    /// <summary>
    /// Unlike the other adapters this runs in the editor too and does not check that the Tapjoy IDs
    /// exist.
    /// </summary>
    public override void initialize(string callback_handler)
    {
        // Tapjoy.  Set event delegates to their respective handlers.
        TapjoyPlugin.getTapPointsSucceeded += points_loaded;
        TapjoyPlugin.viewClosed += view_closed;
        TapjoyPlugin.showOffersFailed += offer_wall_failed_to_load;

        // Request TapjoyConnect
        TapjoyPlugin.RequestTapjoyConnect(AppIDs.TapjoyID, AppIDs.TapjoySecretKey);

        // If the user had been offered points before and came back to the game they will get a reward here
        int number_of_checks = 2;
        // Two checks, to collect points earned in an earlier session before the app
        // closed.
        FreeCoins.start_delayed_point_check_coroutine(number_of_checks);

        // Paired with the unsubscribes in shutdown.
        SessionManager.OnApplicationResumeEvent += on_application_resume;
    }

    public override void shutdown()
    {
        TapjoyPlugin.getTapPointsSucceeded -= points_loaded;
        TapjoyPlugin.viewClosed -= view_closed;
        TapjoyPlugin.showOffersFailed -= offer_wall_failed_to_load;
        SessionManager.OnApplicationResumeEvent -= on_application_resume;
    }

    public override void enable_test_mode()
    {
    }

    public override void create_platform_interstitial(Hashtable value_table)
    {
    }

    public override void create_platform_banner(Hashtable value_table)
    {
    }

    void on_application_resume(bool new_session)
    {
        // If there are pending points from an interupted award.
        int number_of_checks = 1;
        // Resuming can follow an award that was interrupted by leaving the app.
        FreeCoins.start_delayed_point_check_coroutine(number_of_checks);
    }

    string provider_and_placement(string space)
    {
        return "Tapjoy: " + space;
    }

    private void load_ad_internal(string placement)
    {
        // Placements other than "offer_wall" and "video" are silently ignored and report nothing
        // back.
        if (placement == OFFER_WALL_PLACEMENT)
        {
            TapjoyPlugin.ShowOffers();
            // The award type is recorded so later dismissals and points are attributed to this
            // placement.
            recent_award_type = TapjoyAwardType.OFFERWALL;
        }
        else if (placement == VIDEO_PLACEMENT)
        {
            recent_award_type = TapjoyAwardType.VIDEOAD;
            // CD_Seasons_Video_Ad is automatically created in the Tapjoy Placements dashboard when a game is set up.  
            // Do not change this unless you are working with a TapJoy representative and have a re-designed CP integration.  
            TapjoyEvent tjevent = new TapjoyEvent("CD_Seasons_Video_Ad", this);
            // Auto-present is off so SendEventSucceeded can decide whether to show or report a
            // failure.
            tjevent.EnableAutoPresent(false);
            if(tjevent != null)
                tjevent.Send();
        }
        
    }

    #region TapjoyAll
    /// <summary>
    /// Reports the offer wall failure to the ad manager with the "Tapjoy: offer_wall" label.
    /// </summary>
    void offer_wall_failed_to_load()
    {
        AdSystemGameObject.SendMessage("failedToLoadInterstitial", provider_and_placement(OFFER_WALL_PLACEMENT));
    }
    #endregion // TapjoyAll

    #region TapjoyInterstitial

    /// <summary>
    /// This function is only here to make sure we call dismissedInterstitial on the right system.  It gets called when any Tapjoy system is closed.
    /// </summary>
    public void view_closed(TapjoyViewType type)
    {
        // If TapJoy was interrupted and the user still earned points.
        int number_of_checks = 2;
        // Fires for every closed Tapjoy view, so points are rechecked even when the view was cut
        // short.
        FreeCoins.start_delayed_point_check_coroutine(number_of_checks);

        // Any type other than VIDEOAD, including the default, is reported as the offer wall.
        if (recent_award_type == TapjoyAwardType.VIDEOAD)
        {
            AdSystemGameObject.SendMessage("dismissedInterstitial", provider_and_placement(VIDEO_PLACEMENT));
        }
        else
        {
            AdSystemGameObject.SendMessage("dismissedInterstitial", provider_and_placement(OFFER_WALL_PLACEMENT));
        }
    }
    #endregion // TapjoyInterstitial

    #region TapjoyRewardedVideo
    /// <summary>
    /// Hands the whole current balance to one listener and then spends it, so the same points are
    /// not awarded twice.
    /// </summary>
    public static void points_loaded(int points)
    {
        int tap_points = TapjoyPlugin.QueryTapPoints();
        // A zero or negative balance awards nothing and spends nothing.
        if (tap_points <= 0)
            return;
        // Points go to the video listener or the offer-wall listener according to the last
        // placement shown.
        if (recent_award_type == TapjoyAwardType.VIDEOAD)
        {
            if (s_on_video_complete_event != null)
                s_on_video_complete_event("Tapjoy", tap_points);
        }
        else
        {
            if(s_on_tapjoy_points_awarded_event != null)
                s_on_tapjoy_points_awarded_event(tap_points);
        }
        TapjoyPlugin.SpendTapPoints(tap_points);
    }

    #region Video Events
    /// <summary>
    /// Called once the video event request finishes; no content available is reported as a load
    /// failure.
    /// </summary>
    public void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable)
    {
        if (contentIsAvailable)
        {
            tapjoyEvent.Show();
        }
        else
        {
            AdSystemGameObject.SendMessage("failedToLoadInterstitial", provider_and_placement(VIDEO_PLACEMENT));
        }
    }

    public void SendEventFailed(TapjoyEvent tapjoyEvent, string error)
    {
        AdSystemGameObject.SendMessage("failedToLoadInterstitial", provider_and_placement(VIDEO_PLACEMENT));
    }

    public void ContentIsReady(TapjoyEvent tapjoyEvent, int status)
    {
    }

    public void ContentDidAppear(TapjoyEvent tapjoyEvent)
    {
    }

    public void ContentDidDisappear(TapjoyEvent tapjoyEvent)
    {

    }

    public void DidRequestAction(TapjoyEvent tapjoyEvent, TapjoyEventRequest tapjoyEventRequest)
    {
    }
    #endregion
    #endregion // TapjoyRewardedVideo
}
