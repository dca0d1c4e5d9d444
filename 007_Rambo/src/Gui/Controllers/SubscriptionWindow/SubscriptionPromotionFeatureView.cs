/*
 * Unity view for one feature line in the promotion window; its single binding writes the feature
 * description into a text label through a write-only property.
 */
using System;
using System.Linq.Expressions;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.SubscriptionWindow
{
    [Resource("Gui/Subscription/SubscriptionPromotionFeature")]
    public class SubscriptionPromotionFeatureView : GuiView<SubscriptionPromotionFeatureViewModel>
    {
        [UnityEngine.SerializeField]
        private Text featureDescriptionText;

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => FeatureDescription, vm => vm.FeatureDescription);
        }

        private Elravan.Locale.LocalizedString FeatureDescription
        {
            get { throw new NotSupportedException(); }
            set { featureDescriptionText.text = value; }
        }
    }
}
