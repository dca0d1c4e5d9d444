/*
 * Decides whether a wrapped reward counts as additional, meaning it has a required tier, and
 * whether the player's current tier unlocks it. Initialize must run before bindings or the tooltip
 * are used, since both depend on the reward it stores.
 */
using Elravan.Common;
using Rambo.SharedLogic;

namespace Rambo.Gui.Controllers.NpcChain
{
    public class AdditionalRewardWrapperViewModel : ViewModelBase
    {
        private IAdapteeReward adapteeReward;
        private int? requiredTierLevel;
        
        public AdditionalRewardWrapperViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        /// <summary>
        /// Bindings are not refreshed until Initialize has supplied a reward.
        /// </summary>
        public override bool CanRefreshBindings => adapteeReward != null;


        public bool IsAdditional => requiredTierLevel.HasValue;

        public bool IsAvailable
        {
            get
            {
                if (!IsAdditional)
                {
                    return true;
                }

                int? currentTierLevel = DataCenter.AdditionalRewardsModel.CurrentTierLevel;
                // A reward without a required tier is always available. Otherwise a missing
                // current tier blocks it; for example, required 3 with current 2 gives false, and
                // current 3 gives true.
                return currentTierLevel.HasValue && requiredTierLevel.HasValue && currentTierLevel >= requiredTierLevel;
            }
        }

        public void Initialize(IAdapteeReward adapteeReward, int? requiredTierLevel)
        {
            this.adapteeReward = adapteeReward;
            this.requiredTierLevel = requiredTierLevel;

            // Raises change notifications for every property so that bound views pick up the new
            // IsAdditional and IsAvailable values at once.
            AllPropertiesChanged();
        }

        public IViewModel CreateTooltip()
        {
            var model = CreateChildViewModel<RewardTooltipContentViewModel>();
            model.Initialize(adapteeReward.TooltipText, requiredTierLevel);
            return model;
        }
    }
}
