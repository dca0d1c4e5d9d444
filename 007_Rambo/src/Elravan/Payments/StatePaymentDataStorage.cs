/*
 * Holds one StatePaymentData that one task sets and another reads.
 */
using Elravan.Common;

namespace Elravan.Payments
{
    public class StatePaymentDataStorage : IDataProvider<StatePaymentData>, IDataReceiver<StatePaymentData>
    {
        public StatePaymentData Data { get; set; }
    }
}
