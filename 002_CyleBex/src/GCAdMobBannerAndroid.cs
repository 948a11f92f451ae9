/*
 * Bridges banner calls to a Java plugin object through Unity's AndroidJavaObject helpers.
 * plugin_instance fetches a singleton once from the plugin class's static instance method and
 * caches it. Each public method then invokes one named Java method on that object. Enum and
 * Hashtable arguments are turned into an int and a JSON string so they cross as simple values.
 */
using System.Collections;
using UnityEngine;

public class GCAdMobBannerAndroid
{
    /// <summary>
    /// Never cleared here, so every call after the first reuses the same fetched object.
    /// </summary>
    private static AndroidJavaObject s_plugin;

    private static AndroidJavaObject plugin_instance()
    {
        if (s_plugin == null)
        {
            // The using disposes only the class handle. The returned instance stays referenced in
            // s_plugin.
            using (var plugin_class = new AndroidJavaClass("com.dalratec.GCAdMobAndroid"))
            {
                                s_plugin = plugin_class.CallStatic<AndroidJavaObject>("instance");
            }
        }

        return s_plugin;
    }

    public static void set_callback_handler(string target)
    {
        plugin_instance().Call("set_callback_object", target);
    }

    public static void init(string appId)
    {
        plugin_instance().Call("init_banner", appId);
    }
    
    public static void create_banner(int refresh_frequency, AdSystemBannerPosition position)
    {
        // For example, 30 seconds and a position whose underlying value is 1 arrive on the Java
        // side as (30, 1).
        plugin_instance().Call("banner_enable", refresh_frequency, (int)position);
    }
    
    public static void show_banner()
    {
        plugin_instance().Call("banner_show");
    }
    
    public static void hide_banner()
    {
        plugin_instance().Call("banner_hide");
    }
    
    public static void refresh_banner()
    {
        plugin_instance().Call("banner_next");
    }
    
    public static void destroy_banner()
    {
        plugin_instance().Call("banner_disable");
    }

    public static void create_platform_banner(Hashtable value_table)
    {
        // Serialized so the Java method receives a single string argument.
        string data = MiniJsonExtensions.to_json(value_table);
        plugin_instance().Call("create_platform_banner", data);
    }

    public static void use_smart_banners(bool enable)
    {
        plugin_instance().Call("use_smart_banners", enable);
    }
}
