/*
 * Adapts InMobi-named wrappers to both the banner and interstitial interfaces. initialize is
 * skipped in the editor. Otherwise it registers the callback handler on both wrappers, then
 * initializes each side only when its app ID is present and records that in a per-side flag.
 * shutdown uses those flags to tear down only the sides that were set up. show, cache and the
 * banner calls forward without checking the flags. Placement aliases do not affect which request
 * is made.
 */
using System.Collections;

public sealed class InMobiAdapter : AdWrapperBase, IBanner, IInterstitial
{
    /// <summary>
    /// True only if the banner app ID existed at initialize. shutdown reads it before destroying
    /// the banner.
    /// </summary>
    private bool m_banner_initialized = false;
    private bool m_interstitial_initialized = false;

    void IInterstitial.show(string placement_alias)
    {
        GCInMobiInterstitial.request_interstitial(false);
    }

    void IInterstitial.cache(string placement_alias)
    {
        GCInMobiInterstitial.request_interstitial(true);
    }

    void IInterstitial.unpaused()
    {
        GCInMobiInterstitial.unpaused();
    }

    /// <summary>
    /// Returns false in the editor so the caller knows no banner was created.
    /// </summary>
    bool IBanner.enable(int refresh_frequency_in_sec, AdSystemBannerPosition position, string params_in)
    {
        if (UnityEngine.Application.isEditor)
        {
            return false;
        }
        GCInMobiBanner.create_banner(refresh_frequency_in_sec, position);
        return true;
    }

    void IBanner.disable()
    {
        GCInMobiBanner.destroy_banner();
    }

    void IBanner.show()
    {
        GCInMobiBanner.show_banner();
    }

    void IBanner.hide()
    {
        GCInMobiBanner.hide_banner();
    }

    void IBanner.next()
    {
        GCInMobiBanner.refresh_banner();
    }

    public override string get_identity()
    {
        return "InMobi";
    }

    public override void initialize(string callback_handler)
    {
        if (UnityEngine.Application.isEditor)
            return;

        // Both handlers are set even when neither app ID is present.
        GCInMobiInterstitial.set_callback_handler(callback_handler);
        GCInMobiBanner.set_callback_handler(callback_handler);

        m_banner_initialized = AppIDs.has_string_id(ValidAppIDs.InMobiBannerID);
        m_interstitial_initialized = AppIDs.has_string_id(ValidAppIDs.InMobiInterstitialID);

        if (m_interstitial_initialized)
            GCInMobiInterstitial.init(AppIDs.InMobiInterstitialID);

        if (m_banner_initialized)
            GCInMobiBanner.init(AppIDs.InMobiBannerID);
    }

    public override void shutdown()
    {
        // Goes through the interface's disable, so teardown takes the same path a caller's disable
        // would.
        if (m_banner_initialized)
            ((IBanner)this).disable();

        if (m_interstitial_initialized)
        {
            GCInMobiInterstitial.stop();
            GCInMobiInterstitial.destroy();
        }
    }

    public override void enable_test_mode()
    {
        GCInMobiInterstitial.enable_test_mode();
        GCInMobiBanner.enable_test_mode();
    }

    public override void create_platform_banner(Hashtable value_table)
    {
        GCInMobiBanner.create_platform_banner(value_table);
    }

    public override void create_platform_interstitial(Hashtable value_table)
    {
        GCInMobiInterstitial.create_platform_interstitial(value_table);
    }
}
