/*
 * Adapts one resource reward to the shared reward view model. SetItem stores the resource key,
 * amount and bonus, builds the bonus tooltip, and notifies the bound properties. The key doubles
 * as the icon id, and a resource always appears in the row as counted and guaranteed.
 */
using Elravan.Locale;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System.Linq;
using System.Text;

namespace Rambo.GlobalMap
{
    public class ResourceRewardAppearanceViewModel : RewardAppearanceViewModel
    {
        private int _resourceCount;
        public ResourceRewardAppearanceViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        private string ResourceKey { get; set; }

        public void SetItem(string id, int count, int bonus = 0)
        {
            ResourceKey = id;
            _resourceCount = count;
            
            Bonus = bonus;
            BonusToolTip = GetResourceBonusTooltipText(_resourceCount, Bonus);
            
            PropertyChanged(() => Icon);
            PropertyChanged(() => Count);
            PropertyChanged(() => IsGuaranteed);
            PropertyChanged(() => CountAvailable);
            PropertyChanged(() => Bonus);
            PropertyChanged(() => BonusToolTip);
        }

        /// <summary>
        /// Bindings wait until SetItem has supplied a key.
        /// </summary>
        public override bool CanRefreshBindings => ResourceKey != null;
        public override string Icon => ResourceKey;
        public override int Count => _resourceCount;
        public override bool IsGuaranteed => true;
        public override RewardAppearanceType AppearanceTypeType => RewardAppearanceType.Row;
        public override bool CountAvailable => true;

        /// <summary>
        /// Lists each hero's share as the base value times that hero's multiplier, and credits
        /// whatever bonus remains to a league line. Example: value 200 and bonus 50 with one hero
        /// at 0.1 give a hero line of 20 and a remainder line of 30. Returns null when the bonus is
        /// zero or negative, and omits the league line when the hero shares cover the whole bonus.
        /// </summary>
        private LocalizedString GetResourceBonusTooltipText(int value, int bonus)
        {
            if (bonus <= 0)
            {
                return null;
            }
            
            var heroMultipliers = Use<Rambo.SharedLogic.ISharedLogic>().Queries.GetHeroesMultipliers();
            var sb = new StringBuilder();

            double unhandledBonusResource = bonus;

            if (heroMultipliers.Any())
            {
                sb.AppendLine("hero_skill_bonuses_tooltip".Localize());
            }

            foreach (var hero in heroMultipliers)
            {
                var name = Use<Rambo.SharedLogic.ISharedLogic>().Defs
                    .heroes[Use<Rambo.SharedLogic.ISharedLogic>().Data.self.heroes[hero.Key].defId].name;

                var heroBonus = value * hero.Value;
                unhandledBonusResource -= heroBonus;
                sb.AppendLine("screenpreview_bonus_tooltip_element_format"
                    .Localize($"{name.Localize()}", heroBonus));
            }

            if (unhandledBonusResource > 0)
            {
                sb.AppendLine("screenpreview_bonus_tooltip_element_format"
                    .Localize("league_resource_bonus_tooltip".Localize(), unhandledBonusResource));
            }
            
            return sb.ToString().Trim().AsLocalized();
        }
    }
}
