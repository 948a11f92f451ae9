/*
 * Defines transaction records that hold status, product ID and error, and an iOS platform that
 * hands purchases to AppStore and restores owned products. The purchase callback fills in the
 * record and clears m_active_transaction. A restore waits, checking each frame, until no
 * transaction is active, then unlocks the entitlements of each restored offer.
 */
using UnityEngine;
using System.Collections;

public abstract class TransactionInfo : ITransactionInfo
{
	protected TransactionInfo() : base()
	{}

	public TransactionResult Status							{ get; set; }
	public string ProductID									{ get; set; }
	public string Error										{ get; set; }
}

public class TransactionInfoAmazon : TransactionInfo
{
	public TransactionInfoAmazon() : base()
	{}
}

public class TransactionInfoGoogle : TransactionInfo
{
	public TransactionInfoGoogle() : base()
	{}
}

public class TransactionInfoIOS : TransactionInfo
{
	public TransactionInfoIOS() : base()
	{}
}

public class IAPPlatformIOS : IAPPlatformImpl<TransactionInfoIOS>
{
	public IAPPlatformIOS() : base()
	{}

	#region IIAPPlatformImpl
	public override void init()
	{

	}
	public override void restore_transactions()
	{
		// We can't begin restoring while we have an ongoing transaction
		if (m_active_transaction == null)
		{
			begin_restore_transactions();
		}
		else
		{
			CoroutineManager.Instance.start_coroutine(this, "wait_for_transaction_to_finish", wait_for_transaction_to_finish());
		}
	}

	private IEnumerator wait_for_transaction_to_finish()
	{
		while (true)
		{
			if (m_active_transaction == null)
			{
				begin_restore_transactions();
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
	}

	private void begin_restore_transactions()
	{
		// Product IDs that IAPManager doesn't know are ignored.
		AppStore.Instance.restore(delegate(string product_id)
		{
			IAPOffer offer = IAPManager.Instance.get_offer_by_offer_id(product_id);
			if (offer != null)
				offer.unlock_entitlements();
		});
	}
	#endregion IIAPPlatformImpl

	#region IAPPlatformImpl
	protected override void make_purchase_internal(TransactionInfoIOS info)
	{
		AppStore.Instance.purchase(info.ProductID, delegate(string error)
		{
			info.Error = error;
			// A null error means success; any non-null error, even an empty string, marks the
			// transaction failed.
			info.Status = (error == null) ? TransactionResult.Successful : TransactionResult.Failed;
			// Clearing this lets a restore waiting in wait_for_transaction_to_finish go ahead.
			m_active_transaction = null;
		});
	}
	#endregion IAPPlatformImpl
}
