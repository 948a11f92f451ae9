/*
 * Adapts the GCUpsightInterstitial wrapper to the interstitial interface and passes placement
 * aliases straight through to show and cache. initialize returns early in the editor or when the
 * Playhaven ID or secret is missing. Otherwise it registers the callback handler, initializes the
 * wrapper and sets m_initialized. shutdown requires that flag before it stops and destroys the
 * wrapper.
 */
using System.Collections;

public sealed class UpsightAdapter : AdWrapperBase, IInterstitial
{
    private bool m_initialized = false;

    void IInterstitial.show(string placement_alias)
    {
        GCUpsightInterstitial.show_interstitial(placement_alias);
    }

    void IInterstitial.cache(string placement_alias)
    {
        GCUpsightInterstitial.cache_interstitial(placement_alias);
    }

    void IInterstitial.unpaused()
    {
        GCUpsightInterstitial.unpaused();
    }


    public override string get_identity()
    {
        return "Upsight";
    }

    public override void initialize(string callback_handler)
    {
        if (UnityEngine.Application.isEditor)
            return;

        if (!AppIDs.has_string_id(ValidAppIDs.PlayhavenID) || !AppIDs.has_string_id(ValidAppIDs.PlayhavenSecret))
            return;

        GCUpsightInterstitial.set_callback_handler(callback_handler);
        // Arguments go secret first, then ID, which is the reverse of the order checked above.
        GCUpsightInterstitial.init(AppIDs.PlayhavenSecret, AppIDs.PlayhavenID);
        m_initialized = true;
    }

    public override void shutdown()
    {
        if (m_initialized)
        {
            GCUpsightInterstitial.stop();
            GCUpsightInterstitial.destroy();
        }
    }

    public override void enable_test_mode()
    {
    }

    /// <summary>
    /// No banners here, so the table is dropped.
    /// </summary>
    public override void create_platform_banner(Hashtable value_table)
    {
    }

    public override void create_platform_interstitial(Hashtable value_table)
    {
        GCUpsightInterstitial.create_platform_interstitial(value_table);
    }
}
