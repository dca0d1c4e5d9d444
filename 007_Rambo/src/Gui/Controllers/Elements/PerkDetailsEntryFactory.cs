/*
 * Builds the ItemDetailsEntry row shown for one perk. Subclasses supply the perk type, the current
 * and next-level values, and the hint. Create turns these into a label key, a label argument, a
 * value string and an optional increase. The label is chosen by matching substrings or exact names
 * of the perk type in a fixed order, and most types are shown as percentages. For produce and
 * storage perks, GetTarget looks up the label argument from the perk type def.
 */
using System;
using Elravan.Log;
using Elravan.Locale;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.Elements
{
    public abstract class PerkDetailsEntryFactory
    {
        protected Rambo.SharedLogic.ISharedLogic Logic { get; private set; }
        /// <summary>
        /// Subclasses may override this to replace the label key chosen in Create; a null or empty
        /// value keeps that key.
        /// </summary>
        protected virtual LocalizedString Label
        {
            get
            {
                return null;
            }
        }

        protected abstract string PerkType { get; }

        protected abstract float PerkValue { get; }

        protected abstract float NextLevelPerkValue { get; }

        protected abstract LocalizedString HintText { get; }

        protected PerkDetailsEntryFactory(Rambo.SharedLogic.ISharedLogic logic)
        {
            this.Logic = logic;
        }

        /// <summary>
        /// Returns the first target set on the perk type def, checked in the order unit, battle
        /// building, resource, zone produce, mine produce. It returns null when the perk type is
        /// not in the defs or when none of these is set.
        /// </summary>
        private string GetTarget()
        {
            lanvetor.rambo.defData.PerkTypeDef perkTypeDef;
            if (!Logic.Defs.perkTypes.TryGetValue(PerkType, out perkTypeDef))
            {
                return null;
            }

            if (perkTypeDef.unit != null && perkTypeDef.unit.unit != null)
                return perkTypeDef.unit.unit;

            if (perkTypeDef.battleBuilding != null && perkTypeDef.battleBuilding.mapItemType != null)
                return perkTypeDef.battleBuilding.mapItemType;

            if (perkTypeDef.resource != null)
                return perkTypeDef.resource.resourceType;

            if (perkTypeDef.zoneProduce != null)
                return perkTypeDef.zoneProduce.resourceType;

            if (perkTypeDef.mineProduce != null)
                return perkTypeDef.mineProduce.resourceType;

            return null;
        }

        public ItemDetailsEntry Create()
        {
            string labelKey = null;
            string labelArgKeyString = null;
            var unit = "%";
            var value = this.PerkValue;
            var nextValue = this.NextLevelPerkValue;

            // Order matters: a type containing both Damage and Health takes the damage branch, and
            // within damage Battle is checked before Building.
            if (this.PerkType.Contains("Damage"))
            {
                labelKey = "damage";
                labelArgKeyString = "damage";

                if (this.PerkType.Contains("Battle"))
                {
                    labelKey = "damage_units";
                }
                else if (this.PerkType.Contains("Building"))
                {
                    labelKey = "damage_turrets";
                }
            }
            else if (this.PerkType.Contains("Health"))
            {
                labelKey = "health";
                labelArgKeyString = "health";

                if (this.PerkType.Contains("Units"))
                {
                    labelKey = "health_units";
                }
                else if (this.PerkType.Contains("Building"))
                {
                    labelKey = "health_buildings";
                }
            }
            else if (this.PerkType.Contains("UnitHeal"))
            {
                labelKey = "heal_per_second";
                labelArgKeyString = "health";
            }
            else if (this.PerkType == "BattleEnergy")
            {
                labelKey = "btl_nrg"; 
                labelArgKeyString = "battle_energy";
                unit = string.Empty;
            }
            else if (this.PerkType.Contains("Produce"))
            {
                labelKey = "produce";
                labelArgKeyString = this.GetTarget();
            }
            else if (this.PerkType.Contains("BuildingStore"))
            {
                labelKey = "capacity";
                labelArgKeyString = this.GetTarget();
            }
            else if (this.PerkType == "BuildingLimit_heroPlace")
            {
                labelKey = "hero";
                labelArgKeyString = "hero";
                unit = string.Empty;
            }
            else if (this.PerkType == "TrainingGroundCapacity")
            {
                labelKey = "units_capacity";
                labelArgKeyString = "units";
                unit = string.Empty;
            }
            else if (PerkType == "ClanWarReward")
            {
                labelKey = "perk_war_resources_attribute";
                labelArgKeyString = "experience";
            }

            // Percent values are stored as fractions: a PerkValue of 0.15 becomes 15 here and is
            // then shown as +15% after SmartRound.
            if (unit == "%")
            {
                value *= 100;
                nextValue *= 100;
            }

            // An unmatched perk type is only logged; the entry is still built.
            if (labelKey == null)
            {
                Tracer.LogError("no label for perkType: " + PerkType, TagType.Gui);
            }

            InfoDetailsIncreaseData increase = null;
            // A next value of 0 or less leaves increase null, so no next-level value is shown.
            if (nextValue > 0)
            {
                increase = new SkillIncreaseData(Formatter.SmartRound(nextValue) + unit, null, null, Formatter.SmartRound);
            }

            // The value always gets a leading plus sign, for example +15% for a percent perk or +3
            // for BattleEnergy.
            var val = string.Format("+{0}{1}", Formatter.SmartRound(value), unit);
            return new ItemDetailsEntry(LocalizedString.IsNullOrEmpty(this.Label) ? labelKey.Localize() : this.Label, labelArgKeyString, val, HintText, increase);
        }

    }
}
