/*
 * Builds the info panel of a statue map item. It starts with the base details, then adds a header,
 * then one row per perk effect of the statue definition this map item refers to, ordered by
 * uiOrder. A single StatuePerkDetailsEntryFactory is re-initialized for each effect before Create
 * is called.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.SharedLogic;
using evtedor.battle;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Data.MapItemDetails
{
    public class StatueDetails : MapItemDetails<MapItemLevelDef>
    {
        public StatueDetails([NotNull] string defId, [NotNull] ISharedLogic logic, Perks.PerkManager perkManager) : base(defId, logic, perkManager)
        {
        }
        
        private static int GetOrderIndex(KeyValuePair<string, PerkEffectDef> effect)
        {
            // Effects without uiOrder get int.MaxValue, so they sort after all ordered ones.
            // OrderBy is stable, so unordered effects keep their source order among themselves.
            return effect.Value.uiOrder ?? int.MaxValue;
        }
        
        public override List<ItemDetailsEntry> GetInfoDetails(int level, List<KeyValuePair<string, MapObjectStatsBoost>> affectingHeroStats, MapObjectStatsBoost clanStats)
        {
            var result = base.GetInfoDetails(level, affectingHeroStats, clanStats);
            result.Add(ItemDetailsEntry.CreateHeader("statue_effects_header".Localize()));

            var perkEntryFactory = new StatuePerkDetailsEntryFactory(_logic);

            // The cast throws if _def is not a StatueMapItemDef. The resulting statue field is the
            // key into the statues table.
            var statueDef = _logic.Defs.statues[((StatueMapItemDef) _def).statue];

            IOrderedEnumerable<KeyValuePair<string, PerkEffectDef>> effects =
                statueDef.perksData.effects.OrderBy(GetOrderIndex);

            foreach(var effect in effects)
            {
                // The factory is reused, so Initialize must come before each Create.
                perkEntryFactory.Initialize(effect.Key, effect.Value);
                result.Add(perkEntryFactory.Create());
            }

            return result;
        }
    }
}
