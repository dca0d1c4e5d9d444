/*
 * Market in-app entry built from a revenue payment wall slot: the slot's sku goes to the base
 * in-app data, and the slot and its wall id are kept for later reads.
 */
using Elravan.Payments;
using ScientificRevenuePlugin;

namespace Rambo.Gui.Data
{
    public class MarketSrInAppData : MarketInAppData
    {
        public MarketSrInAppData(SRPaymentWallSlot slot, string paymentWallId, IPaymentManager paymentManager)
            : base(slot.sku, paymentManager)
        {
            Slot = slot;
            PaymentWallId = paymentWallId;
        }

        public SRPaymentWallSlot Slot { get; private set; }

        public string PaymentWallId { get; private set; }
    }
}
