/// <summary>
/// Contract whose only member is a read-only sale name string.
/// </summary>
public interface IIAPSale
{
    string SaleName { get; }
}
