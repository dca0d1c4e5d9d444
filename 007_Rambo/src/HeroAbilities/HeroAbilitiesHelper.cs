/*
 * Turns hero ability data into effect ids, set bonuses and display strings, and gates slot changes
 * behind a resource check. For the player's own hero, the effect and set-bonus lists come straight
 * from shared-logic queries. For another hero, they are rebuilt from the hero's filled ability
 * slots using the card and set-bonus definitions. Effect values are read from whichever effect
 * field of a definition is set, scaled to whole percents or seconds, and placed into localized
 * descriptions. Cost checks compare a cost table with the player's hero boost consumables, then
 * open either a shortage dialog that leads to the market or a confirmation dialog that runs the
 * supplied action.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.HeroAbilities
{
    public static class HeroAbilitiesHelper
    {
        /// <summary>
        /// Rich-text tag: {0} takes a color hex string and {1} the text to color.
        /// </summary>
        private const string COLORED_VALUE_FORMAT = "<color={0}>{1}</color>";
        
        /// <summary>
        /// For another hero, the effects of every filled slot's card level come first, then the
        /// effects of every set bonus. Duplicates are kept. If the hero has no slot table, the
        /// result is an empty array.
        /// </summary>
        public static string[] GetHeroAbilityEffects(this Hero hero, bool isOwnHero, ISharedLogic logic)
        {
            if (isOwnHero)
            {
                return logic.Queries.GetHeroAbilityEffects(hero.heroId);
            }

            List<string> result = new List<string>();

            if (hero.abilitySlots != null)
            {
                foreach (KeyValuePair<int, SlotAbilityItem> slotPair in hero.abilitySlots)
                {
                    // Only slots parsed as Filled contribute; slots in any other state are
                    // skipped.
                    var slotState = AbilitiesSlot.ParseSlotState(slotPair.Value.state);
                    
                    if (slotState == AbilitiesSlot.SlotState.Filled)
                    {
                        string abilityId = slotPair.Value.ability.id;
                        int abilityLevel = slotPair.Value.ability.level;

                        HeroAbilityCardDef abilityDef = logic.Defs.heroAbilityCards[abilityId];
                        // The card's levels are indexed by the level stored in the slot.
                        HeroAbilityCardLevelDef levelDef = abilityDef.levels[abilityLevel];
                        
                        foreach (string effect in levelDef.effects)
                        {
                            result.Add(effect);
                        }
                    }
                }
                
                // isOwnHero is false on this path, so the set bonuses are rebuilt from the same
                // slots rather than queried by hero id.
                HeroAbilityBonusData[] sets = getHeroAbilitySetBonuses(hero, isOwnHero, logic);
                foreach (HeroAbilityBonusData data in sets)
                {
                    HeroAbilitySetBonusDef setDef = logic.Defs.heroAbilitySetBonuses[data.id];
                    HeroAbilitySetBonusLevelDef levelDef = setDef.ranks[data.rank];
                
                    foreach (string effect in levelDef.effects)
                    {
                        result.Add(effect);
                    }
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Builds parallel arrays where index i holds one filled slot's card id and its level. With
        /// a null slot table, both arrays are empty when they are passed to the query.
        /// </summary>
        public static HeroAbilityBonusData[] getHeroAbilitySetBonuses(this Hero hero, bool isOwnHero, ISharedLogic logic)
        {
            if (isOwnHero)
            {
                return logic.Queries.GetHeroAbilitySetBonuses(hero.heroId);
            }

            List<string> cardIds = new List<string>();
            List<int> cardLevels = new List<int>();

            if (hero.abilitySlots != null)
            {
                foreach (KeyValuePair<int, SlotAbilityItem> slotPair in hero.abilitySlots)
                {
                    var slotState = AbilitiesSlot.ParseSlotState(slotPair.Value.state);
                    
                    if (slotState == AbilitiesSlot.SlotState.Filled)
                    {
                        cardIds.Add(slotPair.Value.ability.id);
                        cardLevels.Add(slotPair.Value.ability.level);
                    }
                }
            }

            return logic.Queries.GetAbilitySetBonuses(cardIds.ToArray(), cardLevels.ToArray());
        }

        /// <summary>
        /// Every value of every effect in the rank, in order, becomes one positional argument of
        /// the detailed description. For example, effects yielding 25 and then 3 fill {0} with 25
        /// and {1} with 3. Only the number is used here; the per-value format string is ignored,
        /// and values come from the non-mutator branch.
        /// </summary>
        public static LocalizedString GetHeroAbilitySetBonusDetailedDesc(this ISharedLogic logic, string bonusId, int bonusRank, 
            Color? valueColor = null)
        {
            HeroAbilitySetBonusDef def = logic.Defs.heroAbilitySetBonuses[bonusId];
            string[] effects = def.ranks[bonusRank].effects;
            
            List<object> values = new List<object>();
            // A null color leaves the numbers uncolored.
            string valueColorHex = valueColor == null ? null : Converter.ColorToHex(valueColor.Value); 
            
            foreach (string effectId in effects)
            {
                List<Pair<int, string>> effectValues = GetHeroAbilityEffectValues(logic, effectId, false);

                foreach (Pair<int, string> valuePair in effectValues)
                {
                    string valueStr = valuePair.Key.ToString();

                    if (valueColorHex != null)
                    {
                        valueStr = string.Format(COLORED_VALUE_FORMAT, valueColorHex, valueStr);
                    }
                    
                    values.Add(valueStr);
                }
            }
            
            return def.detailedDesc.Localize(values.ToArray());
        }

        /// <summary>
        /// Returns one pair per value: the localized description at the same index, and the
        /// formatted value.
        /// </summary>
        public static List<Pair<LocalizedString, LocalizedString>> GetHeroAbilityEffectDescriptions(this ISharedLogic logic, string effectId, 
            bool mutatorMode, Color? valueColor = null)
        {
            var result = new List<Pair<LocalizedString, LocalizedString>>();

            List<Pair<int, string>> values = GetHeroAbilityEffectValues(logic, effectId, mutatorMode);
            string[] descs = logic.Defs.heroAbilityEffects[effectId].desc; 
            string valueColorHex = valueColor == null ? null : Converter.ColorToHex(valueColor.Value); 
            
            for (int i = 0; i < values.Count; i++)
            {
                // Values beyond the number of descriptions are dropped; descriptions beyond the
                // number of values are never used.
                if (i >= descs.Length)
                {
                    break;
                }

                // The color tag wraps the format string before the number is substituted, so the
                // whole formatted value is colored. For example, "{0}" becomes the tag around
                // "{0}", and then 25 fills it in.
                string valueStr = values[i].Value;
                
                if (valueColorHex != null)
                {
                    valueStr = string.Format(COLORED_VALUE_FORMAT, valueColorHex, valueStr);
                }

                result.Add(new Pair<LocalizedString, LocalizedString>(
                    descs[i].Localize(), string.Format(valueStr, values[i].Key).AsLocalized()));
            }

            return result;
        }

        /// <summary>
        /// Only the first non-null field in this chain is read. An effect with none of these fields
        /// gives an empty list. Fractions are multiplied by 100 and durations divided by 1000, then
        /// cast to int, which truncates: 0.257 becomes 25, and 2500 becomes 2. Each entry pairs
        /// that number with the format used to display it.
        /// </summary>
        public static List<Pair<int, string>> GetHeroAbilityEffectValues(ISharedLogic logic, string effectId, bool mutatorMode)
        {
            // The formats are localized again on every call.
            string percentFormatStr = "signed_percent_formatted_value".Localize();
            string secondsFormatStr = "formated_seconds".Localize();
            string intFormatStr = "{0}";
            
            var effectDef = logic.Defs.heroAbilityEffects[effectId].effect;
            var result = new List<Pair<int, string>>();

            Action<double, string> addValue = (v, f) =>
            {
                result.Add(new Pair<int, string>((int) v, f));
            };
            
            if (effectDef.armor != null)
            {
                addValue((double) effectDef.armor * 100, percentFormatStr);
            }
            else if (effectDef.berserk != null)
            {
                addValue(effectDef.berserk.chance * 100, percentFormatStr);
            }
            else if (effectDef.boostArtillery != null)
            {
                addValue(effectDef.boostArtillery.percent * 100, percentFormatStr);
            }
            else if (effectDef.boostAttack != null)
            {
                addValue((double) effectDef.boostAttack * 100, percentFormatStr);
            }
            else if (effectDef.boostFreeze != null)
            {
                addValue(effectDef.boostFreeze.damageAddPercent * 100, percentFormatStr);
            }
            else if (effectDef.boostHealth != null)
            {
                addValue((double) effectDef.boostHealth * 100, percentFormatStr);
            }
            else if (effectDef.boostMedkit != null)
            {
                addValue(effectDef.boostMedkit.armorPercent * 100, percentFormatStr);
            }
            else if (effectDef.boostParatroops != null)
            {
                addValue(effectDef.boostParatroops.healthBonusPercent * 100, percentFormatStr);
                addValue(effectDef.boostParatroops.damageAttackSlow.percent * 100, percentFormatStr);
            }
            else if (effectDef.buildingActionArmor != null)
            {
                addValue(effectDef.buildingActionArmor.percent * 100, percentFormatStr);
            }
            else if (effectDef.buildingAttackBoost != null)
            {
                addValue(effectDef.buildingAttackBoost.percent * 100, percentFormatStr);
            }
            else if (effectDef.buildingHitHeal != null)
            {
                addValue(effectDef.buildingHitHeal.percent * 100, percentFormatStr);
            }
            else if (effectDef.buildingImmortality != null)
            {
                addValue(effectDef.buildingImmortality.duration / 1000, secondsFormatStr);
            }
            else if (effectDef.crit != null)
            {
                addValue(effectDef.crit.chance * 100, percentFormatStr);
            }
            else if (effectDef.damageAttackSlow != null)
            {
                addValue(effectDef.damageAttackSlow.percent * 100, percentFormatStr);
            }
            else if (effectDef.damageMissChance != null)
            {
                addValue(effectDef.damageMissChance.percent * 100, percentFormatStr);
            }
            else if (effectDef.damageStun != null)
            {
                addValue(effectDef.damageStun.chance * 100, percentFormatStr);
            }
            else if (effectDef.evasion != null)
            {
                addValue(effectDef.evasion.chance * 100, percentFormatStr);
            }
            else if (effectDef.hitHeal != null)
            {
                addValue((double) effectDef.hitHeal * 100, percentFormatStr);
            }
            else if (effectDef.militia != null)
            {
                addValue(effectDef.militia.unitCount, intFormatStr);
                // The stored unit level is shown plus one, so a stored 0 appears as 1.
                addValue(effectDef.militia.unitLevel + 1, intFormatStr);
                addValue(effectDef.militia.healthTreshold * 100, percentFormatStr);
            }
            else if (effectDef.reflectDamage != null)
            {
                // Mutator mode shows the reflected percent; otherwise it shows the trigger chance.
                // The splash branch below makes the same choice.
                if (mutatorMode)
                {
                    addValue(effectDef.reflectDamage.percent * 100, percentFormatStr);
                }
                else
                {
                    addValue(effectDef.reflectDamage.chance * 100, percentFormatStr);
                }
            }
            else if (effectDef.resurrection != null)
            {
                addValue(effectDef.resurrection.selfHealPercent * 100, percentFormatStr);
                addValue(effectDef.resurrection.otherHealPercent * 100, percentFormatStr);
            }
            else if (effectDef.splash != null)
            {
                if (mutatorMode)
                {
                    addValue(effectDef.splash.percent * 100, percentFormatStr);
                }
                else
                {
                    addValue(effectDef.splash.chance * 100, percentFormatStr);
                }
            }
            else if (effectDef.boostEnrage != null)
            {
                addValue(effectDef.boostEnrage.duration / 1000, secondsFormatStr);
            }
            else if (effectDef.buildingDamageStun != null)
            {
                addValue(effectDef.buildingDamageStun.chance * 100, percentFormatStr);
                addValue(effectDef.buildingDamageStun.duration / 1000, secondsFormatStr);
            }

            return result;
        }

        public static void GotoAbilitiesChestInMarket(ISharedLogic logic, IGuiManager guiManager)
        {
            // The market opens on the premium tab with the chest id taken from the workshop
            // upgrade settings.
            string chestId = logic.Defs.workshopAbilitiesUpgradeSettings.transformMaterialChestId;

            ScreenPlayerMarket market =
                guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Screen);

            market.Init(MarketType.Premium, chestId);
        }

        /// <summary>
        /// The server command, and with it cb, runs only after the resource check passes and the
        /// player confirms the dialog.
        /// </summary>
        public static void ShowChangeSlotTypeDialog(ISharedLogic logic, IGuiManager guiManager, int heroId, int slotIdx, Action cb)
        {
            Dictionary<string, int> cost = logic.Defs.expertiseSettings.slotRerandomCost;
            
            CheckCost(logic, guiManager, "hero_abilities_change_type_title".Localize(), "hero_abilities_change_type_desc".Localize(), 
                cost, () =>
            {
                logic.ServerCommands.ChangeHeroAbilitySlotType(heroId, slotIdx, cb);
            });
        }

        /// <summary>
        /// Cost entries of zero or less are ignored. If the consumables table or the resource is
        /// missing, the whole cost counts as the deficit; otherwise only the shortfall does, so a
        /// cost of 5 with 3 held gives a deficit of 2. Any deficit opens the shortage dialog, and
        /// okCallback does not run. With no deficit and a null callback, nothing is shown.
        /// </summary>
        public static void CheckCost(ISharedLogic logic, IGuiManager guiManager, LocalizedString title, LocalizedString desc, 
            Dictionary<string, int> cost, Action okCallback)
        {
            Dictionary<string, int> deficit = new Dictionary<string, int>();

            foreach (string resourceId in cost.Keys)
            {
                if (cost[resourceId] <= 0)
                {
                    continue;
                }
                
                if (logic.Data.self.heroBoostConsumables == null || !logic.Data.self.heroBoostConsumables.ContainsKey(resourceId))
                {
                    deficit.Add(resourceId, cost[resourceId]);
                }
                else if (logic.Data.self.heroBoostConsumables[resourceId] < cost[resourceId])
                {
                    deficit.Add(resourceId, cost[resourceId] - logic.Data.self.heroBoostConsumables[resourceId]);
                }
            }

            if (deficit.Count > 0)
            {
                ShowNotEnoughMaterialsDialog(logic, guiManager, deficit);
            }
            else if (okCallback != null)
            {
                ShowConfirmDialog(guiManager, title, desc, cost, okCallback);
            }
        }

        private static void ShowNotEnoughMaterialsDialog(ISharedLogic logic, IGuiManager guiManager, Dictionary<string, int> deficit)
        {
            var dialog = guiManager.ShowDialog<SimpleDialog>();
            dialog.InitYesNoDialog(
                "not_enough_resources_title".Localize(),
                "workshop_abilities_not_enough_materials_message".Localize(),
                "goto_button".Localize(),
                "cancel_button".Localize());

            dialog.InitResView(null, null, deficit);
            
            // Confirming closes every open dialog first, then opens the market screen.
            dialog.OnYesCallback += () =>
            {
                guiManager.CloseAllDialogs();
                GotoAbilitiesChestInMarket(logic, guiManager);
            };
        }

        private static void ShowConfirmDialog(IGuiManager guiManager, LocalizedString title, LocalizedString desc, Dictionary<string, int> cost,
            Action cb)
        {
            var dialog = guiManager.ShowDialog<SimpleDialog>();
            dialog.InitYesNoDialog(
                title,
                desc,
                "continue_button".Localize(),
                "cancel_button".Localize());
            
            // The dialog shows the full cost, not what remains after holdings.
            dialog.InitResView(null, null, cost);
            dialog.OnYesCallback += () =>
            {
                cb();
            };
        }
    }
}
