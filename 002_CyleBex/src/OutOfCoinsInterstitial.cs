using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class OutOfCoinsInterstitial : MonoBehaviour
{
	private static string NO_COINS_INTERSTITIAL_ID = "default";
	private static bool s_no_coins_interstitial_enabled = true;
	/// <summary>
	/// This key persists the time the ad was last shown across launches, for the hour gap check.
	/// </summary>
	private string OUT_OF_COINS_INTERSTITIAL_DATETIME_KEY = "ooc_last_interstitial_time";

	[SerializeField] private int m_hours_between_out_of_coin_interstitials = 11;

	private static float s_ios_time_since_last_no_coins_interstitial = 0;
	private static int s_no_coins_coroutine_population = 0;

	private static bool s_within_ooc_grace_period = false;
	private static bool s_out_of_coins_interstitial_shown_this_session = false;

	private static int s_num_player_coins = 0; 
	private static bool s_is_new_player = false;
	private static bool s_was_purchase_made = false;

	private static OutOfCoinsInterstitial s_singleton = null;
	private static float OOC_GRACE_PERIOD_TIME = 1.0f;

	public void Awake()
	{
		// Subscribed on every instance, including duplicates that do not become the singleton.
		SessionManager.OnApplicationResumeEvent += on_application_resume;

		if (s_singleton == null)
			s_singleton = this;
		else
			return;
	}

	void OnDestroy()
	{
		SessionManager.OnApplicationResumeEvent -= on_application_resume;
	}

	public static OutOfCoinsInterstitial get_instance()
	{
		return s_singleton;
	}

	public void enable_no_coins_interstitial(bool status)
	{
		s_no_coins_interstitial_enabled = status;
	}

	public static int num_player_coins { set
	{
		s_num_player_coins = value;

		// Nothing starts before an instance has woken. Only a balance of exactly 0 triggers this,
		// not a negative one.
		if (s_num_player_coins == 0 && s_singleton != null)
		{
			s_singleton.StartCoroutine(s_singleton.start_ooc_dialog_grace_period_timer());
			show_out_of_coins_interstitial();
		}
	} }

	public static bool is_new_player { set
	{
		s_is_new_player = value;
	} }

	public static bool was_purchase_made { set
	{
		s_was_purchase_made = value;
	} }

	static void show_out_of_coins_interstitial()
	{
		out_of_coins_interstitial_android();
	}

	IEnumerator start_ooc_dialog_grace_period_timer()
	{
		s_within_ooc_grace_period = true;
		yield return new WaitForSeconds(OOC_GRACE_PERIOD_TIME);
		s_within_ooc_grace_period = false;
	}

	public static void out_of_coins_interstitial_android()
	{
		if (s_singleton == null)
			return;

		s_singleton.StartCoroutine(s_singleton.out_of_coins_interstitial_android_coroutine());
	}

	IEnumerator out_of_coins_interstitial_android_coroutine()
	{
		// This counter tracks live coroutines. Every exit path must decrement it, or later runs
		// will always see more than 1 and bail out.
		s_no_coins_coroutine_population++;

		if (!NetworkStateManager.isConnected)
		{
			s_no_coins_coroutine_population--;
			yield break;
		}

		if (s_is_new_player)
		{
			s_no_coins_coroutine_population--;
			yield break;
		}

		// test if interstitial has been shown once already this session
		if (s_out_of_coins_interstitial_shown_this_session)
		{
			s_no_coins_coroutine_population--;
			yield break;
		}

		if (!Platforms.IsAmazonUnlocked && s_was_purchase_made)
		{
			s_no_coins_coroutine_population--;
			yield break;
		}

		// date check
		DateTime date_of_last_popup = TimeUtility.get_date_from_key(OUT_OF_COINS_INTERSTITIAL_DATETIME_KEY, DateTime.MinValue);
		// With no saved date the difference is huge, so the first out-of-coins event passes this
		// check.
		TimeSpan time_difference = DateTime.Now - date_of_last_popup;

		//if the amount of time between the last popup and now is below a threshold cancel and do not show popup
		if (time_difference.TotalHours < this.m_hours_between_out_of_coin_interstitials)
		{
			s_no_coins_coroutine_population--;
			yield break;
		}

		//this wait allows the user to press the purchase button
		yield return new WaitForSeconds(10.0f); //amount chosen has no impact because number is greater than the grace period

		//execution might be greater than one due to pin being pressed right at the edge of completing the coroutine. test this already has been called here
		if (s_no_coins_coroutine_population > 1)
		{
			s_no_coins_coroutine_population--;
			yield break;
		}

		//test ooc interstitial has been disabled by a purchase
		if (!s_no_coins_interstitial_enabled)
		{
			s_no_coins_coroutine_population--;
			yield break;
		}

		//test to see if coins are still zero
		if (s_num_player_coins > 0)
		{
			s_no_coins_coroutine_population--;
			yield break;
		}

		//save data fpr datetime check
		TimeUtility.save_date_with_key(OUT_OF_COINS_INTERSTITIAL_DATETIME_KEY, DateTime.Now);

		s_out_of_coins_interstitial_shown_this_session = true;

		AdSystem.show_interstitial(NO_COINS_INTERSTITIAL_ID);

		s_no_coins_coroutine_population--;
	}

	void on_application_resume(bool start_new_session)
	{
		// Only a new session resets the once-per-session limit; a plain resume keeps it.
		if (start_new_session)
			s_out_of_coins_interstitial_shown_this_session = false;
	}
}
