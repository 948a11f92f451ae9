/*
 * Builds the offer list in Awake and relays purchase results. Each element of the IAPOffers.json
 * array becomes an IAPOffer component on this object; its fields are filled by reflection, it is
 * given the platform, and it is subscribed so its results come back here. A success is recorded in
 * PlayerPrefs and for the session before the manager's own event fires. Offers are made even off
 * iOS, where the platform stays null, ReadyForPurchases stays false and restore does nothing.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Collections.Generic;

/// <summary>
/// Holds the game's offers, made on its own object from IAPOffers.json as the inspector would set
/// them, and the store platform they are bought through. Kept across scenes.
/// </summary>
public class IAPManager : MonoBehaviour
{
	private const string MADE_PURCHASE_KEY = "IAPManager::made_purchase";
	private static IAPManager s_instance = null;

	private IIAPPlatform m_platform = null;
	private List<IAPOffer> m_offers = new List<IAPOffer>();

	public event Action<IAPOffer> on_purchase_successful_event;
	public event Action<string> on_purchase_failed_event;

	public static IAPManager Instance
	{
		get
		{
			if (s_instance == null)
			{
				GameObject obj = new GameObject("IAPManager");
				DontDestroyOnLoad(obj);
				s_instance = obj.AddComponent<IAPManager>();
			}
			return s_instance;
		}
	}

	public bool ReadyForPurchases { get; private set; }
	/// <summary>
	/// False without a platform; otherwise true while the platform holds an unanswered transaction.
	/// </summary>
	public bool PurchaseInProgress { get { return m_platform != null && m_platform.has_active_transaction(); } }
	public bool MadePurchaseEver { get { return PlayerPrefs.GetInt(MADE_PURCHASE_KEY, 0) == 1; } }
	public bool MadePurchaseThisSession { get; private set; }
	public IEnumerable<string> all_offer_ids { get { return m_offers.Select(offer => offer.OfferID); } }

	void Awake()
	{
		// Only the iOS store is joined; elsewhere nothing can be bought.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			m_platform = new IAPPlatformIOS();
		}

		string json = File.ReadAllText(Path.Combine(Application.dataPath, "IAPOffers.json"));
		foreach (JsonElement data in JsonDocument.Parse(json).RootElement.EnumerateArray())
		{
			IAPOffer offer = gameObject.AddComponent<IAPOffer>();
			set_fields(offer, data);
			offer.set_iap_platform(m_platform);
			offer.on_purchase_successful_event += offer_purchased;
			offer.on_purchase_failed_event += offer_failed;
			m_offers.Add(offer);
		}

		// Ready only once a platform exists and its init has run, after every offer is wired.
		if (m_platform != null)
		{
			m_platform.init();
			ReadyForPurchases = true;
		}
	}

	public void restore_transactions()
	{
		if (m_platform != null)
		{
			m_platform.restore_transactions();
		}
	}

	/// <summary>
	/// Returns the first offer with this OfferID, or null; get_offer_by_name works the same way on
	/// Name.
	/// </summary>
	public IAPOffer get_offer_by_offer_id(string offer_id)
	{
		return m_offers.FirstOrDefault(offer => offer.OfferID == offer_id);
	}

	public IAPOffer get_offer_by_name(string name)
	{
		return m_offers.FirstOrDefault(offer => offer.Name == name);
	}

	private void offer_purchased(IAPOffer offer)
	{
		PlayerPrefs.SetInt(MADE_PURCHASE_KEY, 1);
		MadePurchaseThisSession = true;
		if (on_purchase_successful_event != null)
		{
			on_purchase_successful_event(offer);
		}
	}

	/// <summary>
	/// Only the error text is passed on; which offer failed is dropped.
	/// </summary>
	private void offer_failed(IAPOffer offer, string error)
	{
		if (on_purchase_failed_event != null)
		{
			on_purchase_failed_event(error);
		}
	}

	// Sets the serialized fields named in the data; "m_offer_actions" lists actions by their
	// IAPOfferActionName with their own fields.
	private static void set_fields(object target, JsonElement data)
	{
		foreach (JsonProperty property in data.EnumerateObject())
		{
			// Field names must match the JSON property names exactly, public or private; a
			// property with no such field is skipped.
			FieldInfo field = target.GetType().GetField(property.Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			if (field == null)
			{
				continue;
			}
			// The action list is appended to rather than replaced, one action per array element.
			if (field.FieldType == typeof(List<IAPOfferAction>))
			{
				((List<IAPOfferAction>)field.GetValue(target)).AddRange(property.Value.EnumerateArray().Select(create_action));
			}
			else
			{
				field.SetValue(target, property.Value.Deserialize(field.FieldType));
			}
		}
	}

	private static IAPOfferAction create_action(JsonElement data)
	{
		string name = data.GetProperty("action").GetString();
		// First throws if no class carries this name; "purchase_coins" resolves to
		// IAPOfferActionPurchaseCoins.
		Type type = typeof(IAPOfferAction).Assembly.GetTypes().First(t => t.GetCustomAttribute<IAPOfferActionNameAttribute>()?.OfferName == name);
		IAPOfferAction action = (IAPOfferAction)Activator.CreateInstance(type);
		// The action's own fields come from the same JSON object that holds its "action" name.
		set_fields(action, data);
		return action;
	}
}
