/*
 * Exposes one activated feature's definition data, looked up by the id given to Initialize, as a
 * UI sort key plus a per-tier icon and localized texts.
 */
using Elravan.Locale;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.ServcieContainer;
using lanvetor.rambo.defData;

namespace Rambo.Models
{
    public class ActivatedFeatureModel : ModelBase, IChildModel
    {
        private string featureId;

        void IChildModel.Initialize(string featureId)
        {
            this.featureId = featureId;
        }

        /// <summary>
        /// Looked up again on every access, so Initialize must run first and the id must exist in
        /// the feature defs.
        /// </summary>
        private ActivatedFeatureDef Def
        {
            get
            {
                return Logic.Defs.activatedFeatures.features[featureId];
            }
        }

        private ActivatedFeatureTierDef GetTierDef(int tier)
        {
            return Def.tiers[tier];
        }

        public int UIOrder
        {
            get
            {
                // A feature without uiOrder gets int.MaxValue and so sorts after every ordered
                // feature.
                return Def.uiOrder ?? int.MaxValue;
            }
        }

        public ActivatedFeatureDescription GetDescription(int tier)
        {
            var tierDef = GetTierDef(tier);
            return new ActivatedFeatureDescription
            {
                IconName = tierDef.icon,
                DescriptionText = tierDef.descriptionText.Localize(),
                TooltipText = tierDef.tooltipText.Localize()
            };
        }
    }
}
