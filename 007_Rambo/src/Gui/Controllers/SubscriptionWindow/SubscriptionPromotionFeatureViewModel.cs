/*
 * View model for one feature line in the promotion window. Initialize stores a feature id and tier
 * and announces that all properties changed. FeatureDescription is recomputed on every read from
 * the activated-feature model's description for that tier.
 */
using System;
using System.Linq.Expressions;
using Elravan.Locale;
using Rambo.Models;

namespace Rambo.Gui.Controllers.SubscriptionWindow
{
    public class SubscriptionPromotionFeatureViewModel : ViewModelBase
    {
        private string featureId;
        private int tier;

        public SubscriptionPromotionFeatureViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        #region Properties

        private ActivatedFeatureModel Model
        {
            get { return DataCenter.ActivatedFeaturesModel[featureId]; }
        }

        public LocalizedString FeatureDescription
        {
            get { return Model.GetDescription(tier).DescriptionText; }
        }

        /// <summary>
        /// Bindings stay inactive until a non-empty feature id is set, because the model lookup
        /// needs that id.
        /// </summary>
        public override bool CanRefreshBindings
        {
            get
            {
                return String.IsNullOrEmpty(featureId) == false;
            }
        }

        #endregion

        public void Initialize(string featureId, int tier)
        {
            this.featureId = featureId;
            this.tier = tier;
            AllPropertiesChanged();
        }
    }
}
