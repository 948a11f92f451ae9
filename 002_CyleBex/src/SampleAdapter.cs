/*
 * Adapter for both interfaces that does nothing. Every method is empty except get_identity, which
 * returns a fixed name, and IBanner.enable, which always returns true. It shows the full set of
 * members an adapter provides.
 */
using System.Collections;

public sealed class SampleAdapter : AdWrapperBase, IBanner, IInterstitial
{
    void IInterstitial.show(string placement_alias)
    {}

    void IInterstitial.cache(string placement_alias)
    {}

    void IInterstitial.unpaused()
    {}

    bool IBanner.enable(int refresh_frequency_in_sec, AdSystemBannerPosition position, string params_in)
    {
        // Reports success even in the editor, unlike adapters that return false there, so callers
        // treat the banner as enabled.
        return true;
    }

    void IBanner.disable()
    {}

    void IBanner.show()
    {}

    void IBanner.hide()
    {}

    void IBanner.next()
    {}

    public override string get_identity()
    {
        return "SampleAdapter";
    }

    public override void initialize(string callback_handler)
    {}

    public override void shutdown()
    {}

    public override void enable_test_mode()
    {}

    public override void create_platform_banner(Hashtable value_table)
    {}

    public override void create_platform_interstitial(Hashtable value_table)
    {}
}
