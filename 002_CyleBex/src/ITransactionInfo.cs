/// <summary>
/// Handle of a started purchase: its current status and any error text.
/// </summary>
public interface ITransactionInfo
{
	TransactionResult Status { get; }
	string Error { get; }
}
