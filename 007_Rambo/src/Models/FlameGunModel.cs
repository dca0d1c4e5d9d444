/*
 * Map item model for a flame gun that exposes its attack range from the definition and estimates
 * its damage per second.
 */
using Elravan.Common;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo;
using lanvetor.rambo.defData;

namespace Rambo.Models
{
    public class FlameGunModel : MapItemModel<FlameGunDef, TimeTowerLevelDef>, IDefenseModel, IRangeBoundedModel
    {
        public int MinRange => Def.minRange;
        public int MaxRange => Def.maxRange;

        public FlameGunModel(lanvetor.rambo.gameData.MapItem item, FlameGunDef def, ISharedLogic sharedLogic,
            ITickScheduler tickScheduler, ObstaclesController obstaclesController, IDataCenter dataCenter) : base(item,
            def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
        }

        public float CalculateDPS(evtedor.battle.MapObjectStatsBoost skillModifiers = null)
        {
            // The scaled damage is truncated to int: 100 damage with a 1.255 modifier gives 125.
            // DefTools then turns that into DPS using the def's attack time and any skill boosts.
            int damage = (int) (LevelDef.damage * _statModifier.DamageModifier);
            return DefTools.CalculateDPS(damage, Def.attackTime, skillModifiers);
        }
    }
}
