/*
 * One purchase of a product, run as a disposable task. It exposes its purchase data directly and
 * through a provider and receiver pair, gives state data through another pair, and keeps the last
 * error code.
 */
using System;
using Elravan.Common;

namespace Elravan.Payments
{
    public interface IPayment : ITask<IPayment>, IDisposable
    {
        string ProductId { get; }
        int LastErrorResponseCode { get; }

        IPurchaseData PurchaseData { get; }
        IDataProvider<IPurchaseData> PurchaseDataProvider { get; }
        IDataReceiver<IPurchaseData> PurchaseDataReceiver { get; }
        IDataProvider<StatePaymentData> StatePaymentDataProvider { get; }
        IDataReceiver<StatePaymentData> StatePaymentDataReceiver { get; }
    }
}
