/*
 * Pairs a pending payment id with purchase data rebuilt from the pending payment record;
 * CreatePurchaseData always reads the record's android field.
 */
using lanvetor.rambo.gameData;

namespace Elravan.Payments
{
    public class StatePaymentData
    {
        public StatePaymentData(int pendingPaymentId, PendingPaymentData data)
        {
            PendingPaymentId = pendingPaymentId;
            Data = CreatePurchaseData(data);
        }

        public int PendingPaymentId { get; private set; }
        public IPurchaseData Data { get; private set; }

        private IPurchaseData CreatePurchaseData(PendingPaymentData data)
        {
            return new Android.AndroidPurchaseData(data.android);
        }
    }
}
