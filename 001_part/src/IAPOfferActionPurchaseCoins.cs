/*
 * Coin offer that can always be bought; m_num_coins is both its consumable count and what buying
 * sends to CyleBexJavascriptProxy.
 */
using UnityEngine;

[IAPOfferActionName("purchase_coins")]
public class IAPOfferActionPurchaseCoins : IAPOfferActionConsumable
{
	[SerializeField] private int m_num_coins = 0;

	public override bool can_purchase()
	{
		return true;
	}

	public override int get_num_consumables()
	{
		return m_num_coins;
	}

	public override void unlock_from_purchase()
	{
		CyleBexJavascriptProxy.s_instance.purchase_coins(m_num_coins);
	}
}
