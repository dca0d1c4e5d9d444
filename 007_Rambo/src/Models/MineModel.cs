/*
 * Defense model for a mine. Its range runs from zero to the def's trigger range, and CalculateDPS
 * reports the level's damage scaled by the stat modifier plus an optional percentage skill boost.
 */
using Elravan.Common;

using Rambo.Services.ModelServices;
using Rambo.SharedLogic;

using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using evtedor.battle;

namespace Rambo.Models
{
    public class MineModel : MapItemModel<MineDef, MineLevelDef>, IDefenseModel, IRangeBoundedModel
    {
        public MineModel(MapItem item, MineDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, 
                         ObstaclesController obstaclesController, IDataCenter dataCenter) 
            : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
        }

        public int MinRange { get { return 0; } }

        public int MaxRange { get { return Def.triggerRange; } }

        public float CalculateDPS(MapObjectStatsBoost skillModifiers = null)
        {
            int baseValue = (int)(LevelDef.damage * _statModifier.DamageModifier);
            int boostValue = 0;

            if (skillModifiers != null)
                boostValue = (int)(baseValue * skillModifiers.damage / 100.0d);

            return baseValue + boostValue;
        }
    }
}
