using System.Collections.Generic;
using System.Linq;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;

namespace Rambo.Tutorial.Helpers
{
    /// <summary>
    /// The tutorial's commands to the shared logic: skipping the stage (also when what it teaches
    /// is already done or can't be done now: a dock built, no clan war running) and building the
    /// dock in its slot.
    /// </summary>
    public class SlHelper : BaseHelper
    {
        private readonly ISharedLogic _logic;

        public SlHelper(IDataCenter dataCenter, ISharedLogic logic, IGuiManager guiManager) : base(dataCenter)
        {
            _logic = logic;
        }

        [ActionHandler(TutorStartActionType.SkipStage)]
        protected void SkipStage(string value, Dictionary<string, string> additionalParams)
        {
            _logic.Commands.SkipTutorStage();
        }

        [ActionHandler(TutorStartActionType.CheckIfDockBuilt)]
        protected void CheckIfDockBuilt(string value, Dictionary<string, string> additionalParams)
        {
            if (_dataCenter.ClanManager.HasDock())
            {
                _logic.Commands.SkipTutorStage();
            }
        }

        /// <summary>
        /// The clan war tutorial runs only while the player's clan is at war.
        /// </summary>
        [ActionHandler(TutorStartActionType.CheckStateForClanWarTutorial)]
        protected void CheckStateForClanWarTutorial(string value, Dictionary<string, string> additionalParams)
        {
            if (_logic.Clan == null || _logic.Clan.war == null)
            {
                _logic.Commands.SkipTutorStage();
            }
        }

        /// <summary>
        /// Builds the dock (the map item the "dock" slot type takes) in the dock slot, for free.
        /// </summary>
        [ActionHandler(TutorStartActionType.BuildDock)]
        protected void BuildDock(string value, Dictionary<string, string> additionalParams)
        {
            if (_dataCenter.ClanManager.HasDock())
                return;

            var dockDefId = _logic.Defs.mapItems.FirstOrDefault(item => item.Value.slotType == MapModel.DockSlotType).Key;
            var slotId = _dataCenter.MapModel.GetAvailableSlot(MapModel.DockSlotType);
            if (dockDefId != null && slotId != null)
            {
                _logic.Commands.BuyMapItemInSlot(dockDefId, slotId, false, null);
            }
        }
    }
}
