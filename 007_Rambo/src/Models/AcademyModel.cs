/*
 * Models a training-camp map item that can enter a "researching" state, running a ResearchStrategy
 * whose duration comes from the research model. After the base class handles a change to the item
 * level, player level, headquarters level or a resource, it raises UpdateResearchStatus so
 * listeners can re-read the research state.
 */
using System;
using Rambo.Models.MapItemTickStateStrategies;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Common;

namespace Rambo.Models
{
    public class AcademyModel : MapItemModel<TrainingCampDef, TrainingCampLevelDef>
    {
        
        /// <summary>
        /// Carries no arguments; subscribers read the state they need themselves.
        /// </summary>
        public event Action UpdateResearchStatus;

        public AcademyModel(MapItem item, TrainingCampDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, IDataCenter dataCenter) : 
            base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
        }

        protected override void InitSpecialStateStrategy(MapItemState mapItemState)
        {
            // Only the "researching" state id gets a strategy here; other ids leave
            // _tickingStateStrategy as it was.
            if(mapItemState.stateId == "researching")
            {
                var duration = _dataCenter.ResearchModel.GetUpgradeItemDuration();
                _tickingStateStrategy = new ResearchStrategy(this, _sharedLogic, _dataCenter, _tickScheduler, duration);
            }
        }

        protected override void OnLevelChanged (int level)
        {
            // The base handler runs first, so listeners see the updated level.
            base.OnLevelChanged(level);
            CheckResearchStatusChanged();
        }

        protected override void OnPlayerLevelChanged(int level)
        {
            base.OnPlayerLevelChanged(level);
            CheckResearchStatusChanged();
        }

        protected override void OnHeadquartersLevelChanged(int level)
        {
            base.OnHeadquartersLevelChanged(level);
            CheckResearchStatusChanged();
        }

        protected override void OnResourceChanged(string name, int value)
        {
            base.OnResourceChanged(name, value);
            CheckResearchStatusChanged();
        }

        private void CheckResearchStatusChanged()
        {
            // The null check skips raising the event when there are no subscribers.
            if(UpdateResearchStatus != null) UpdateResearchStatus();
        }
    }
}
