/*
 * Models a defence map item for the GUI: it supplies its firing range and damage per second, and
 * builds the info and upgrade tooltip entries. Damage per second comes from the current level's
 * damage and the item's attack time. The damage-over-time figure shown beside it is that value
 * scaled by the item's dotPercent. Level definitions are cast to TowerLevelDef and
 * TimeTowerLevelDef, so the current and next levels must be of those types.
 */
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using evtedor.battle;

namespace Rambo.Models
{
    public class AcidGunModel : MapItemModel<AcidGunDef, TimeTowerLevelDef>, IDefenseModel
    {
        public AcidGunModel(MapItem item, AcidGunDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter)
            : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
        }

        protected override void AddInfoDetailsItems(List<ItemDetailsEntry> list, List<KeyValuePair<string, MapObjectStatsBoost>> affectingHeroStats, MapObjectStatsBoost clanStats)
        {
            base.AddInfoDetailsItems(list, affectingHeroStats, clanStats);

            list.Add(GetDpsDetails(affectingHeroStats, clanStats));
        }

        /// <summary>
        /// Damage over time is the DPS times dotPercent/100; a DPS of 50 with dotPercent 20 gives
        /// 10. Concatenating with an empty string uses the float's default formatting, not
        /// Formatter.
        /// </summary>
        private string GetDotDamage()
        {
            var damage = CalculateDPS();
            var dot = damage * (Def.dotPercent / 100.0f);

            return dot + string.Empty;
        }

        /// <summary>
        /// Scales a DPS bonus by the same percentage and prefixes '+'; for example, a bonus of 30
        /// with dotPercent 20 gives "+6". A zero or negative bonus shows nothing.
        /// </summary>
        private string GetDotBonus(float damageBonus)
        {
            if (damageBonus <= 0)
                return string.Empty;

            var dot = "+" + (damageBonus * Def.dotPercent / 100.0f);

            return dot + string.Empty;
        }

        protected override string GetDpsHint(float bonus)
        {
            var dmg = bonus > 0
                ? "+" + Formatter.FloatToString(bonus)
                : string.Empty;

            // Times are stored in milliseconds and shown in seconds, so an attack time of 1500
            // becomes 1.5 before formatting.
            return Locale.TryGet("tooltip_damage_per_second_dot",
                LevelDef.damage,
                Formatter.FloatToString(Def.attackTime / 1000.0f),
                Formatter.FloatToString(LevelDef.duration / 1000.0f),
                dmg,
                GetDotDamage(),
                GetDotBonus(bonus));
        }

        protected override void AddUpgradeDetailsItems(List<ItemDetailsEntry> list, MapItemLevelDef nextLevelDef)
        {
            base.AddUpgradeDetailsItems(list, nextLevelDef);

            var currentDps = (int) CalculateDPS();

            InfoDetailsIncreaseData increase = null;

            // The increase is the next-level DPS minus the current DPS, each truncated to an int.
            // For 40.7 now and 55.2 next, that is 55 - 40 = 15, and it is shown only when
            // positive.
            var delta = (int)DefTools.CalculateDPS(((TowerLevelDef)nextLevelDef).damage, Def.attackTime) - currentDps;

            if (delta > 0)
                increase = (InfoDetailsIncreaseData) Formatter.SplitNumber(delta);

            var deltaDamage = Utils.Utils.GetTooltipValueStringWithDelta(((TowerLevelDef)nextLevelDef).damage, LevelDef.damage);
            var deltaDuration = Utils.Utils.GetTooltipValueStringWithDelta(((TimeTowerLevelDef)nextLevelDef).duration / 1000, LevelDef.duration / 1000);

            // The same DPS difference, rather than a damage bonus, feeds the damage-over-time
            // bonus, while the damage-over-time value itself is still the current level's.
            list.Add(new ItemDetailsEntry(
                Locale.TryGet("damage_per_second"), "damage",
                Formatter.SplitNumber(currentDps),
                Locale.TryGet("tooltip_damage_per_second_dot",
                    deltaDamage,
                    Formatter.FloatToString(Def.attackTime / 1000.0f),
                    deltaDuration,
                    string.Empty,
                    GetDotDamage(),
                    GetDotBonus(delta)),
                    increase));
        }

        public int MinRange
        {
            get { return Def.minRange; }
        }

        public int MaxRange
        {
            get { return Def.maxRange; }
        }

        /// <summary>
        /// skillModifiers defaults to null, and the info and upgrade tooltips above call this
        /// without modifiers.
        /// </summary>
        public float CalculateDPS(MapObjectStatsBoost skillModifiers = null)
        {
            return DefTools.CalculateDPS(((TowerLevelDef)LevelDef).damage, Def.attackTime, skillModifiers);
        }
    }
}
