/*
 * Backs the subscription promotion window with a fixed character sprite, a localized title and
 * caption, a button text and a feature list. All values are read on demand from
 * DataCenter.SubscriptionModel for the subscription id in
 * evtedor.ReservedDefId.NarcosClubSubscription. The button text and the feature list follow the
 * live model state.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Rambo.Services.ModelServices;

namespace Rambo.Gui.Controllers.SubscriptionWindow
{
    public class SubscriptionPromotionWindowViewModel : ViewModelBase
    {
        public SubscriptionPromotionWindowViewModel(IViewModelFactory factory) : base(factory) { }

        private SubscriptionModel Model => DataCenter.SubscriptionModel;

        private string SubscriptionId => evtedor.ReservedDefId.NarcosClubSubscription;

        private bool IsFreeTrialAvailable => Model.IsFreeTrialAvailable(SubscriptionId);
        
        public string CharacterSprite => "Escobar";

        public LocalizedString Title =>
            "subscription_promotion_window_title".Localize().ToUpperInvariant();

        public LocalizedString Caption => "subscription_promotion_window_caption".Localize();

        /// <summary>
        /// The free-trial check is made on each read, so the text switches to the VIP wording as
        /// soon as the model reports no trial left.
        /// </summary>
        public LocalizedString SubscriptionButtonText =>
            IsFreeTrialAvailable
                ? "try_for_free".Localize()
                : "become_vip".Localize();

        public IEnumerable<SubscriptionPromotionFeatureViewModel> Features
        {
            // The getter is a lazy iterator, so each enumeration queries the model again and
            // creates new child view models. Only features of the top tier are listed. Each one
            // carries the tier that GetFeatureTier reports for it within that top tier.
            get
            {
                int topTier = Model.GetTopSubscriptionTier(SubscriptionId);
                string[] features = Model.GetAvailableFeatures(SubscriptionId, topTier);
                // OrderBy sorts ascending by UIOrder and keeps the model's order for equal values,
                // so features with UIOrder 1, 3, 2 appear as 1, 2, 3.
                foreach (string featureId in features.OrderBy(GetOrderIndex))
                {
                    int featureTier = Model.GetFeatureTier(SubscriptionId, topTier, featureId);
                    yield return CreateFeatureViewModel(featureId, featureTier);
                }
            }
        }
        
        /// <summary>
        /// The indexer lookup gives the sort key, so every feature id the model returns needs an
        /// entry in ActivatedFeaturesModel.
        /// </summary>
        private int GetOrderIndex(string featureId) =>
            DataCenter.ActivatedFeaturesModel[featureId].UIOrder;

        private SubscriptionPromotionFeatureViewModel CreateFeatureViewModel(string featureId, int tier)
        {
            SubscriptionPromotionFeatureViewModel result = CreateChildViewModel<SubscriptionPromotionFeatureViewModel>();
            result.Initialize(featureId, tier);
            return result;
        }
    }
}
