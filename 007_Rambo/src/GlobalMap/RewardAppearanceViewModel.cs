/*
 * Defines the contract that reward elements bind to: subclasses supply the icon, count, guarantee,
 * count visibility and layout type, and they may also set a bonus amount and a tooltip.
 */
using Elravan.Locale;

namespace Rambo.GlobalMap
{
    public abstract class RewardAppearanceViewModel : ViewModelBase
    {
        protected RewardAppearanceViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public abstract string Icon { get; }
        public abstract int Count { get; }
        public abstract bool IsGuaranteed { get; }
        public abstract RewardAppearanceType AppearanceTypeType { get; }
        public int Bonus { get; protected set; }
        public LocalizedString BonusToolTip { get; protected set; }
        public abstract bool CountAvailable { get; }
    }
}
