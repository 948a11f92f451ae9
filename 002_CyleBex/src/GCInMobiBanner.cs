using System.Collections;

/// <summary>
/// Forwards InMobi banner calls to its iOS plugin. The calls with nothing to do on iOS are empty.
/// </summary>
public class GCInMobiBanner
{
    public static void set_callback_handler(string target)
    {
        InMobiPlugin.set_callback_handler(target);
    }

    public static void init(string appId)
    {
        InMobiPlugin.init_banner(appId);
    }

    public static void enable_test_mode()
    {
    }

    public static void create_banner(int refresh_frequency, AdSystemBannerPosition position)
    {
        InMobiPlugin.create_banner(refresh_frequency, (int)position);
    }

    public static void show_banner()
    {
        InMobiPlugin.set_banner_visible(true);
    }

    public static void hide_banner()
    {
        InMobiPlugin.set_banner_visible(false);
    }

    public static void refresh_banner()
    {
        InMobiPlugin.refresh_banner();
    }

    public static void destroy_banner()
    {
        InMobiPlugin.destroy_banner();
    }

    public static void create_platform_banner(Hashtable value_table)
    {
    }
}
