/// <summary>
/// Entitlement actions can be bought only while not yet unlocked, and they report zero consumables.
/// </summary>
public abstract class IAPOfferActionEntitlement : IAPOfferAction
{
	protected IAPOfferActionEntitlement() : base()
	{}

	protected abstract bool is_entitlement_unlocked();
	
	public sealed override bool can_purchase()
	{
		return !is_entitlement_unlocked();
	}

	public sealed override int get_num_consumables()
	{
		return 0;
	}

}
