using System;
using Rambo.SharedLogic;

namespace Rambo.Statistic
{
    /// <summary>
    /// Events about one mission (task) and its current stage.
    /// </summary>
    public abstract class TaskEventBase : TrackEventRequest
    {
        public string QuestId { get; set; }
        public int Stage { get; set; }
        public string ReputationType { get; set; }

        /// <summary>
        /// Stages are reported from 1; a mission with no stage started yet (-1) reports its first.
        /// </summary>
        public void SetData(ISharedLogic logic, string missionType)
        {
            var mission = logic.Data.self.missions.currentMissions[missionType];
            QuestId = mission.defId;
            Stage = Math.Max(mission.currentStageIndex, 0) + 1;
            ReputationType = mission.currentStageReputationType;
        }
    }
}
