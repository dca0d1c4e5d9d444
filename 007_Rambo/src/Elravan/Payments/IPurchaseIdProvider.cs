namespace Elravan.Payments
{
    /// <summary>
    /// The server's id of a purchase, for checking its status.
    /// </summary>
    public interface IPurchaseIdProvider
    {
        int PurchaseId { get; }
    }
}
