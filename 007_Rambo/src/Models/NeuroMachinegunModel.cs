/*
 * Map item model with a def-based attack range and a DPS figure. CalculateDPS scales the level's
 * damage by the stat modifier, truncates it to an int, and passes it with the def's attack time
 * and optional skill modifiers to DefTools.
 */
using Elravan.Common;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using evtedor.battle;

namespace Rambo.Models
{
    public class NeuroMachinegunModel : MapItemModel<NeuroMachinegunDef, TimeTowerLevelDef>, IDefenseModel, IRangeBoundedModel
    {
        public NeuroMachinegunModel
        (
            MapItem item, NeuroMachinegunDef def,
            ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController,
            IDataCenter dataCenter
        )
            : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        { }

        public int MinRange => Def.minRange;

        public int MaxRange => Def.maxRange;

        public float CalculateDPS(MapObjectStatsBoost skillModifiers = null)
        {
            // The cast truncates: damage 30 with modifier 1.25 gives 37.5, then 37.
            var damage = (int)(LevelDef.damage * _statModifier.DamageModifier);
            return DefTools.CalculateDPS(damage, Def.attackTime, skillModifiers);
        }
    }
}
