using Elravan.Common;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    /// <summary>
    /// The black market building; its lots are the black market state of the player.
    /// </summary>
    public class BlackMarketModel : MapItemModel<BlackMarketDef, BlackMarketLevelDef>
    {
        public BlackMarketModel(MapItem item, BlackMarketDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler,
            ObstaclesController obstaclesController, IDataCenter dataCenter)
            : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
        }
    }
}
