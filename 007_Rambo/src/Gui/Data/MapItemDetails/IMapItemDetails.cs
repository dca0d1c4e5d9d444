/*
 * Builds detail entries for a map item: info at a level, given hero and clan stat boosts, and
 * upgrade details for the next level.
 */
using System.Collections.Generic;
using evtedor.battle;

namespace Rambo.Gui.Data.MapItemDetails {
    public interface IMapItemDetails {
        List<ItemDetailsEntry> GetInfoDetails(int level, List<KeyValuePair<string, MapObjectStatsBoost>> affectingHeroStats, MapObjectStatsBoost clanStats);
        List<ItemDetailsEntry> GetUpgradeDetails(int nextLevel);
    }
}
