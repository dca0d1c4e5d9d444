/*
 * Market entry for an in-app purchase, carrying the payment manager alongside its DefId.
 */
using Elravan.Payments;

namespace Rambo.Gui.Data
{
    public class MarketInAppData : MarketElementData
    {
        public readonly IPaymentManager PaymentManager;

        public MarketInAppData(string defId, IPaymentManager paymentManager) : base(defId, null, -1)
        {
            PaymentManager = paymentManager;
        }
    }
}
