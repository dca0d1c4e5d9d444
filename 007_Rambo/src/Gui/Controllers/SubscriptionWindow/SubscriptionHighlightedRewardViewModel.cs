/*
 * View model for one highlighted reward tile. Setting the source through SetSource first fills the
 * hero sprite name from the rentable hero's definition. It then computes MinAvailabilityTier and
 * the state text with a HighlightedRewardTools instance that shares this view model's container.
 * Available compares the reward's own tier with that minimum; for example, tier 2 against a
 * minimum of 3 is unavailable.
 */
using System;
using System.Linq.Expressions;
using Elravan.Locale;

namespace Rambo.Gui.Controllers.SubscriptionWindow
{
    public class SubscriptionHighlightedRewardViewModel : ViewModelBase
    {
        private readonly HighlightedRewardTools _tools;
        private HighlightedReward _source;

        public SubscriptionHighlightedRewardViewModel(IViewModelFactory factory) : base(factory)
        {
            _tools = new HighlightedRewardTools();
        }

        #region Properties
        public HighlightedReward Source
        {
            get { return _source; }
            private set
            {
                _source = value;
                SetItem(_source.Def.item);
                // Must be set before the description is computed, because
                // GetRewardStateDescription reads MinAvailabilityTier back from this object.
                MinAvailabilityTier = _tools.GetLowestSubscriptionTier(this);
                ChangeProperty(() => ItemText,  _tools.GetRewardStateDescription(this));
            }
        }

        public string HeroSpriteName { get; private set; }
        public LocalizedString ItemText { get; private set; }
        public bool Available { get { return _source.Tier >= MinAvailabilityTier; } }
        public int MinAvailabilityTier { get; private set; }
        #endregion

        public override void OnContainerSet()
        {
            base.OnContainerSet();

            // Passes this view model's container to the tools so they can resolve their query and
            // data services.
            ShareContainer(_tools);
        }

        public void SetSource(HighlightedReward item)
        {
            ChangeProperty(() => Source, item);
        }

        private void SetItem(lanvetor.rambo.defData.HighlightedItemDef_item item)
        {
            HighlightedReward _sourceCache = _source;
            if (!string.IsNullOrEmpty(_sourceCache.Def.item.rentableHeroDefId))
            {
                ChangeProperty(() => HeroSpriteName, Logic.Defs.heroes[_sourceCache.Def.item.rentableHeroDefId].icon);
            }
            else
            {
                // Only rewards that name a rentable hero are supported.
                throw new NotSupportedException("item does not contain values of supported fields");
            }
        }
    }
}
