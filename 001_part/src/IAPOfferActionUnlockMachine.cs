/*
 * Machine unlock: owned when the pref named by m_owned_pref is 1, described by m_machine itself,
 * and bought by passing m_machine to CyleBexJavascriptProxy.unlock_machine.
 */
using UnityEngine;

[IAPOfferActionName("unlock_machine")]
public class IAPOfferActionUnlockMachine : IAPOfferActionEntitlement
{
	[SerializeField] private string m_machine = string.Empty;
	[SerializeField] private string m_owned_pref = string.Empty;

	protected override bool is_entitlement_unlocked()
	{
		return sTools.Get_Pref(m_owned_pref, 0) == 1;
	}

	public override string get_entitlement_description()
	{
		return m_machine;
	}

	public override void unlock_from_purchase()
	{
		CyleBexJavascriptProxy.s_instance.unlock_machine(m_machine);
	}
}
