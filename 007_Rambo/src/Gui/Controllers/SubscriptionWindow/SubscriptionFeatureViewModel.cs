/*
 * View model for one subscription feature row. SetFeature records a feature id and tier, then
 * looks up that feature's activated-feature model in the data center. It copies the icon,
 * description and tooltip of that tier's description into its properties and then announces that
 * all properties changed. Until a non-empty feature id is set, bindings do not refresh.
 */
using Elravan.Locale;
using Rambo.Models;

namespace Rambo.Gui.Controllers.SubscriptionWindow
{
    public class SubscriptionFeatureViewModel : ViewModelBase
    {
        private string featureId;
        private int tier;

        public SubscriptionFeatureViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        #region Properties

        private ActivatedFeatureModel Model
        {
            // Looked up by feature id on every access.
            get { return DataCenter.ActivatedFeaturesModel[featureId]; }
        }

        public override bool CanRefreshBindings
        {
            get { return string.IsNullOrEmpty(featureId) == false; }
        }

        public string IconName { get; private set; }

        public LocalizedString DescriptionText { get; private set; }

        public LocalizedString TooltipText { get; private set; }

        #endregion

        private void UpdateDescription()
        {
            ActivatedFeatureDescription description = Model.GetDescription(tier);
            IconName = description.IconName;
            DescriptionText = description.DescriptionText;
            TooltipText = description.TooltipText;
        }

        public void SetFeature(string featureId, int tier)
        {
            this.featureId = featureId;
            this.tier = tier;
            // Values are copied before AllPropertiesChanged, so the view reads the new
            // description.
            UpdateDescription();
            AllPropertiesChanged();
        }
    }
}
