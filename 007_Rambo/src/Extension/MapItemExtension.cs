/*
 * Extension predicates that test a map item state's id against fixed state names, plus an in-place
 * merge that adds one stats boost into another.
 */
using evtedor.battle;
using lanvetor.rambo.gameData;

namespace Rambo.Extension
{
    public static class MapItemExtension
    {
        /// <summary>
        /// Each predicate is an exact, case-sensitive string comparison, so an id that differs only
        /// in case matches none of them.
        /// </summary>
        const string _idleState        = "idle";
        const string _buildingState    = "building";
        const string _upgradeState     = "upgrade";
        const string _trainingState    = "training";
        const string _researchingState = "researching";
        const string _processingState  = "processing";
        const string _craftingState    = "crafting";
        const string _expiredState     = "expired";

        public static bool IsIdle(this MapItemState state)
        {
            return state.stateId == _idleState;
        }

        public static bool IsBuilding(this MapItemState state)
        {
            return state.stateId == _buildingState;
        }

        public static bool IsUpgrading(this MapItemState state)
        {
            return state.stateId == _upgradeState;
        }

        public static bool IsTraining(this MapItemState state)
        {
            return state.stateId == _trainingState;
        }

        public static bool IsResearching(this MapItemState state)
        {
            return state.stateId == _researchingState;
        }

        public static bool IsProcessingState(this MapItemState state)
        {
            return state.stateId == _processingState;
        }
        
        public static bool IsExpired(this MapItemState state)
        {
            return state.stateId == _expiredState;
        }
        
        public static bool IsCrafting(this MapItemState state)
        {
            return state.stateId == _craftingState;
        }

        /// <summary>
        /// Only boost changes: each of the six fields of other is added to it, so merging the same
        /// other twice doubles its share.
        /// </summary>
        public static void merge(this MapObjectStatsBoost boost, MapObjectStatsBoost other)
        {
            boost.health     += other.health;
            boost.damage     += other.damage;
            boost.burstReload+= other.burstReload;
            boost.period     += other.period;
            boost.duration   += other.duration;
            boost.shotDelay  += other.shotDelay;
        }

    }
}
