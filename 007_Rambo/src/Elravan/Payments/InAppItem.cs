/*
 * Plain data for one store product: id, price label and amount, currency, and whether it is a
 * one-time item or a subscription with its periods.
 */
using Rambo.Common;

namespace Elravan.Payments
{
    public class InAppItem
    {
        public enum ProductType
        {
			InApp,
            Subscription,
        }

        public string ProductId { get; set; }

        public string PriceLabel { get; set; }

        public long Price { get; set; }

        public string Currency { get; set; }

		public ProductType Type { get; set; }

		public Period SubscriptionPeriod { get; set; }

		public Period? FreeTrialPeriod { get; set; }
    }
}
