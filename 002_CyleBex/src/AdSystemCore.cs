/*
 * Drives banners and interstitials from the loaded profile. request_profile starts the profile's
 * adapters once and replaces the placement and limiter tables; every later call picks providers in
 * ascending priority order. An interstitial walks its providers one at a time, moving on whenever
 * an adapter sends failedToLoadInterstitial, and raises the failed event once none is left.
 * Limiters hear of a showing only when dismissedInterstitial arrives. Only one banner is held at a
 * time, and quit_game routes through the quit placement so the app exits after that ad closes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The working part of the ad system, on the "AdSystem" object. A profile from AdProfiles.json names
/// the providers to start, each banner and interstitial placement with its providers by priority and
/// its limiters, and the global limiters. The adapters answer by messages to this object.
/// </summary>
public class AdSystemCore : MonoBehaviour
{
	public delegate void RewardGrantedAction(ref RewardGrantedInfo info);
	public delegate void RewardFailedAction(ref RewardFailedInfo info);

	public event Action OnInterstitialFailedEvent;
	public event Action OnInterstitialDisplayedEvent;
	public event Action OnInterstitialDismissedEvent;
	public event Action OnInterstitialQuitCancelledEvent;
	public event RewardGrantedAction OnRewardGrantedEvent;
	public event RewardFailedAction OnRewardFailedToGrantEvent;

	/// <summary>
	/// One banner or interstitial alias from the profile: its providers in ascending priority order
	/// and its own limiters.
	/// </summary>
	private class Placement
	{
		public List<AdProvider> m_providers = new List<AdProvider>();
		public AdLimiterSet m_limiters;
	}

	private const int BANNER_REFRESH_SECONDS = 30;
	/// <summary>
	/// The interstitial alias quit_game shows; a profile without it quits at once.
	/// </summary>
	private const string QUIT_INTERSTITIAL = "quit";

	/// <summary>
	/// One adapter per concrete AdWrapperBase subclass, keyed by get_identity.
	/// </summary>
	private Dictionary<string, AdWrapperBase> m_adapters = new Dictionary<string, AdWrapperBase>();
	/// <summary>
	/// Names of the adapters already initialized; each is started only once, and only these are
	/// shut down on destroy.
	/// </summary>
	private List<string> m_initialized = new List<string>();
	private Dictionary<string, Placement> m_banners = new Dictionary<string, Placement>();
	private Dictionary<string, Placement> m_interstitials = new Dictionary<string, Placement>();
	private AdLimiterSet m_global_limiters = new AdLimiterSet();
	private IBanner m_banner = null;
	private string m_banner_placement = null;
	// The interstitial under way and the index of the next provider to try if this one fails.
	private Placement m_interstitial = null;
	private int m_next_provider = 0;
	/// <summary>
	/// Set by quit_game so that the next end_interstitial calls Application.Quit.
	/// </summary>
	private bool m_quitting = false;

	private void Awake()
	{
		// Reflection over this assembly; when two adapters share an identity, only the later one
		// is kept.
		foreach (Type type in GetType().Assembly.GetTypes())
		{
			if (type.IsSubclassOf(typeof(AdWrapperBase)) && !type.IsAbstract)
			{
				AdWrapperBase adapter = (AdWrapperBase)Activator.CreateInstance(type);
				m_adapters[adapter.get_identity()] = adapter;
			}
		}
		TapjoyAdapter.OnVideoCompletedEvent += on_video_completed;
	}

	private void OnDestroy()
	{
		TapjoyAdapter.OnVideoCompletedEvent -= on_video_completed;
		foreach (string name in m_initialized)
			m_adapters[name].shutdown();
	}

	/// <summary>
	/// Adapters started by an earlier profile stay started: starting one twice doubles its events.
	/// </summary>
	public bool request_profile(string profile_name)
	{
		// The file is read and parsed again on every call.
		string json = File.ReadAllText(Path.Combine(Application.dataPath, "AdProfiles.json"));
		Hashtable profile = ((Hashtable)MiniJsonExtensions.from_json(json))[profile_name] as Hashtable;
		// An unknown name returns false and keeps the previous profile's tables.
		if (profile == null)
			return false;

		foreach (string name in (ArrayList)profile["Providers"])
		{
			// A provider listed by several profiles is initialized once; a name with no adapter
			// throws KeyNotFoundException.
			if (!m_initialized.Contains(name))
			{
				m_adapters[name].initialize(AdSystem.AD_SYSTEM_MANAGER_NAME);
				m_initialized.Add(name);
			}
		}
		// The tables are replaced whole, so placements absent from the new profile are gone.
		m_banners = read_placements((Hashtable)profile["Banners"]);
		m_interstitials = read_placements((Hashtable)profile["Interstitials"]);
		m_global_limiters = read_limiters((ArrayList)profile["GlobalLimiters"]);
		// A banner whose placement the new profile lacks is taken down; one whose alias survives
		// keeps running.
		if (m_banner != null && !m_banners.ContainsKey(m_banner_placement))
			disable_banner();
		return true;
	}

	private Dictionary<string, Placement> read_placements(Hashtable placements)
	{
		Dictionary<string, Placement> result = new Dictionary<string, Placement>();
		foreach (DictionaryEntry entry in placements)
		{
			Hashtable table = (Hashtable)entry.Value;
			Placement placement = new Placement();
			foreach (Hashtable provider_table in (ArrayList)table["Providers"])
			{
				AdProvider provider = new AdProvider();
				provider.m_provider = (string)provider_table["Provider"];
				provider.m_priority = Convert.ToInt32(provider_table["Priority"]);
				provider.m_placement_id = (string)provider_table["PlacementID"];
				provider.m_params = (string)provider_table["Params"];
				placement.m_providers.Add(provider);
			}
			// Ascending order: a provider with Priority 1 is tried before one with Priority 2.
			placement.m_providers.Sort((a, b) => a.m_priority.CompareTo(b.m_priority));
			// A placement without Limiters gets an empty set.
			placement.m_limiters = read_limiters((ArrayList)table["Limiters"]);
			result[(string)entry.Key] = placement;
		}
		return result;
	}

	/// <summary>
	/// Each entry's "Type" names its class without the AdLimiter prefix; the entry is its parameters.
	/// </summary>
	private AdLimiterSet read_limiters(ArrayList limiters)
	{
		AdLimiterSet set = new AdLimiterSet();
		if (limiters == null)
			return set;

		foreach (Hashtable table in limiters)
		{
			// A Type of X needs a class named AdLimiterX that Type.GetType can find from that bare
			// name.
			AdLimiter limiter = (AdLimiter)Activator.CreateInstance(Type.GetType("AdLimiter" + table["Type"]));
			limiter.parse_parameters(table);
			set.add_limiter(limiter);
		}
		return set;
	}

	public void cache_interstitial(string placement_alias)
	{
		Placement placement;
		if (m_interstitials.TryGetValue(placement_alias, out placement))
		{
			// Every provider of the placement caches, not just the first, so each of their
			// adapters must be an IInterstitial; an unknown alias does nothing.
			foreach (AdProvider provider in placement.m_providers)
				((IInterstitial)m_adapters[provider.m_provider]).cache(provider.m_placement_id);
		}
	}

	public void show_interstitial(string placement_alias)
	{
		Placement placement;
		// An unknown alias, or a refusal by the placement or global limiters, returns silently
		// without raising the failed event.
		if (!m_interstitials.TryGetValue(placement_alias, out placement) || !placement.m_limiters.should_show(m_global_limiters))
			return;

		m_interstitial = placement;
		// A new walk replaces any interstitial already under way.
		m_next_provider = 0;
		show_next_provider();
	}

	private void show_next_provider()
	{
		// All providers have been tried. With two providers, index 0 is shown; its failure shows
		// index 1, and that failure finds 2 == Count and raises the failed event. A placement with
		// no providers fails at once.
		if (m_next_provider == m_interstitial.m_providers.Count)
		{
			end_interstitial();
			if (OnInterstitialFailedEvent != null)
				OnInterstitialFailedEvent();
			return;
		}
		// Post-increment, so the next failure message moves past this provider.
		AdProvider provider = m_interstitial.m_providers[m_next_provider++];
		((IInterstitial)m_adapters[provider.m_provider]).show(provider.m_placement_id);
	}

	private void failedToLoadInterstitial(string provider_and_placement)
	{
		// A failure that arrives with no interstitial under way is ignored.
		if (m_interstitial != null)
			show_next_provider();
	}

	private void displayedInterstitial(string provider_and_placement)
	{
		if (OnInterstitialDisplayedEvent != null)
			OnInterstitialDisplayedEvent();
	}

	private void dismissedInterstitial(string provider_and_placement)
	{
		if (m_interstitial == null)
			return;

		// Providers that failed to load are never counted as shown; only a dismissed ad reaches
		// the limiters.
		m_interstitial.m_limiters.shown(m_global_limiters);
		end_interstitial();
		if (OnInterstitialDismissedEvent != null)
			OnInterstitialDismissedEvent();
	}

	private void end_interstitial()
	{
		// Cleared before quitting, and m_quitting is reset so that only one quit follows a
		// quit_game.
		m_interstitial = null;
		if (m_quitting)
			Application.Quit();
		m_quitting = false;
	}

	public bool is_interstitial_active()
	{
		return m_interstitial != null;
	}

	/// <summary>
	/// Shows the quit interstitial if the profile has one and its limiters allow it, and quits once it
	/// is closed; otherwise quits at once.
	/// </summary>
	public void quit_game()
	{
		m_quitting = true;
		show_interstitial(QUIT_INTERSTITIAL);
		// Null here means the quit placement was missing or refused, or all its providers failed
		// at once, and the game quits now. If an earlier interstitial is still under way when the
		// quit one is refused, the quit waits for that one to end.
		if (m_interstitial == null)
			end_interstitial();
	}

	private void on_video_completed(string provider_name, int reward_amount)
	{
		RewardGrantedInfo info = new RewardGrantedInfo(provider_name, reward_amount);
		if (OnRewardGrantedEvent != null)
			OnRewardGrantedEvent(ref info);
	}

	/// <summary>
	/// The banner comes from the placement's first provider that can make one.
	/// </summary>
	public bool enable_banner(string placement_alias, AdSystemBannerPosition position)
	{
		// The current banner goes first, even when the alias turns out unknown and false is
		// returned.
		disable_banner();
		Placement placement;
		if (!m_banners.TryGetValue(placement_alias, out placement))
			return false;

		foreach (AdProvider provider in placement.m_providers)
		{
			// Adapters that are not IBanner, or whose enable fails, are passed over in priority
			// order.
			IBanner banner = m_adapters[provider.m_provider] as IBanner;
			if (banner != null && banner.enable(BANNER_REFRESH_SECONDS, position, provider.m_params))
			{
				m_banner = banner;
				m_banner_placement = placement_alias;
				return true;
			}
		}
		return false;
	}

	public void disable_banner()
	{
		if (m_banner != null)
			m_banner.disable();
		m_banner = null;
	}

	/// <summary>
	/// Show, hide and next do nothing while no banner is enabled.
	/// </summary>
	public void show_banner()
	{
		if (m_banner != null)
			m_banner.show();
	}

	public void hide_banner()
	{
		if (m_banner != null)
			m_banner.hide();
	}

	public void next_banner()
	{
		if (m_banner != null)
			m_banner.next();
	}
}
