/*
 * Extension checks that decide whether saved black market state needs refreshing.
 */
using System.Linq;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Utils {
    public static class BlackMarketDataExtension {
        /// <summary>
        /// Outdated only when the auto refresh time is strictly before the given time; equal times
        /// are not outdated.
        /// </summary>
        public static bool IsOutdated(this BlackMarketState state, long time) {
            return state.autoRefreshTime < time;
        }

        /// <summary>
        /// Obsolete when any stored item key has no matching lot in the defs; empty items give
        /// false.
        /// </summary>
        public static bool IsObsolete(this BlackMarketState state, DefData defs) {
            return state.items.Keys.Any(item => !defs.blackMarketLots.ContainsKey(item));
        }
    }
}
