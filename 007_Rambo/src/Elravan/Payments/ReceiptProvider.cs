/*
 * Holds a receipt string that is fixed at construction and exposes it through IReceiptProvider.
 */
namespace Elravan.Payments
{
    public class ReceiptProvider : IReceiptProvider
    {
        public ReceiptProvider(string receipt)
        {
            Receipt = receipt;
        }

        public string Receipt { get; private set; }
    }
}
