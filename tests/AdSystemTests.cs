using System.Reflection;
using UnityEngine;
using Xunit;

public class AdSystemTests
{
	int m_dismissed = 0;

	// The ad system with the profile the game asks for on this platform.
	void start_ad_system()
	{
		System.Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", System.IO.Path.GetTempFileName());
		EngineHost.Reset();
		// The no-ads flag is a static that a purchase test may have left on.
		AdSystemForSeasons.set_ads_disabled(false);
		AdSystem.OnInterstitialDismissedEvent += () => m_dismissed++;
	}

	[Fact]
	public void The_default_placements_limiter_holds_a_second_interstitial_back_until_its_period_is_over()
	{
		start_ad_system();
		AdSystem.show_interstitial("default");
		Assert.Equal(1, m_dismissed);
		EngineHost.Run(5);
		AdSystem.show_interstitial("default");
		Assert.Equal(1, m_dismissed);
		EngineHost.Run(60);
		AdSystem.show_interstitial("default");
		Assert.Equal(2, m_dismissed);
	}

	[Fact]
	public void A_provider_that_fails_to_load_hands_the_placement_to_the_next()
	{
		start_ad_system();
		// Chartboost, the first provider of "default", stops and can no longer load; Upsight is next.
		GCChartboostInterstitial.stop();
		AdSystem.show_interstitial("default");
		Assert.Equal(1, m_dismissed);
	}

	[Fact]
	public void A_busy_ad_system_blocks_a_second_show_until_its_timeout()
	{
		start_ad_system();
		AdSystem.show_interstitial("more_games");
		AdSystem.show_interstitial("more_games");
		Assert.Equal(1, m_dismissed);
		EngineHost.Run(ABVariables.get_ad_sys_is_busy_timeout() + 0.5f);
		AdSystem.show_interstitial("more_games");
		Assert.Equal(2, m_dismissed);
	}

	// An interval of 3 holds two requests back and lets the third through, over and over.
	[Fact]
	public void A_skip_limiter_lets_one_request_in_its_interval_through()
	{
		AdLimiterSet limiters = new AdLimiterSet(), global = new AdLimiterSet();
		AdLimiter skip = new AdLimiterSkip();
		skip.parse_parameters(new System.Collections.Hashtable { { "Interval", 3.0 } });
		limiters.add_limiter(skip);
		string shown = "";
		for (int request = 0; request < 6; request++)
		{
			bool show = limiters.should_show(global);
			if (show) limiters.shown(global);
			shown += show ? "S" : "-";
		}
		Assert.Equal("--S--S", shown);
	}

	[Fact]
	public void Running_out_of_coins_before_the_interstitials_object_wakes_does_nothing()
	{
		start_ad_system();
		typeof(OutOfCoinsInterstitial).GetField("s_singleton", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		OutOfCoinsInterstitial.num_player_coins = 0;
	}

	[Fact]
	public void A_completed_rewarded_video_adds_6_coins_to_the_machine_last_played()
	{
		// FreeCoins' request clock outlives the objects of earlier tests.
		typeof(FreeCoins).GetField("m_time_of_last_get_tap_points", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, -3f);
		start_ad_system();
		PlayerPrefs.SetString("last_game_played", "Christmas");
		PlayerPrefs.SetInt("Christmas_total_coins", 10);
		// The scene that holds them loads twice; only the second one's objects are left.
		for (int load = 0; load < 2; load++)
		{
			foreach (string name in new[] { "FreeCoins", "Tapjoy" })
				if (GameObject.Find(name)) UnityEngine.Object.Destroy(GameObject.Find(name));
			EngineHost.Frame();
			new GameObject("FreeCoins").AddComponent<FreeCoins>();
			new GameObject("Tapjoy").AddComponent<Tapjoy>();
			EngineHost.Frame();
		}
		FreeCoins.show_incentivized();
		Assert.Equal(1, m_dismissed);
		// Tapjoy's points are fetched a few seconds after the video closes.
		EngineHost.Run(ABVariables.get_tj_first_gettappoints_delay() + 1);
		Assert.Equal(16, PlayerPrefs.GetInt("Christmas_total_coins"));
	}
}
