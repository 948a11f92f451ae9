/*
 * Runs the purchase of one in-app offer. purchase logs a metric and rejects offers with no ID or
 * that aren't available. Otherwise it asks the platform given to set_iap_platform for a
 * transaction and returns it. A coroutine checks that transaction each frame until it leaves
 * Ongoing, then either runs every action's purchase unlock and raises the success event, or raises
 * the failure event, which also logs a metric. The same action list answers availability,
 * entitlement and consumable queries, and set_iap_platform must be called before a purchase
 * reaches the platform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class IAPOffer : MonoBehaviour
{
	private IIAPPlatform m_iap_platform = null;
	[SerializeField] private bool m_enabled = false;
	[SerializeField] private string m_name = string.Empty;
	[SerializeField] private string m_offer_id = string.Empty;
	/// <summary>
	/// Each action is one thing the offer grants; the offer can be bought only while it is enabled
	/// and every action reports can_purchase.
	/// </summary>
	[SerializeField] private List<IAPOfferAction> m_offer_actions = new List<IAPOfferAction>();

	// Can be set when the iap item gets its info from the main iap controller
	private string m_price = string.Empty;

	public event System.Action<IAPOffer> on_purchase_successful_event;
	public event System.Action<IAPOffer, string> on_purchase_failed_event;

	public string Name										{get{return m_name;} }
	public string OfferID									{get{return m_offer_id;} }
	public string Price										{get{return m_price;} set{m_price = value;}}
	public bool OfferEnabled								{get{return m_enabled;} set{m_enabled = value;}}

	public void set_iap_platform(IIAPPlatform platform)
	{
		m_iap_platform = platform;
	}

	/// <summary>
	/// Returns null when the purchase is rejected, after the failure event has already fired; the
	/// initiated metric is logged even for rejected attempts.
	/// </summary>
	public ITransactionInfo purchase()
	{
		Dictionary<string, string> purch_info = new Dictionary<string, string>();
		purch_info.Add ("offer", Name);
		Metrics.track_event (new MetricEventData("PurchaseInitiated", "Monetization", "IAP", purch_info));

		if (string.IsNullOrEmpty(m_offer_id))
		{
			string error = "No offer ID found for IAPOffer " + Name;
			invoke_purchase_failed_event(error);
			return null;
		}
		if (!available_for_purchase())
		{
			string error = "Offer " + Name + " ID " + OfferID + " unavailable for purchase";
			invoke_purchase_failed_event(error);
			return null;
		}

		ITransactionInfo info = m_iap_platform.make_purchase(m_offer_id);
		// The coroutine belongs to this component, so deactivating or destroying its GameObject
		// stops the polling and no result event fires.
		StartCoroutine(purchase_coroutine(info));
		return info;
	}

	private IEnumerator purchase_coroutine(ITransactionInfo info)
	{
		while(info.Status == TransactionResult.Ongoing)
		{
			yield return new WaitForEndOfFrame();
		}

		// Any final status other than Successful, not only Failed, takes the failure path with the
		// transaction's Error text.
		if (info.Status == TransactionResult.Successful)
		{
			// Items are granted before listeners hear of success, so handlers see the unlocked
			// state.
			unlock();
			invoke_purchase_successful_event();
		}
		else
		{
			invoke_purchase_failed_event(info.Error);
		}
	}
	
	private void unlock()
	{
		foreach(IAPOfferAction action in m_offer_actions)
		{
			action.unlock_from_purchase();
		}
	}

	// Only take Entitlements into account when considering showing to the user
	// Don't want to show that you own Consumables, that's not the way players thinks about them.
	public bool has_entitlements()
	{
		foreach (IAPOfferAction action in m_offer_actions)
		{
			IAPOfferActionEntitlement ent = action as IAPOfferActionEntitlement;
			if (ent != null)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Grants entitlements through unlock_from_update rather than the purchase path, skipping
	/// consumable actions.
	/// </summary>
	public void unlock_entitlements()
	{
		foreach(IAPOfferAction action in m_offer_actions)
		{
			IAPOfferActionEntitlement ent = action as IAPOfferActionEntitlement;
			if (ent != null)
			{
				ent.unlock_from_update();
			}
		}
	}

	private void invoke_purchase_successful_event()
	{
		if (on_purchase_successful_event != null)
		{
			on_purchase_successful_event(this);
		}
	}
	private void invoke_purchase_failed_event(string error)
	{
		Dictionary<string, string> purchase_info = new Dictionary<string, string>();
		purchase_info.Add ("reason", error);
		purchase_info.Add ("offer",Name);
		Metrics.track_event (new MetricEventData("PurchaseFailed", "Monetization", "IAP", purchase_info));

		if (on_purchase_failed_event != null)
		{
			on_purchase_failed_event(this, error);
		}
	}

    /// <summary>
    /// With an empty action list, an enabled offer counts as available.
    /// </summary>
    public bool available_for_purchase()
    {
        if (!OfferEnabled)
        {
            return false;
        }
        foreach(IAPOfferAction action in m_offer_actions)
        {
            if (!action.can_purchase())
            {
                return false;
            }
        }

        return true;
    }

	// Returns number of times each consumable is bought by this offer
	public Dictionary<string, int> get_consumable_info()
	{
		Dictionary<string, int> consumables = new Dictionary<string, int>();

		foreach (IAPOfferAction action in m_offer_actions)
		{
			string name = action.get_attribute_name();
			int num_consumables = action.get_num_consumables();

			// Totals counts per attribute name. A zero count never creates an entry but is added
			// to an existing one: (coins 0) then (coins 5) gives coins 5, and (coins 5) then
			// (coins 0) also gives 5.
			int existing_amount = 0;
			if (consumables.TryGetValue(name, out existing_amount))
			{
				existing_amount += num_consumables;
				consumables[name] = existing_amount;
			}
			else if (num_consumables != 0)
			{
				consumables.Add(name, num_consumables);
			}
		}

		return consumables;
	}

	public Dictionary<string, System.Collections.Generic.List<string>> get_entitlement_info()
	{
		Dictionary<string, List<string>> entitlements = new Dictionary<string, List<string>>();

		foreach (IAPOfferAction action in m_offer_actions)
		{
			string attribute_name = action.get_attribute_name();
			string desc = action.get_entitlement_description();
			List<string> attribute_list = null;
			// An entry is created only for a non-empty description, but once it exists every later
			// description for that name is appended, even an empty one.
			if (entitlements.TryGetValue(attribute_name, out attribute_list))
			{
				attribute_list.Add(desc);
			}
			else if (!string.IsNullOrEmpty(desc))
			{
				attribute_list = new List<string>();
				attribute_list.Add(desc);
				entitlements.Add(attribute_name, attribute_list);
			}
		}

		return entitlements;
	}
}
