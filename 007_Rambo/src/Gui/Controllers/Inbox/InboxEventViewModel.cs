/*
 * Builds the slot data for an event inbox message. It shows either the progress of the active
 * event mission or the locked state of an event mission that is running now but whose restriction
 * fails. Both public properties build fresh objects on every read, so each binding refresh
 * recomputes progress and creates a new child view model that is initialized with the current
 * Message.
 */
using System;
using System.Linq;
using Elravan.Locale;
using Rambo.Extension;
using Rambo.Models;
using Rambo.SharedLogic;

namespace Rambo.Gui.Controllers.Inbox
{
    internal class InboxEventViewModel : InboxBodyViewModelBase
    {
        public InboxEventViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public EventMissionSlotParameters Parameters
        {
            get { return CreateParameters(); }
        }

        public InboxTopViewModel TopViewModel
        {
            get { return CreateTopViewModel(); }
        }

        private EventMissionSlotParameters CreateParameters()
        {
            var mission = DataCenter.Missions.GetActiveEventMission();
            if (mission != null)
            {
                // Counts stages whose first entry has endBlock set; a null flag counts as false.
                var totalBlocks = mission.questStates.Count(state => state.First().Value.endBlock ?? false);
                // When the last stage does not end a block, the trailing stages still form one
                // more block; e.g. flags false,true,false give 1 + 1 = 2 blocks.
                if (!(mission.questStates[mission.questStates.Length-1].First().Value.endBlock ?? false))
                {
                    totalBlocks++;
                }
                var completedBlocks = 0;
                for (int i = 0; i < mission.questStates.Length; i++)
                {
                    // Only stages before currentStageIndex count as done; e.g. index 2 with flags
                    // true,true,false gives completedBlocks 2.
                    if (mission.currentStageIndex <= i)
                    {
                        break;
                    }
                    if (mission.questStates[i].First().Value.endBlock ?? false)
                    {
                        completedBlocks++;
                    }
                }
                // A finished mission reports every block as done and adds the localized completion
                // text.
                if (mission.finished)
                {
                    return new EventMissionSlotParameters(totalBlocks, totalBlocks, "inbox_event_mission_complete".Localize());
                }
                return new EventMissionSlotParameters(totalBlocks, completedBlocks);
            }

            var time = Logic.TimeProvider.GetTime();
            var missions = DataCenter.Defs.missions;
            // With no active mission, take the first event definition whose window contains now,
            // that is startTime <= now < startTime + duration.
            var missionDefId = missions.Keys.FirstOrDefault(mId =>
            {
                var missionDef = missions[mId];
                return missionDef.type == "event" && missionDef.startTime <= time && time < missionDef.startTime + missionDef.duration;
            });
            if (missionDefId != null)
            {
                var mDef = missions[missionDefId];
                RestrictionFlags failedRequirement;
                // A slot is returned only when the restriction fails; a satisfied restriction or
                // no current event yields null.
                if (!DataCenter.RestrictionManager.IsRestrictionSatisfied(mDef.restriction, out failedRequirement))
                {
                    string requirementDescription = null;
                    int levelRequirement;
                    if ((failedRequirement & RestrictionFlags.PlayerLevel) > 0 && mDef.restriction.HasPlayerLevelRestriction(out levelRequirement))
                    {
                        // The shown level is levelRequirement + 1; if neither level check matches,
                        // the description stays null.
                        requirementDescription = "need_player_level".Localize(levelRequirement + 1);
                    }
                    else if ((failedRequirement & RestrictionFlags.BuildingsLevel) > 0 && mDef.restriction.HasHeadquartersRestriction(out levelRequirement))
                    {
                        requirementDescription = "need_to_upgrade_headquarters".Localize(levelRequirement + 1);
                    }

                    // Same block rule as above, taken from the definition's queue; completed
                    // blocks are passed as -1.
                    var totalBlocks = mDef.queue.Count(stage => stage.endBlock ?? false) + (mDef.queue.Last().endBlock ?? false ? 0 : 1);
                    return new EventMissionSlotParameters(totalBlocks, -1, requirementDescription);
                }
            }
            return null;
        }

        private InboxTopViewModel CreateTopViewModel()
        {
            var viewModel = CreateChildViewModel<InboxTopViewModel>();
            viewModel.Init(Message);
            return viewModel;
        }
    }
}
