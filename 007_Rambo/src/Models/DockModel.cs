/*
 * Map item model for a dock outside the map that answers clan and carrier questions from the
 * shared clan data and opens the player's clan carrier.
 */
using Elravan.Log;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    public class DockModel : MapItemModel<DockDef, DockLevelDef>
    {
        #region Properties

        public override bool IsBeyondMap
        {
            get
            {
                return true;
            }
        }
        #endregion

        public DockModel(MapItem item, DockDef def, Rambo.SharedLogic.ISharedLogic sharedLogic, Elravan.Common.ITickScheduler tickScheduler, ObstaclesController obstaclesController, Rambo.Services.ModelServices.IDataCenter dataCenter)
            : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {

        }

        public bool IsInClan()
        {
            return _sharedLogic.Clan != null;
        }

        /// <summary>
        /// A carrier needs both a clan and that clan's map.
        /// </summary>
        public bool HasCarrier()
        {
            return _sharedLogic.Clan != null && _sharedLogic.Clan.map != null;
        }

        /// <summary>
        /// Navigation is gated on IsInClan alone, not on HasCarrier; without a clan it logs an
        /// error and stays put.
        /// </summary>
        public void GoToCarrier()
        {
            if(IsInClan())
            {
                GameStateManager.GoToOurCarrier();
            }
            else
            {
                TRACE.STACKTRACE.ERROR("No clan - no carrier :(");
            }
        }
    }
}
