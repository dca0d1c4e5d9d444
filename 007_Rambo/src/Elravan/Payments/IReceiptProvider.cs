namespace Elravan.Payments
{
    /// <summary>
    /// The store's receipt of a purchase, for the server to check.
    /// </summary>
    public interface IReceiptProvider
    {
        string Receipt { get; }
    }
}
