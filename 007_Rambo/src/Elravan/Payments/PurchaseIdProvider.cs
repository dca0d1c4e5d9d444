/*
 * Wraps a purchase id that is fixed at construction behind IPurchaseIdProvider.
 */
namespace Elravan.Payments
{
    public class PurchaseIdProvider : IPurchaseIdProvider
    {
        public PurchaseIdProvider(int id)
        {
            PurchaseId = id;
        }

        public int PurchaseId { get; private set; }
    }
}
