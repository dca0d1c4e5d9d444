using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Network.Commands
{
    /// <summary>
    /// The missions part of the task list: a row per current mission with its stage's progress,
    /// whose tap collects the reward of a quest done, else goes on with the mission's dialog.
    /// A mission can be picked out (from a quest id, or the event mission); the list's badge
    /// counts the missions not seen yet.
    /// </summary>
    public class MissionsMediator : MonoBehaviour
    {
        private const string EventMissionType = "event";

        [SerializeField] private Transform _container;
        [SerializeField] private Text _rowPrefab;
        [SerializeField] private Color _normalColor = Color.white;
        [SerializeField] private Color _highlightColor = Color.yellow;

        private readonly Dictionary<string, Text> _rows = new Dictionary<string, Text>();
        private IDataCenter _dataCenter;
        private ISharedLogic _logic;

        public void Init(IDataCenter dataCenter, ISharedLogic logic, IGuiManager guiManager, ITransitionService transitionService, TaskListMediator taskList)
        {
            _dataCenter = dataCenter;
            _logic = logic;
        }

        public void OnOpen()
        {
            BuildRows();
        }

        public void OnClose()
        {
            foreach (var row in _rows.Values)
                row.color = _normalColor;
        }

        /// <summary>
        /// A mission the player has not looked at yet counts one.
        /// </summary>
        public int GetCount()
        {
            var missions = _logic != null && _logic.Data.self.missions != null ? _logic.Data.self.missions.currentMissions : null;
            if (missions == null)
                return 0;

            var count = 0;
            foreach (var mission in missions.Values)
            {
                if (!mission.seen)
                    count++;
            }
            return count;
        }

        public void MarkSeen()
        {
            _dataCenter.Missions.TryMarkMissionsAsSeen();
        }

        /// <summary>
        /// Picks out the row of the mission with the given def.
        /// </summary>
        public void TryShowMissionTooltipByQuestId(string questId)
        {
            BuildRows();
            foreach (var mission in _logic.Data.self.missions.currentMissions)
            {
                if (mission.Value.defId == questId)
                    Highlight(mission.Key);
            }
        }

        public void HighlightEventMission()
        {
            BuildRows();
            Highlight(EventMissionType);
        }

        private void Highlight(string missionType)
        {
            foreach (var row in _rows)
                row.Value.color = row.Key == missionType ? _highlightColor : _normalColor;
        }

        private void BuildRows()
        {
            _container.RemoveAllChildren(go => go != _rowPrefab.gameObject);
            _rows.Clear();

            var missions = _logic.Data.self.missions != null ? _logic.Data.self.missions.currentMissions : null;
            if (missions == null)
                return;

            foreach (var mission in missions)
            {
                var state = mission.Value;
                var row = _rowPrefab.gameObject.InstantiateInParent<Text>(_container, false);
                var text = (state.defId + "_name").Localize().ToString();
                // A mission whose stage has started shows how far its quest has come.
                if (state.currentStageIndex >= 0 && !string.IsNullOrEmpty(state.currentStageReputationType))
                {
                    var quest = state.questStates[state.currentStageIndex][state.currentStageReputationType];
                    text += " " + quest.count + "/" + quest.requiredCount;
                }
                row.text = text;
                row.color = _normalColor;
                var missionType = mission.Key;
                row.GetComponent<Button>().onClick.AddListener(() => OnRowClicked(missionType));
                row.gameObject.SetActive(true);
                _rows[mission.Key] = row;
            }
        }

        private void OnRowClicked(string missionType)
        {
            var state = _logic.Data.self.missions.currentMissions[missionType];
            if (state.currentStageIndex >= 0 && !string.IsNullOrEmpty(state.currentStageReputationType))
            {
                var quest = state.questStates[state.currentStageIndex][state.currentStageReputationType];
                if (quest.count >= quest.requiredCount && quest.rewardReceived != true)
                {
                    _logic.Commands.CollectMissionQuestReward(missionType, false, result => BuildRows());
                    return;
                }
            }
            _dataCenter.Missions.TryContinueMission(state.defId);
        }
    }
}
