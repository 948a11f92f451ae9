using System;

/// <summary>
/// What an offer gives when bought. The offers data names each action by its
/// IAPOfferActionNameAttribute.
/// </summary>
public abstract class IAPOfferAction
{
	public abstract bool can_purchase();
	public abstract int get_num_consumables();
	public abstract string get_entitlement_description();
	public abstract void unlock_from_purchase();

	// For purchases the store restores: gives what is not owned yet.
	public virtual bool unlock_from_update()
	{
		if (!can_purchase())
		{
			return false;
		}
		unlock_from_purchase();
		return true;
	}

	public string get_attribute_name()
	{
		IAPOfferActionNameAttribute attribute = (IAPOfferActionNameAttribute)Attribute.GetCustomAttribute(GetType(), typeof(IAPOfferActionNameAttribute));
		return attribute != null ? attribute.OfferName : string.Empty;
	}
}
