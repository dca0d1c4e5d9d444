/*
 * Immutable holder for what the store returns for one purchase: the order id, receipt and
 * signature, all set once in the constructor.
 */
namespace Elravan.Payments
{
    internal class PurchaseData : IPurchaseData
    {
        public PurchaseData(string orderId, string receipt, string signature)
        {
            OrderId = orderId;
            Receipt = receipt;
            Signature = signature;
        }

        public string OrderId { get; private set; }
        public string Receipt { get; private set; }
        public string Signature { get; private set; }
    }
}
