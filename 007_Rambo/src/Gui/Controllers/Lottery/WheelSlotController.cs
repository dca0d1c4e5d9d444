/*
 * Draws one wheel sector. Init hides the three slot views and caches the tooltip component on this
 * object, and must run before Reset, which uses that tooltip. Reset hides everything and then
 * shows a single view for the given ChestReward, filling it from defs read through ISharedLogic.
 * It also sets a localized tooltip, usually a name plus a description.
 */
using Elravan.Locale;
using Rambo.Extension;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Gui.Controllers.Lottery
{
    public class WheelSlotController : MonoBehaviour
    {
        [SerializeField]
        private WheelAbilitySlot _abilitySlot;
        [SerializeField]
        private WheelHeroSlot _heroSlot;
        [SerializeField]
        private WheelItemSlot _itemSlot;
        [SerializeField]
        private LotteryWheelResetEffect _resetEffect;

        private ButtonHelpTooltipFlexible _tooltip;

        public void Init()
        {
            HideAll();

            if (_tooltip == null)
            {
                _tooltip = gameObject.GetComponent<ButtonHelpTooltipFlexible>();
            }
        }

        /// <summary>
        /// Reward kinds are checked in a fixed order: hero, ability card, boost consumable,
        /// resource, hero part. The first non-null field wins, and a reward with none of them is
        /// drawn as a star. The reset effect plays only when showEffect is true.
        /// </summary>
        public void Reset(lanvetor.rambo.defData.ChestReward reward, ISharedLogic logic, bool showEffect = true)
        {
            HideAll();
            if (showEffect)
            {
                _resetEffect.Show(null);
            }

            if (reward.hero != null)
            {
                ShowHero(reward, logic);
            }
            else if (reward.heroAbilityCard != null)
            {
                ShowHeroAbilityCard(reward, logic);
            }
            else if (reward.heroBoostConsumable != null)
            {
                ShowHeroBoostConsumable(reward, logic);
            }
            else if (reward.resource != null)
            {
                ShowResource(reward, logic);
            }
            else if (reward.heroPart != null)
            {
                ShowHeroPart(reward, logic);
            }
            else
            {
                ShowStar();
            }
        }

        private void ShowHero(lanvetor.rambo.defData.ChestReward reward, ISharedLogic logic)
        {
            // The fusion count comes from the reward's own boost if it has one, otherwise from the
            // hero def's boost, otherwise 0; a null fusionCounter also gives 0.
            lanvetor.rambo.defData.HeroDef heroDef = logic.Defs.heroes[reward.hero.defId];
            int fusionCount = 0;
            if (reward.hero.boost != null)
            {
                fusionCount = reward.hero.boost.fusionCounter ?? default(int);
            }
            else if (heroDef.boost != null)
            {
                fusionCount = heroDef.boost.fusionCounter ?? default(int);
            }

            string tooltip = heroDef.name.Localize() + "\n";
            tooltip += heroDef.skillId.GetSkillDescription(fusionCount, false, logic);

            _tooltip.SetText(tooltip.AsLocalized());

            _heroSlot.Show(heroDef.smallIcon, string.Empty, fusionCount);
        }

        private void ShowHeroAbilityCard(lanvetor.rambo.defData.ChestReward reward, ISharedLogic logic)
        {
            lanvetor.rambo.defData.HeroAbilityCardDef heroAbilityCardDef = logic.Defs.heroAbilityCards[reward.heroAbilityCard.defId];
            // The card's level is used directly as an index into the def's levels array.
            lanvetor.rambo.defData.HeroAbilityCardLevelDef levelDef = heroAbilityCardDef.levels[reward.heroAbilityCard.level];

            string desc = heroAbilityCardDef.name.Localize();

            // Each effect starts a new tooltip line. Its description pairs are joined as key,
            // space, value, with nothing between one pair and the next.
            for (int i = 0; i != levelDef.effects.Length; ++i)
            {
                desc += "\n";
                string effect = levelDef.effects[i];
                var effectDescs = Rambo.HeroAbilities.HeroAbilitiesHelper.GetHeroAbilityEffectDescriptions(logic, effect, false);
                foreach (var descPair in effectDescs)
                {
                    desc += descPair.Key + " ";
                    desc += descPair.Value;
                }
            }

            _tooltip.SetText(desc.AsLocalized());

            string setIcon = string.Empty;
            string setId = heroAbilityCardDef.setId;
            // Cards that belong to a set get the set bonus icon with a "_small" suffix; cards
            // without a set pass an empty icon name.
            if (!string.IsNullOrEmpty(setId))
            {
                setIcon = logic.Defs.heroAbilitySetBonuses[setId].icon + "_small";
            }
            _abilitySlot.Show(reward.heroAbilityCard.level, heroAbilityCardDef.abilityType, heroAbilityCardDef.icon, setIcon);
        }

        private void ShowHeroBoostConsumable(lanvetor.rambo.defData.ChestReward reward, ISharedLogic logic)
        {
            lanvetor.rambo.defData.HeroBoostConsumableDef consumable = logic.Defs.heroBoostConsumables[reward.heroBoostConsumable.defId];

            string tooltip = consumable.name.Localize() + "\n";
            // When the consumable has exp, it is passed as a format argument to the localized
            // description.
            if (consumable.exp != null)
            {
                tooltip += consumable.desc.Localize(consumable.exp);
            }
            else
            {
                tooltip += consumable.desc.Localize();
            }
            _tooltip.SetText(tooltip.AsLocalized());

            _itemSlot.Show(consumable.icon, false, "x" + Formatter.SplitNumber(reward.heroBoostConsumable.count));
        }

        private void ShowResource(lanvetor.rambo.defData.ChestReward reward, ISharedLogic logic)
        {
            _tooltip.SetText(reward.resource.type.Localize());
            // The resource type string serves as both the tooltip key and the icon name, with the
            // amount shortened by ClipThousands.
            _itemSlot.Show(reward.resource.type, true, Formatter.ClipThousands(reward.resource.amount, " "));
        }

        private void ShowHeroPart(lanvetor.rambo.defData.ChestReward reward, ISharedLogic logic)
        {
            lanvetor.rambo.defData.HeroDef heroDef = logic.Defs.heroes[reward.heroPart.defId];
            // Hero parts take the fusion count only from the hero def, never from the reward.
            int fusionCount = heroDef.boost != null ? heroDef.boost.fusionCounter ?? default(int) : 0;

            // The hero name key with "_genitive" added is localized, giving a title such as
            // "hero_parts" followed by that form of the name.
            string tooltip = "hero_parts".Localize() + " " + (heroDef.name + "_genitive").Localize() + "\n";
            tooltip += heroDef.skillId.GetSkillDescription(fusionCount, false, logic);

            _tooltip.SetText(tooltip.AsLocalized());
            // Shows the part count from heroPart.max and passes -1 as the fusion count.
            _heroSlot.Show(heroDef.smallIcon, "x" + Formatter.SplitNumber(reward.heroPart.max), -1);
        }

        private void ShowStar()
        {
            _tooltip.SetText("wheel_lottery_star_desc".Localize());
            // Star sectors use the "loyality" icon with no count text.
            _itemSlot.Show("loyality", true, string.Empty);
        }

        private void HideAll()
        {
            _abilitySlot.Hide();
            _heroSlot.Hide();
            _itemSlot.Hide();
        }
    }
}
