using System.Collections;

/// <summary>
/// Forwards Upsight calls to its iOS plugin. The calls with nothing to do on iOS are empty.
/// </summary>
public class GCUpsightInterstitial
{
    public static void set_callback_handler(string target)
    {
        UpsightPlugin.set_callback_handler(target);
    }

    public static void init(string secret, string token)
    {
        UpsightPlugin.init(secret, token);
    }

    public static void show_interstitial(string placement)
    {
        UpsightPlugin.request(placement, false);
    }

    public static void cache_interstitial(string placement)
    {
        UpsightPlugin.request(placement, true);
    }

    public static void unpaused()
    {
    }

    public static void stop()
    {
        UpsightPlugin.stop();
    }

    public static void destroy()
    {
    }

    public static void create_platform_interstitial(Hashtable value_table)
    {
    }
}
