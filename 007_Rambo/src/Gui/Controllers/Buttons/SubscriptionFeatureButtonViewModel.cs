/*
 * Abstract model for a subscription feature button. Subclasses supply the label, the active and
 * usable flags, the subscription id and the feature action.
 */
using Elravan.Locale;

namespace Rambo.Gui.Controllers.Buttons
{
    public abstract class SubscriptionFeatureButtonViewModel : ButtonViewModel
    {
        public abstract LocalizedString ButtonText { get; }
        public abstract bool IsFeatureActive { get; }
        public abstract bool CanFeatureBeUsed { get; }
        public abstract string SubscriptionId { get; }
        public abstract void UseFeature();

        protected SubscriptionFeatureButtonViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        /// <summary>
        /// UseFeature runs before the base click, and only while CanFeatureBeUsed is true.
        /// </summary>
        public override void OnButtonClicked()
        {
            if (!CanFeatureBeUsed)
            {
                return;
            }

            UseFeature();
            base.OnButtonClicked();
        }
    }
}
