/*
 * Holds the tooltip text and an optional required subscription tier. Initialize stores both and
 * raises change notifications so bound views refresh.
 */
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Services.ViewServices;
using Rambo.Utils;

namespace Rambo.Gui.Controllers
{
    public class RewardTooltipContentViewModel : ViewModelBase
    {
        private int? requiredTierLevel;

        public RewardTooltipContentViewModel(IViewModelFactory factory) : base(factory) {}

        public LocalizedString TooltipText { get; private set; }

        /// <summary>
        /// No required tier means always available; otherwise a current tier must exist and be at
        /// least the required one.
        /// </summary>
        public bool IsAvailable => !requiredTierLevel.HasValue ||
                                   (DataCenter.AdditionalRewardsModel.CurrentTierLevel.HasValue &&
                                    DataCenter.AdditionalRewardsModel.CurrentTierLevel >= requiredTierLevel);
        
        public LocalizedString ActivateRewardButtonText
        {
            get
            {
                // Shows one above the found tier level, so level 0 is shown as 1.
                var tierLevel = FindNearestSubscriptionTierLevel() + 1;
                return "activate_additional_reward_button_text".Localize(tierLevel);
            }
        }

        public int FindNearestSubscriptionTierLevel()
        {
            // Without a required tier, the search starts from tier 0.
            var tierLevel = requiredTierLevel ?? 0;
            return DataCenter.AdditionalRewardsModel.FindNearestSubscriptionTierLevel(tierLevel);
        }

        public void Initialize(LocalizedString tooltipText, int? requiredTierLevel)
        {
            this.requiredTierLevel = requiredTierLevel;
            ChangeProperty(() => TooltipText, tooltipText);
            PropertyChanged(() => IsAvailable);
            // The button text is refreshed only when a tier is required, since without one
            // IsAvailable is true and the button stays hidden.
            if (requiredTierLevel.HasValue)
                PropertyChanged(() => ActivateRewardButtonText);
        }
    }
}
