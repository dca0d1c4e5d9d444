/*
 * Purchase processor whose button text is the localized "purchase_for_button" string; everything
 * else comes from PurchaseProcessorBase.
 */
using Elravan.Locale;

namespace Elravan.Payments
{
    class CommonPurchaseProcessor : PurchaseProcessorBase
    {
        public CommonPurchaseProcessor(IViewModelFactory factory) : base(factory)
        {
        }

        protected override LocalizedString GetButtonText()
        {
            return "purchase_for_button".Localize ();
        }
    }

}
