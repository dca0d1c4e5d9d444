/*
 * A single mutable slot that is both provider and receiver of purchase data, so whatever one
 * holder writes, every holder of the same instance reads.
 */
using Elravan.Log;

namespace Elravan.Payments
{
    public class PurchaseDataStorage : IDataProvider<IPurchaseData>, IDataReceiver<IPurchaseData>
    {
        public PurchaseDataStorage()
        {
        }

        public IPurchaseData Data { get; set; }
    }
}
