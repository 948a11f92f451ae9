/*
 * Adapts the GCChartboostInterstitial wrapper to the interstitial interface, with no banner
 * support. A placement alias equal to m_more_apps_name goes to the more-apps request, and every
 * other alias goes to the plain interstitial request. initialize must run before anything else. It
 * returns early in the editor or when the app ID or the signature is missing. Otherwise it stores
 * the instance and sets m_initialized, and shutdown checks that flag before it stops and destroys
 * the native side.
 */
using System.Collections;

public sealed class ChartboostAdapter : AdWrapperBase, IInterstitial
{
    private static ChartboostAdapter s_instance = null;
    private bool m_initialized = false;
    [UnityEngine.SerializeField]
    private string m_more_apps_name = "UNINITIALIZED_MORE_APPS";

    void IInterstitial.show(string placement_alias)
    {
        if (placement_alias == m_more_apps_name)
            GCChartboostInterstitial.request_more_apps(false);
        else
            GCChartboostInterstitial.request_interstitial(false);
    }

    void IInterstitial.cache(string placement_alias)
    {
        // cache and show differ only in the flag they pass to the same two request calls: true
        // here, false in show.
        if (placement_alias == m_more_apps_name)
            GCChartboostInterstitial.request_more_apps(true);
        else
            GCChartboostInterstitial.request_interstitial(true);
    }

    void IInterstitial.unpaused()
    {
        GCChartboostInterstitial.unpaused();
    }

    public override string get_identity()
    {
        return "Chartboost";
    }

    public override void initialize(string callback_handler)
    {
        if (UnityEngine.Application.isEditor)
            return;

        if (!AppIDs.has_string_id(ValidAppIDs.ChartboostID) || !AppIDs.has_string_id(ValidAppIDs.ChartboostSignature))
            return;

        s_instance = this;
        GCChartboostInterstitial.set_callback_handler(callback_handler);
        GCChartboostInterstitial.init(AppIDs.ChartboostID, AppIDs.ChartboostSignature);
        m_initialized = true;
    }

    public override void shutdown()
    {
        if (!m_initialized || UnityEngine.Application.isEditor)
            return;

        GCChartboostInterstitial.stop();
        GCChartboostInterstitial.destroy();
        s_instance = null;
    }

    public override void enable_test_mode()
    {
        GCChartboostInterstitial.enable_sdk_logging();
    }

    /// <summary>
    /// No banner is offered, so the table is dropped.
    /// </summary>
    public override void create_platform_banner(Hashtable value_table)
    {
    }

    public override void create_platform_interstitial(Hashtable value_table)
    {
        GCChartboostInterstitial.create_platform_interstitial(value_table);
    }
}
