/*
 * Adapts one consumable reward entry to the shared reward view model. SetItem stores the entry and
 * notifies every bound property. The getters then read the count and chance from the entry, and
 * the icon and layout from the boost definition looked up by the entry's id.
 */
using Rambo.Extension;
using Rambo.Utils;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.GlobalMap
{
    public class ConsumableRewardAppearanceViewModel : RewardAppearanceViewModel
    {
        private RewardAppearanceType _appearanceTypeType;
        
        public ConsumableRewardAppearanceViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        private BattleRewardAtStake_consumables_element Item { get; set; }

        public void SetItem(BattleRewardAtStake_consumables_element consumable)
        {
            Item = consumable;
            PropertyChanged(() => Icon);
            PropertyChanged(() => Count);
            PropertyChanged(() => IsGuaranteed);
            PropertyChanged(() => CountAvailable);
            PropertyChanged(() => AppearanceTypeType);
        }

        private HeroBoostConsumableDef Def => Logic.Defs.heroBoostConsumables[Item.id];
        public override string Icon => Def.icon;
        public override int Count => Item.count;
        public override bool CountAvailable => IsGuaranteed;
        /// <summary>
        /// Only a value of exactly 100 counts as guaranteed, and CountAvailable follows it, so a
        /// count is shown only for guaranteed items.
        /// </summary>
        public override bool IsGuaranteed => Item.random == 100;

        /// <summary>
        /// Guaranteed transient building blueprints go to the box area; every other consumable goes
        /// in the row.
        /// </summary>
        public override RewardAppearanceType AppearanceTypeType => Def.IsTransientBuildingBlueprint() && IsGuaranteed
            ? RewardAppearanceType.Box : RewardAppearanceType.Row;
    }
}
