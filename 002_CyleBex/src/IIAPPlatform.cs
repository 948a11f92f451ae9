/// <summary>
/// Store backend that IAPManager initializes, restores through and buys offers with.
/// </summary>
public interface IIAPPlatform
{
	void init();
	void restore_transactions();
	bool has_active_transaction();
	ITransactionInfo make_purchase(string offer_id);
}
