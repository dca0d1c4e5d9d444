/*
 * Supplies the localized promo text and button label for the subscription hire tooltip; both are
 * localized again on each read.
 */
using Elravan.Locale;

namespace Rambo.Gui.Controllers
{
    public class SubscriptionHireTooltipViewModel : ViewModelBase
    {
        public SubscriptionHireTooltipViewModel(IViewModelFactory factory)
            : base(factory)
        { }

        public LocalizedString JoinVipClubText
        {
            get { return "subscription_promo_hire_tooltip_text".Localize(); }
        }

        public LocalizedString JoinVipClubButtonText
        {
            get { return "subscription_promo_hire_tooltip_button".Localize(); }
        }
    }
}
