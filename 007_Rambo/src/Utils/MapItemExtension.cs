/*
 * Extension helpers for map items and their stat boosts. Each state check compares the item's
 * stateId with one fixed string. Each boost holds six StatsBoost fields, and every field carries a
 * plain bonus plus a stack-bonus array. merge folds another boost into this one field by field,
 * convertToStack moves each plain bonus into its stack array, and HasValue reports whether a
 * single field carries any bonus.
 */
using evtedor.battle;
using lanvetor.rambo.gameData;

namespace Rambo.Utils
{
    public static class MapItemExtension
    {
        /// <summary>
        /// State ids compared against MapItemState.stateId; each check matches exactly one of these
        /// strings.
        /// </summary>
        private const string _idleState = "idle";
        private const string _buildingState = "building";
        private const string _upgradeState = "upgrade";
        private const string _trainingState = "training";
        private const string _researchingState = "researching";
        private const string _processingState = "processing";
        private const string _craftingState = "crafting";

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

        public static bool IsCrafting(this MapItemState state)
        {
            return state.stateId == _craftingState;
        }

		/// <summary>
		/// Changes this boost in place for all six stats, calling the private StatsBoost overload
		/// below for each field.
		/// </summary>
		public static void merge(this MapObjectStatsBoost boost, MapObjectStatsBoost other)
		{
			merge(boost.health, other.health);
			merge(boost.damage, other.damage);
			merge(boost.burstReload, other.burstReload);
			merge(boost.period, other.period);
			merge(boost.duration, other.duration);
			merge(boost.shotDelay, other.shotDelay);
		}

		public static void convertToStack(this MapObjectStatsBoost boost)
		{
			// Each plain bonus becomes the only stack entry, replacing whatever stack array was
			// there. For example, a health plainBonus of 20 becomes stackBonus [20].
			boost.health.stackBonus = new haxe.root.Array(new object[]{ boost.health.plainBonus });
			boost.damage.stackBonus = new haxe.root.Array(new object[]{ boost.damage.plainBonus });
			boost.burstReload.stackBonus = new haxe.root.Array(new object[]{ boost.burstReload.plainBonus });
			boost.period.stackBonus = new haxe.root.Array(new object[]{ boost.period.plainBonus });
			boost.duration.stackBonus = new haxe.root.Array(new object[]{ boost.duration.plainBonus });
			boost.shotDelay.stackBonus = new haxe.root.Array(new object[]{ boost.shotDelay.plainBonus });

			// The plain bonuses are zeroed so the moved value is not counted twice.
			boost.health.plainBonus = 0;
			boost.damage.plainBonus = 0;
			boost.burstReload.plainBonus = 0;
			boost.period.plainBonus = 0;
			boost.duration.plainBonus = 0;
			boost.shotDelay.plainBonus = 0;
		}

		private static void merge(this StatsBoost boost, StatsBoost other)
		{	
			// Plain bonuses add up. The stack array is replaced by the Haxe concat result, which
			// holds this boost's entries followed by the other's.
			boost.plainBonus += other.plainBonus;
			boost.stackBonus = boost.stackBonus.concat(other.stackBonus);
		}

		public static bool HasValue(this StatsBoost boost)
		{
			// A zero or negative plain bonus with an empty stack counts as no value.
			return boost.plainBonus > 0 || boost.stackBonus.length > 0;
		}
    }
}
