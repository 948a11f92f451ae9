/*
 * Starts store purchases for named offers and keeps the purchase button locked while a store
 * request runs. purchase_item checks the connection, store readiness, any purchase in progress and
 * a per-offer cooldown, then starts an animated status message and the purchase. The store
 * manager's success and failure events, subscribed in Start and removed in OnDestroy, unlock the
 * button again. Cooldown timers are keyed by offer name plus "_Cooldown" and are set for new
 * players and after each successful purchase.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class InAppPurchasing : MonoBehaviour
{
	private string buy_remove_ads_id = null;
	
	private TextMesh m_text_communicating	= null;
	private TextMesh m_text_bought_coins_message = null;
	/// <summary>
	/// Cleared when a purchase starts and set by the success and failure handlers; setting it also
	/// ends the status-message loop.
	/// </summary>
	private bool m_allow_purchase_button_press = true;

	private float m_bought_coins_message_start_time = 0;
	private float m_time_since_last_successful_purchase = -1;
	[NonSerialized]
	private static string RESTORED_TRANSACTIONS_PREF = "IAP::has_restored_transactions";
	
	private float m_defualt_msg_display_secs = 3f;
	
	private string EMPTY_STRING = System.String.Empty;
	
	private string MSG_PURCHASE_CANCELLED = "Purchase Cancelled";
	private string MSG_COMMUNICATING_WITH_ITUNES = "Communicating with iTunes";
	private string MSG_BILLING_NOT_SUPPORTED = "Billing is not supported\non this device";
	
	private bool m_loaded_data;
	
	// Use this for initialization
	public void Start() 
	{
		GameState.IAP_script = this;
		
		IAPManager.Instance.on_purchase_successful_event += purchase_complete;
		IAPManager.Instance.on_purchase_failed_event += purchase_failed;
		
		load_data();
		
		// Restores transactions only while this pref is unset; the flag is saved right after the
		// request, whatever the request's result.
		if (sTools.Get_Pref(RESTORED_TRANSACTIONS_PREF, 0) == 0)
		{
			IAPManager.Instance.restore_transactions();
			sTools.Set_Pref(RESTORED_TRANSACTIONS_PREF, 1);
		}
		
		// Either of the two no-ads prefs set to 1 disables ads.
		if ( sTools.Get_Pref("IAP_no_ads", 0) == 1 || sTools.Get_Pref("IAB_no_ads", 0) == 1 )
		{
			AdSystemForSeasons.set_ads_disabled(true);
		}
		
		// A missing coin key marks a new player, who starts with every offer's cooldown already
		// running.
		if (!PlayerPrefs.HasKey("Christmas_total_coins"))
			set_initial_cooldown_state();
	}

	public void OnDestroy()
	{
		IAPManager.Instance.on_purchase_successful_event -= purchase_complete;
		IAPManager.Instance.on_purchase_failed_event -= purchase_failed;
	}
	
	private void set_initial_cooldown_state()
	{
		foreach(string offer_id in IAPManager.Instance.all_offer_ids)
		{
			if(string.IsNullOrEmpty(offer_id))
	            continue;
			
			IAPOffer offer = IAPManager.Instance.get_offer_by_offer_id(offer_id);
			if(offer != null)
			{
				float cool_down_sec = ABVariables.get_iap_cooldown(offer.Name);
				// Offers with no positive cooldown get no timer.
				if(cool_down_sec > 0)
				{
					CyleBex.TimerManager.clear_timer(offer.Name + "_Cooldown");
					CyleBex.TimerManager.add_date_timer(offer.Name + "_Cooldown", System.DateTime.UtcNow.AddSeconds(cool_down_sec), true);
				}
			}
		}
	}
	
	// Textmesh that communicates successful purhcase showed?
	public bool can_press_purchase_button()
	{
		return m_allow_purchase_button_press;
	}
	
	public IEnumerator communicating_with_itunes_text_coroutine()
	{
		string msg_output = MSG_COMMUNICATING_WITH_ITUNES;
		
		m_allow_purchase_button_press = false;
		PopupMessage.show(PopupMessage.PopupType.STATUS_MSG, msg_output);
		yield return new WaitForSeconds(0.2f);
		
		int MSG_OUTPUT_MAX_LENGTH = MSG_COMMUNICATING_WITH_ITUNES.Length + 3;
		// Runs until a handler sets the flag, adding a dot every 0.2 seconds and starting over
		// after three: base text, one dot, two, three, then the base text again.
		while( ! m_allow_purchase_button_press )
		{
			if( msg_output.Length < MSG_OUTPUT_MAX_LENGTH )
				msg_output = msg_output + ".";
			else
				msg_output = MSG_COMMUNICATING_WITH_ITUNES;

			PopupMessage.show(PopupMessage.PopupType.STATUS_MSG, msg_output);
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	public void purchase_item(string name)
	{
	  	if (!NetworkStateManager.isConnected)
		{
			PopupMessage.instance.show_no_internet_message();
			return;
		}
		
	  if (!IAPManager.Instance.ReadyForPurchases)
	  {
		  return;
	  }
		
	  if (IAPManager.Instance.PurchaseInProgress)
        {
	        return;
	    }
		
		IAPOffer iapOffer = null;
		iapOffer = IAPManager.Instance.get_offer_by_name (name);

		// check if offer is still on the cooldown
	    if (CyleBex.TimerManager.get_time_remaining (iapOffer.Name + "_Cooldown").TotalSeconds > 0)
	    {
	        return;
	    }
		
		// The coroutine starts before purchase() so that the button is locked before the store can
		// reply.
		StartCoroutine( communicating_with_itunes_text_coroutine() );
		iapOffer.purchase ();
	}
	
	public void purchase_complete(IAPOffer purchase)
	{
		// Restarts this offer's cooldown from the current time.
		float cool_down_sec = ABVariables.get_iap_cooldown(purchase.Name);
		if(cool_down_sec > 0)
		{
			CyleBex.TimerManager.clear_timer(purchase.Name + "_Cooldown");
			CyleBex.TimerManager.add_date_timer(purchase.Name + "_Cooldown", System.DateTime.UtcNow.AddSeconds(cool_down_sec), true);
		}
		
		OutOfCoinsInterstitial.was_purchase_made = IAPManager.Instance.MadePurchaseEver;
		
		m_allow_purchase_button_press = true;
	}
	
	public void purchase_failed(string error)
	{
		// Unlocking here ends the dots loop at its next tick; the popup follows half a second
		// later.
		m_allow_purchase_button_press = true;
		StartCoroutine( purchase_failed_text_coroutine() );
	}
	
	public IEnumerator purchase_failed_text_coroutine()
	{
		yield return new WaitForSeconds(0.5f);
		
		if (NetworkStateManager.isConnected)
			PopupMessage.show(PopupMessage.PopupType.STATUS_MSG, MSG_PURCHASE_CANCELLED, m_defualt_msg_display_secs);
		else
			PopupMessage.instance.show_no_internet_message();
		
		yield return new WaitForSeconds(m_defualt_msg_display_secs);
		m_allow_purchase_button_press = true;
	}
	
	// Loads whether a purchase was ever made
	private void load_data()
	{
		OutOfCoinsInterstitial.was_purchase_made = IAPManager.Instance.MadePurchaseEver;
	}
	
	// Return if any purchase was made this session
	public static bool was_purchase_made_this_session()
	{
		return IAPManager.Instance.MadePurchaseThisSession;
	}
	
	public bool was_purchase_made()
	{
		return IAPManager.Instance.MadePurchaseEver;
	}
}
