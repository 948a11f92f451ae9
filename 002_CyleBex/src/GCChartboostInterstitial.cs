using System.Collections;

/// <summary>
/// Forwards Chartboost calls to its iOS plugin. The calls with nothing to do on iOS are empty.
/// </summary>
public class GCChartboostInterstitial
{
    public static void set_callback_handler(string target)
    {
        ChartboostPlugin.set_callback_handler(target);
    }

    public static void init(string appId, string appSignature)
    {
        ChartboostPlugin.init(appId, appSignature);
    }

    public static void enable_sdk_logging()
    {
    }

    public static void request_interstitial(bool cache)
    {
        ChartboostPlugin.request("default", cache);
    }

    public static void request_more_apps(bool cache)
    {
        ChartboostPlugin.request("more_apps", cache);
    }

    public static void unpaused()
    {
    }

    public static void stop()
    {
        ChartboostPlugin.stop();
    }

    public static void destroy()
    {
    }

    public static void create_platform_interstitial(Hashtable value_table)
    {
    }
}
