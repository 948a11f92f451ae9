/// <summary>
/// One store transaction at a time: the platform answers it by setting its Status and clearing
/// m_active_transaction.
/// </summary>
public abstract class IAPPlatformImpl<T> : IIAPPlatform where T : TransactionInfo, new()
{
	protected T m_active_transaction = null;

	public abstract void init();
	public abstract void restore_transactions();
	protected abstract void make_purchase_internal(T info);

	public bool has_active_transaction()
	{
		return m_active_transaction != null;
	}

	public ITransactionInfo make_purchase(string offer_id)
	{
		T info = new T();
		info.Status = TransactionResult.Ongoing;
		info.ProductID = offer_id;
		m_active_transaction = info;
		make_purchase_internal(info);
		return info;
	}
}
