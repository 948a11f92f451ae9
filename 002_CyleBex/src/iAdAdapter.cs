/*
 * Adapts the GCiAdBanner wrapper to the banner interface only. initialize registers the callback
 * handler and initializes without any editor or app-ID check. enable refuses in the editor by
 * returning false. shutdown always calls the interface's disable, which destroys the banner
 * whether or not one was created.
 */
using System.Collections;

public sealed class iAdAdapter : AdWrapperBase, IBanner
{
    public iAdAdapter()
    {}

    /// <summary>
    /// Returns false in the editor so callers see that no banner exists.
    /// </summary>
    bool IBanner.enable(int refresh_frequency_in_sec, AdSystemBannerPosition position, string params_in)
    {
        if (UnityEngine.Application.isEditor)
            return false;
        GCiAdBanner.create_banner(refresh_frequency_in_sec, position);
        return true;
    }

    void IBanner.disable()
    {
        GCiAdBanner.destroy_banner();
    }

    void IBanner.show()
    {
        GCiAdBanner.show_banner();
    }

    void IBanner.hide()
    {
        GCiAdBanner.hide_banner();
    }

    void IBanner.next()
    {
        GCiAdBanner.refresh_banner();
    }

    public override string get_identity()
    {
        return "iAd";
    }

    public override void initialize(string callback_handler)
    {
        GCiAdBanner.set_callback_handler(callback_handler);
        GCiAdBanner.init();
    }

    public override void shutdown()
    {
        ((IBanner)this).disable();
    }

    public override void enable_test_mode()
    {
    }

    public override void create_platform_banner(Hashtable value_table)
    {
        GCiAdBanner.create_platform_banner(value_table);
    }

    /// <summary>
    /// No interstitials are offered, so the table is dropped.
    /// </summary>
    public override void create_platform_interstitial(Hashtable value_table)
    {
    }
}
