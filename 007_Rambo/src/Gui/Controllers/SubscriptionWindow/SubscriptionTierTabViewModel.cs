/*
 * Supplies one tier tab with its icon name and a best-offer flag, both read from the subscription
 * model. SetSubscription must be called first to set the subscription id and tier. That call then
 * raises a change for every property so the tab view reloads.
 */
using Rambo.Services.ModelServices;

namespace Rambo.Gui.Controllers.SubscriptionWindow
{
    public class SubscriptionTierTabViewModel : ViewModelBase
    {
        private string subscriptionId;
        private int tier;

        public SubscriptionTierTabViewModel(IViewModelFactory factory) : base(factory) { }
        
        public string IconName => Model.GetTierIconName(subscriptionId, tier);

        public bool CanShowBestOfferIcon
        {
            get
            {
                int? tag = Model.GetActiveSubscriptionTier(subscriptionId);
                int topTier = Model.GetTopSubscriptionTier(subscriptionId);
                
                bool isTop = tier == topTier;
                // The HasValue check keeps a missing active tier from counting as the top tier
                // being active.
                bool isActiveTag = tag == topTier && tag.HasValue;
                // Only the top-tier tab shows the marker, and only while the top tier is not the
                // active one. With a top tier of 3 and nothing active, tab 3 shows it. Once tier 3
                // is active, no tab shows it.
                return !isActiveTag && isTop;
            }
        }
        
        private SubscriptionModel Model => DataCenter.SubscriptionModel;

        public void SetSubscription(string subscriptionId, int tier)
        {
            this.subscriptionId = subscriptionId;
            this.tier = tier;
            
            AllPropertiesChanged();
        }
    }
}
