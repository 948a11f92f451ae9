using System.Collections;

/// <summary>
/// Forwards iAd banner calls to the iOS plugin. The calls with nothing to do on iOS are empty.
/// </summary>
public class GCiAdBanner
{
    public static void set_callback_handler(string target)
    {
    }

    public static void init()
    {
        iAdPlugin.init();
    }

    public static void create_banner(int refresh_frequency, AdSystemBannerPosition position)
    {
        iAdPlugin.create_banner(refresh_frequency, (int)position);
    }

    public static void show_banner()
    {
        iAdPlugin.set_visible(true);
    }

    public static void hide_banner()
    {
        iAdPlugin.set_visible(false);
    }

    public static void refresh_banner()
    {
        iAdPlugin.refresh_banner();
    }

    public static void destroy_banner()
    {
        iAdPlugin.destroy_banner();
    }

    public static void create_platform_banner(Hashtable value_table)
    {
    }
}
