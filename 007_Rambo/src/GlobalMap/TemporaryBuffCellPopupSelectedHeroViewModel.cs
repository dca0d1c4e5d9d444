/*
 * View model for the selected-hero block of the temporary-buff popup. A hero counts as known when
 * HeroId is set. Icons and bonus values are read from the shared-logic defs on every access.
 */
using Elravan.Locale;
using Rambo.Common;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.GlobalMap
{
    public class TemporaryBuffCellPopupSelectedHeroViewModel : ViewModelBase
    {
        public TemporaryBuffCellPopupSelectedHeroViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public bool IsKnown { get { return HeroId != null; } }
        public ConsumableRewardData RewardData { private get; set; }
        public string HeroId { private get; set; }
        public string HeroIcon
        {
            get { return IsKnown ? Use<Rambo.SharedLogic.ISharedLogic>().Defs.heroes[HeroId].smallIcon : null; }
        }
        public string ConsumableIcon
        {
            get { return Use<Rambo.SharedLogic.ISharedLogic>().Defs.heroBoostConsumables[RewardData.id].icon; }
        }
        public string ConsumableAmountText
        {
            get
            {
                // A known hero shows the bonus count, truncated: count 10 and percent 0.25 give
                // "+2". An unknown hero shows the percent instead, so 0.25 gives "+25%".
                return IsKnown ?
                    string.Format("+{0}", (int)(RewardData.count * Use<Rambo.SharedLogic.ISharedLogic>().Defs.temporaryBuffCellSettings.consumablesBonusHeroPercent)) :
                    string.Format("+{0}%", (int)(Use<Rambo.SharedLogic.ISharedLogic>().Defs.temporaryBuffCellSettings.consumablesBonusHeroPercent * 100.0));
            }
        }
    }
}
