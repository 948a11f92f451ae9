/// <summary>
/// Forwards AppLovin calls to its iOS plugin.
/// </summary>
public class GCAppLovin
{
    public static void init()
    {
        AppLovinPlugin.init();
    }
}
