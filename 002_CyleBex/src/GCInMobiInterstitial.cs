using System.Collections;

/// <summary>
/// Forwards InMobi interstitial calls to its iOS plugin. The calls with nothing to do on iOS are empty.
/// </summary>
public class GCInMobiInterstitial
{
    public static void set_callback_handler(string target)
    {
        InMobiPlugin.set_callback_handler(target);
    }

    public static void init(string appId)
    {
        InMobiPlugin.init_interstitial(appId);
    }

    public static void enable_test_mode()
    {
    }

    public static void request_interstitial(bool cache)
    {
        InMobiPlugin.request_interstitial(cache);
    }

    public static void unpaused()
    {
    }

    public static void stop()
    {
        InMobiPlugin.stop();
    }

    public static void destroy()
    {
    }

    public static void create_platform_interstitial(Hashtable value_table)
    {
    }
}
