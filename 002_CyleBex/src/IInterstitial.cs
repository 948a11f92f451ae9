/// <summary>
/// An adapter that shows full-screen ads. The result comes back to the ad system as a
/// "failedToLoadInterstitial" or "dismissedInterstitial" message.
/// </summary>
public interface IInterstitial
{
	void show(string placement_alias);
	void cache(string placement_alias);
	void unpaused();
}
