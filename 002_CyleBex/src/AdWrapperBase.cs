using System.Collections;

/// <summary>
/// Base of every ad network adapter. AdSystemCore makes one of each and finds it by get_identity(),
/// the provider name the ad profiles use.
/// </summary>
public abstract class AdWrapperBase
{
	public abstract string get_identity();

	/// <summary>
	/// The network reports back by messages to the GameObject named callback_handler.
	/// </summary>
	public abstract void initialize(string callback_handler);

	public abstract void shutdown();

	public abstract void enable_test_mode();

	public abstract void create_platform_banner(Hashtable value_table);

	public abstract void create_platform_interstitial(Hashtable value_table);
}
