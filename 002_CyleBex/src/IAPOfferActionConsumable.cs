public abstract class IAPOfferActionConsumable : IAPOfferAction
{
	protected IAPOfferActionConsumable() : base()
	{}

	/// <summary>
	/// Sealed false keeps consumables out of restore and update unlocks.
	/// </summary>
	public sealed override bool unlock_from_update() // Only unlocks entitlements
	{
		return false;
	}

	/// <summary>
	/// An empty description means a consumable never creates an entitlement entry.
	/// </summary>
	public sealed override string get_entitlement_description() // run get_consumable_info if you want to know what you get from a consumble
	{
		return string.Empty;
	}
	
}
