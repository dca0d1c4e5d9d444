/*
 * Picks the currency and integer price for a product. It uses the store item's values when the
 * item has a currency, and otherwise falls back to USD with the price from the product's value
 * definition.
 */
using Rambo.SharedLogic;

namespace Elravan.Payments
{
    internal class PriceDataProvider
    {
        public PriceDataProvider(ISharedLogic logic, string productId, InAppItem inAppItem)
        {
            if (inAppItem == null || string.IsNullOrEmpty(inAppItem.Currency))
            {
                Currency = "USD";
                var productValueId = logic.Defs.products[productId].valueId;
                Price = logic.Defs.productValues[productValueId].usdPrice;
            }
            else
            {
                Currency = inAppItem.Currency;
                // The cast drops any fractional part, so a price of 4.99 becomes 4.
                Price = (int) inAppItem.Price;
            }
        }

        public string Currency { get; private set; }
        public int Price { get; private set; }
    }
}
