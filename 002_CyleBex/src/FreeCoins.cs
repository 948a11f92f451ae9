/*
 * Turns offer-wall points and video ad rewards into coin grants, with a metric event for each
 * reward. One scene instance stores itself as a static handle in Awake, subscribes its listeners
 * in Start and removes them in OnDestroy. Static helpers use that handle to run delayed point
 * queries as coroutines. Coins reach the game only through VideoRewardEvent subscribers.
 */
using System;
using Com.DraviTia.CoinDozer;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FreeCoins : MonoBehaviour
{
	private const string VIDEO_TEST_CASE_SAVE_KEY = "ABTest::VideoAdProvider";
	private const int VIDEO_AD_REWARD = 6;
	private const string DEFAULT_INCENTIVIZED_PLACEMENT = "default_video";

	public static FreeCoins free_coins_script;
	/// <summary>
	/// Starts at -3 so the very first query passes the 2.5 second gap even with Time.time near 0 (0
	/// - -3 = 3).
	/// </summary>
	static float m_time_of_last_get_tap_points = -3.0f;

	public static event Action<int> s_video_reward_event = null;
	public static event Action<bool> s_supress_input_offer_wall = null;

	public static event Action<int> VideoRewardEvent
	{
		add { s_video_reward_event += value; }
		remove { s_video_reward_event -= value; }
	}

	public static event Action<bool> SupressInputOfferWal
	{
		add { s_supress_input_offer_wall += value; }
		remove { s_supress_input_offer_wall -= value; }
	}

	void Awake()
	{
		free_coins_script = this;
	}

	void Start()
	{
		TapjoyAdapter.OnTapjoyPointsAwardedEvent += tapjoy_offer_wall_reward_listener;
		AdSystem.OnRewardGrantedEvent += video_ad_reward_listener;
		AdColonyAdapter.OnVideoCompletedEvent += video_ad_reward_listener;
	}

	void OnDestroy()
	{
		TapjoyAdapter.OnTapjoyPointsAwardedEvent -= tapjoy_offer_wall_reward_listener;
		AdSystem.OnRewardGrantedEvent -= video_ad_reward_listener;
		AdColonyAdapter.OnVideoCompletedEvent -= video_ad_reward_listener;
	}

	#region Tapjoy Proxies+

	/// <summary>
	/// Schedules up to two point queries with delays from ABVariables. A first delay of 0 or less
	/// queries at once. The second query is added only when more than one check is asked for and
	/// its delay is above 0. Without a live instance there is nothing to run coroutines on, so it
	/// queries at once.
	/// </summary>
	public static void start_delayed_point_check_coroutine(int number_of_checks)
	{
		if (free_coins_script)
		{
			if (ABVariables.get_tj_first_gettappoints_delay() > 0)
			{
				free_coins_script.StartCoroutine(delayed_point_check(ABVariables.get_tj_first_gettappoints_delay()));
			}
			else
			{
				Call_Get_Tap_Points();
			}

			if (number_of_checks > 1 && ABVariables.get_tj_second_gettappoints_delay() > 0)
			{
				free_coins_script.StartCoroutine(delayed_point_check(ABVariables.get_tj_second_gettappoints_delay()));
			}
		}
		else
		{
			Call_Get_Tap_Points();
		}
	}

	public static IEnumerator delayed_point_check(float wait_time)
	{
		yield return new WaitForSeconds(wait_time);
		Call_Get_Tap_Points();
	}

	public static void Call_Get_Tap_Points()
	{
		// Allows at most one query per 2.5 seconds of game time. Calls inside that window are
		// dropped, not queued, so two delays closer together than that give a single query.
		if (Time.time - m_time_of_last_get_tap_points > 2.5f)
		{
			TapjoyPlugin.GetTapPoints();
			m_time_of_last_get_tap_points = Time.time;
		}
	}
	#endregion

	void tapjoy_offer_wall_reward_listener(int points_available)
	{
		give_reward(points_available);

		const string c_MetricRewardTitlePrefix = "Reward";
		const string c_MetricRewardSubType1 = "Incentivized";
		const string c_MetricRewardType = "Monetization";

		Dictionary<string, string> optional = new Dictionary<string, string>();
		optional.Add("Provider", "TapjoyOfferWall");
		optional.Add("RewardAmount", points_available.ToString());
		optional.Add("Machine", Application.loadedLevelName);

		MetricEventData metricEvent = new MetricEventData(c_MetricRewardTitlePrefix, c_MetricRewardType, c_MetricRewardSubType1, optional);
		Metrics.track_event(metricEvent);
	}

	/// <summary>
	/// Any positive reported amount grants the fixed VIDEO_AD_REWARD of 6 coins, not the reported
	/// amount. The metric records the reported amount and is tracked even when that amount is zero.
	/// </summary>
	void video_ad_reward_listener(ref RewardGrantedInfo info)
	{
		if (info.m_reward_amount > 0)
		{
			give_reward(VIDEO_AD_REWARD);
		}

		const string c_MetricRewardTitlePrefix = "Reward";
		const string c_MetricRewardType = "Monetization";
		const string c_MetricRewardSubType1 = "Incentivized";

		Dictionary<string, string> optional = new Dictionary<string, string>();
		optional.Add("Provider", info.m_provider_name);
		optional.Add("RewardAmount", info.m_reward_amount.ToString());
		optional.Add("Machine", Application.loadedLevelName);

		MetricEventData metricEvent = new MetricEventData(c_MetricRewardTitlePrefix, c_MetricRewardType, c_MetricRewardSubType1, optional);
		Metrics.track_event(metricEvent);
	}

	public static void show_incentivized()
	{
		AdSystem.show_interstitial(DEFAULT_INCENTIVIZED_PLACEMENT);
	}

	/// <summary>
	/// Values below 1 are ignored. The popup shows only after a subscriber received the coins, so
	/// with no subscribers nothing is shown or granted.
	/// </summary>
	void give_reward(int points_available)
	{
		if (points_available < 1)
			return;

		if (s_video_reward_event != null)
		{
			s_video_reward_event(points_available);
			PopupMessage.show(PopupMessage.PopupType.CoinsGained, "+" + points_available + "\nCoins!", 5.0f);
		}
	}

	void tapjoy_view_opened(TapjoyViewType view_type)
	{
		// Asks subscribers to suppress input while the view is open; tapjoy_view_closed sends
		// false to lift it.
		if (s_supress_input_offer_wall != null)
		{
			s_supress_input_offer_wall(true);
		}

		string type = string.Empty;
		switch (view_type)
		{
			case TapjoyViewType.FULL_SCREEN_AD:
				type = "FullScreen";
				break;
			case TapjoyViewType.OFFERWALL:
				type = "Offerwall";
				break;
			case TapjoyViewType.VIDEO_AD:
				type = "VideoAd";
				break;
		}
	}

	void tapjoy_view_closed(TapjoyViewType view_type)
	{
		if (s_supress_input_offer_wall != null)
		{
			s_supress_input_offer_wall(false);
		}

		string type = string.Empty;
		switch (view_type)
		{
			case TapjoyViewType.FULL_SCREEN_AD:
				type = "FullScreen";
				break;
			case TapjoyViewType.OFFERWALL:
				type = "Offerwall";
				break;
			case TapjoyViewType.VIDEO_AD:
				type = "VideoAd";
				break;
		}
	}
}
