/*
 * Ad removal counts as owned when either the IAP_no_ads or the IAB_no_ads pref is 1; buying calls
 * CyleBexJavascriptProxy.remove_ads.
 */
using UnityEngine;

[IAPOfferActionName("remove_ads")]
public class IAPOfferActionRemoveAds : IAPOfferActionEntitlement
{
	protected override bool is_entitlement_unlocked()
	{
		return sTools.Get_Pref("IAP_no_ads", 0) == 1 || sTools.Get_Pref("IAB_no_ads", 0) == 1;
	}

	public override string get_entitlement_description()
	{
		return "No Ads";
	}

	public override void unlock_from_purchase()
	{
		CyleBexJavascriptProxy.s_instance.remove_ads();
	}
}
