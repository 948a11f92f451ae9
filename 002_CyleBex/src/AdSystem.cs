/*
 * Static front for AdSystemCore. A persistent GameObject named AdSystem is found or created on
 * first use and holds this component, Awake adds the core component, and each static method and
 * event forwards to that core. show_interstitial is gated by a busy timer and a disable counter,
 * and enable_banner passes along the stored banner position.
 */
using UnityEngine;
using System.Collections;

public class AdSystem : MonoBehaviour
{
    private AdSystemCore m_core = null;
    private AdSystemBannerPosition m_banner_position;
    private bool m_ad_system_busy = false;
    /// <summary>
    /// Counts disable_interstitials calls that have not been matched by enable_interstitials;
    /// interstitials are blocked while it is above zero.
    /// </summary>
    private int m_interstitials_disabled_ref = 0;
    static private AdSystem s_instance = null;

    public const string AD_SYSTEM_MANAGER_NAME = "AdSystem";

    /// <summary>
    /// Event add and remove go to m_core, so they depend on Awake having already added the core.
    /// </summary>
    public static event System.Action OnInterstitialFailedEvent
    {
        add { Instance.m_core.OnInterstitialFailedEvent += value; }
        remove { Instance.m_core.OnInterstitialFailedEvent -= value; }
    }

    public static event System.Action OnInterstitialDisplayedEvent
    {
        add { Instance.m_core.OnInterstitialDisplayedEvent += value; }
        remove { Instance.m_core.OnInterstitialDisplayedEvent -= value; }
    }

    public static event System.Action OnInterstitialDismissedEvent
    {
        add { Instance.m_core.OnInterstitialDismissedEvent += value; }
        remove { Instance.m_core.OnInterstitialDismissedEvent -= value; }
    }

    public static event System.Action OnInterstitialQuitCancelledEvent
    {
        add { Instance.m_core.OnInterstitialQuitCancelledEvent += value; }
        remove { Instance.m_core.OnInterstitialQuitCancelledEvent -= value; }
    }

    public static event AdSystemCore.RewardGrantedAction OnRewardGrantedEvent
    {
        add { Instance.m_core.OnRewardGrantedEvent += value; }
        remove { Instance.m_core.OnRewardGrantedEvent -= value; }
    }

    public static event AdSystemCore.RewardFailedAction OnRewardFailedToGrantEvent
    {
        add { Instance.m_core.OnRewardFailedToGrantEvent += value; }
        remove { Instance.m_core.OnRewardFailedToGrantEvent -= value; }
    }

    static private AdSystem Instance
    {
        get
        {
            if (s_instance == null)
            {
                // An existing object with this name is reused, and GetComponent reuses an AdSystem
                // already on it, so repeated lookups do not add duplicates.
                GameObject manager = GameObject.Find(AD_SYSTEM_MANAGER_NAME);
                if (manager == null)
                {
                    manager = new GameObject(AD_SYSTEM_MANAGER_NAME);
                }

                s_instance = manager.GetComponent<AdSystem>();
                if (s_instance == null)
                {
                    s_instance = manager.AddComponent<AdSystem>();
                }

                // Keeps the whole manager object, and the core on it, alive across scene loads.
                DontDestroyOnLoad(manager);
            }

            return s_instance;
        }
    }

    private void Awake()
    {
        if (Instance.m_core == null)
        {
            // The core is added to this component's GameObject but stored on Instance, and the
            // null check means only the first Awake adds one.
            Instance.m_core = gameObject.AddComponent<AdSystemCore>();
        }
    }

    static public void cache_interstitial(string placement_alias)
    {
        Instance.m_core.cache_interstitial(placement_alias);
    }

    static public void show_interstitial(string placement_alias)
    {
        // This check also starts the busy timer when not busy, and it runs before the disable
        // check, so even a request refused for being disabled starts the timer. With a 3-second
        // timeout, requests at t=0 and t=3.5 pass and one at t=1 is dropped.
        if (ad_system_is_busy() == true)
            return;

        if (Instance.m_interstitials_disabled_ref > 0)
            return;

        Instance.m_core.show_interstitial(placement_alias);
    }

    static public void quit_game()
    {
        Instance.m_core.quit_game();
    }

    static public bool enable_banner(string placement_alias)
    {
        // The banner position is read only here, so set_banner_position must be called before
        // enable_banner to take effect.
        return Instance.m_core.enable_banner(placement_alias, Instance.m_banner_position);
    }

    static public void disable_banner()
    {
        Instance.m_core.disable_banner();
    }

    static public void show_banner()
    {
        Instance.m_core.show_banner();
    }

    static public void hide_banner()
    {
        Instance.m_core.hide_banner();
    }

    static public void next_banner()
    {
        Instance.m_core.next_banner();
    }

    static public void set_banner_position(AdSystemBannerPosition position)
    {
        Instance.m_banner_position = position;
    }

    static public bool request_profile(string profile_name)
    {
        return Instance.m_core.request_profile(profile_name);
    }

    //abandon ad systems that has stalled for whatever reasons
    static public bool ad_system_is_busy()
    {
        // Returns the state from before this call: a false result means this caller has now
        // claimed the busy flag.
        bool current_status = Instance.m_ad_system_busy;

        if (current_status == false)
        {
            Instance.m_ad_system_busy = true;
            Instance.StartCoroutine(Instance.ad_system_busy_waiter());
        }

        return current_status;
    }

    IEnumerator ad_system_busy_waiter()
    {
        // The timeout is read again each time the timer starts.
        yield return new WaitForSeconds(ABVariables.get_ad_sys_is_busy_timeout());
        Instance.m_ad_system_busy = false;
    }

    static public void enable_interstitials()
    {
        // The counter is clamped at zero, so extra enable calls are ignored rather than letting a
        // later disable be cancelled in advance.
        if (Instance.m_interstitials_disabled_ref > 0)
            --Instance.m_interstitials_disabled_ref;
    }

    static public void disable_interstitials()
    {
        ++Instance.m_interstitials_disabled_ref;
    }

    static public bool is_interstitial_active()
    {
        return Instance.m_core.is_interstitial_active();
    }
}
