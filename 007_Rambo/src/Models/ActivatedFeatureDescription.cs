/*
 * Display data for an activated feature: icon name, description text and tooltip text.
 */
using Elravan.Locale;

namespace Rambo.Models {
    public struct ActivatedFeatureDescription {
        public string IconName;
        public LocalizedString DescriptionText;
        public LocalizedString TooltipText;
    }

}
