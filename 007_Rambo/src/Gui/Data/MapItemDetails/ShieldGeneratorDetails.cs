/*
 * Adds shield power rows to the generic map item details of a shield generator. Each method first
 * calls its base version, then appends at most one entry. The entry reads shieldPower from the
 * level definitions returned by GetLevel and formats it as a percent.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.SharedLogic;
using Rambo.Utils;
using evtedor.battle;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Data.MapItemDetails
{
    public class ShieldGeneratorDetails : MapItemDetails<ShieldGeneratorLevelDef>
    {
        public ShieldGeneratorDetails(string defId, ISharedLogic logic, Perks.PerkManager perkManager)
            : base(defId, logic, perkManager)
        {
        }
        
        public override List<ItemDetailsEntry> GetInfoDetails(int level, 
            List<KeyValuePair<string, MapObjectStatsBoost>> affectingHeroStats, MapObjectStatsBoost clanStats)
        {
            var result = base.GetInfoDetails(level, affectingHeroStats, clanStats);
            var levelDef = GetLevel(level);
            // The current level's shieldPower fills the value column, with no delta.
            var sp = Formatter.Percent(levelDef.shieldPower);
            result.Add(new ItemDetailsEntry("shield_power_label".Localize(), "shield", sp, "shield_power_hint".Localize(), null));

            return result;
        }

        public override List<ItemDetailsEntry> GetUpgradeDetails(int nextLevel)
        {
            var result = base.GetUpgradeDetails(nextLevel);

            // This reads both nextLevel and the level just before it.
            var currentValue = GetLevel(nextLevel - 1).shieldPower;
            var nextValue = GetLevel(nextLevel).shieldPower;

            var delta = nextValue - currentValue;

            // A row is added only when power grows. Going from 0.2 to 0.25, the row shows the
            // current value 0.2 and a delta of 0.05, both passed through Formatter.Percent. An
            // equal or lower value adds nothing.
            if (delta > 0)
            {
                result.Add(
                    new ItemDetailsEntry("shield_power_label".Localize(), "shield", 
                        Formatter.Percent(currentValue), "shield_power_hint".Localize(),
                        Formatter.Percent(delta)));
            }

            return result;
        }
    }
}
