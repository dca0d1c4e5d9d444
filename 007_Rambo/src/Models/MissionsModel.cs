/*
 * Mirrors the player's mission data into per-mission child models and re-raises their progress,
 * quest, mission and processed-mission completion as its own events. Start subscribes to the
 * mission data, builds one child model per current mission (keyed by mission type) and per
 * processed mission (keyed by id), and schedules two global ticks at the next regular and
 * temporary mission times, each of which sends UpdateMissions when it fires. ItemChanged
 * notifications from the data replace or drop single child models, while a selfChanged
 * notification disposes them all and runs Start again. The public methods drive the dialog flow
 * for continuing a mission, skipping or starting a stage and marking missions seen, and they send
 * statistics events.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Log;
using Rambo.ServcieContainer;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Assets.Scripts.Rambo.Gui;
using System.Linq;
using Rambo.Statistic;
using Rambo.Statistic.Events;

namespace Rambo.Models
{
    public class MissionsModel : ModelBase
    {
        /// <summary>
        /// Pending global tick at the next regular mission time; at most one is held, and it is
        /// disposed before being replaced so an outdated time never fires.
        /// </summary>
        private ITickEvent _regularTickEvent;
        private ITickEvent _temporaryTickEvent;

        /// <summary>
        /// Child models keyed by mission type, the same key used in the data's currentMissions;
        /// each model holds subscriptions on its MissionState until disposed.
        /// </summary>
        private readonly Dictionary<string, CurrentMissionModel> _currentMissions = new Dictionary<string, CurrentMissionModel>();
        /// <summary>
        /// Child models keyed by processed mission id; each holds one subscription on its
        /// ProcessedMissionState.
        /// </summary>
        private readonly Dictionary<string, ProcessedMissionModel> _processedMissions = new Dictionary<string, ProcessedMissionModel>();

        /// <summary>
        /// Raised with the mission type when the last stage's quest reaches its required count;
        /// QuestComplete is raised for earlier stages and MissionProgress while the count is below
        /// the requirement.
        /// </summary>
        public event Action<string> MissionComplete;
        public event Action<string> MissionProgress;
        public event Action<string> QuestComplete;
        /// <summary>
        /// Raised at the start of every TryContinueMission call, before the mission def is looked
        /// up.
        /// </summary>
        public event Action MissionContinued;
        public event Action<string> ProcessedMissionComplete;

        public void Start()
        {
            // The player's data comes anew (self) with each switch back to his own map: the
            // missions are taken again from it.
            Logic.Data.selfChanged -= OnSelfChanged;
            // Removing the handler first keeps a single subscription when Start runs again from
            // OnSelfChanged.
            Logic.Data.selfChanged += OnSelfChanged;
            if (Logic.Data.self.missions != null)
            {
                Logic.Data.self.missions.nextRegularMissionTimeChanged += OnNextRegularMissionTimeChanged;
                Logic.Data.self.missions.nextTemporaryMissionTimeChanged += OnNextTemporaryMissionTimeChanged;
                // Calling the handlers with the current values schedules both ticks now instead of
                // waiting for the next change.
                OnNextRegularMissionTimeChanged(Logic.Data.self.missions.nextRegularMissionTime);
                OnNextTemporaryMissionTimeChanged(Logic.Data.self.missions.nextTemporaryMissionTime);
                if (Logic.Data.self.missions.currentMissions != null)
                {
                    Logic.Data.self.missions.currentMissions.ItemChanged += OnCurrentMissionsChanged;
                    foreach (var mission in Logic.Data.self.missions.currentMissions)
                    {
                        var missionModel = new CurrentMissionModel(Logic, mission.Key, mission.Value);
                        missionModel.QuestComplete += OnQuestComplete;
                        missionModel.MissionComplete += OnMissionComplete;
                        missionModel.MissionProgress += OnMissionProgress;
                        _currentMissions[mission.Key] = missionModel;
                    }
                }
                Logic.Data.self.missions.processedMissions.ItemChanged += OnProcessedMissionsChanged;
                foreach (var processedMission in Logic.Data.self.missions.processedMissions)
                {
                    var processedMissionModel = new ProcessedMissionModel(processedMission.Key, processedMission.Value);
                    processedMissionModel.ProcessedMissionComplete += OnProcessedMissionComplete;
                    _processedMissions[processedMission.Key] = processedMissionModel;
                }
            }
            else
            {
                Tracer.LogError("No missions?!  o_O", TagType.CLIENT);
            }
        }

        /// <summary>
        /// The old child models are disposed before Start so they detach from the previous player's
        /// mission states and the dictionaries are empty before refilling.
        /// </summary>
        private void OnSelfChanged(PlayerData self)
        {
            DisposeMissionModels();
            Start();
        }

        private void DisposeMissionModels()
        {
            foreach (var missionModel in _currentMissions.Values)
                missionModel.Dispose();
            _currentMissions.Clear();

            foreach (var missionModel in _processedMissions.Values)
                missionModel.Dispose();
            _processedMissions.Clear();
        }

        private void OnProcessedMissionComplete(string missionId)
        {
            if (ProcessedMissionComplete != null)
                ProcessedMissionComplete.Invoke(missionId);
        }

        private void OnQuestComplete(string questId)
        {
            if (QuestComplete != null)
                QuestComplete.Invoke(questId);
        }

        private void OnMissionProgress(string missionType)
        {
            if (MissionProgress != null)
                MissionProgress.Invoke(missionType);
        }

        private void OnMissionComplete(string missionType)
        {
            if (MissionComplete != null)
                MissionComplete.Invoke(missionType);
        }

        /// <summary>
        /// A null state means the mission type was removed, so its model is dropped; any other
        /// state gets a fresh model. An existing model is disposed first in both cases, which
        /// clears its MissionComplete and QuestComplete handlers.
        /// </summary>
        private void OnCurrentMissionsChanged(string missionType, MissionState missionState)
        {
            if (_currentMissions.ContainsKey(missionType))
                _currentMissions[missionType].Dispose();

            if (missionState == null)
            {
                // Handlers are removed from the disposed model before it leaves the dictionary.
                _currentMissions[missionType].QuestComplete -= OnQuestComplete;
                _currentMissions[missionType].MissionComplete -= OnMissionComplete;
                _currentMissions[missionType].MissionProgress -= OnMissionProgress;
                _currentMissions.Remove(missionType);
            }
            else
            {
                var missionModel = new CurrentMissionModel(Logic, missionType, missionState);
                missionModel.QuestComplete += OnQuestComplete;
                missionModel.MissionComplete += OnMissionComplete;
                missionModel.MissionProgress += OnMissionProgress;
                _currentMissions[missionType] = missionModel;
            }
        }

        /// <summary>
        /// Unlike current missions there is no removal branch: every notification builds a new
        /// model for the id.
        /// </summary>
        private void OnProcessedMissionsChanged(string missionId, ProcessedMissionState missionState)
        {
            if (_processedMissions.ContainsKey(missionId))
                _processedMissions[missionId].Dispose();

            var missionModel = new ProcessedMissionModel(missionId, missionState);
            missionModel.ProcessedMissionComplete += OnProcessedMissionComplete;
            _processedMissions[missionId] = missionModel;
        }

        /// <summary>
        /// Example: if the next time moves from T1 to T2, the T1 tick is disposed and only T2
        /// fires.
        /// </summary>
        private void OnNextRegularMissionTimeChanged(double nextTime)
        {
            DisposeTickEvent(ref _regularTickEvent);
            _regularTickEvent = Logic.GlobalTicks.AddAt(nextTime, OnRegularTickComplete);
        }

        /// <summary>
        /// The fired tick clears its own field; another tick is scheduled only when the data
        /// reports a new next regular mission time.
        /// </summary>
        private void OnRegularTickComplete()
        {
            DisposeTickEvent(ref _regularTickEvent);
            Logic.Commands.UpdateMissions();
        }

        private void OnNextTemporaryMissionTimeChanged(double nextTime)
        {
            DisposeTickEvent(ref _temporaryTickEvent);
            _temporaryTickEvent = Logic.GlobalTicks.AddAt(nextTime, OnTemporaryTickComplete);
        }

        private void OnTemporaryTickComplete()
        {
            DisposeTickEvent(ref _temporaryTickEvent);
            Logic.Commands.UpdateMissions();
        }

        /// <summary>
        /// Takes the field by ref so the field itself is nulled; calling it on an already-null
        /// field does nothing.
        /// </summary>
        private void DisposeTickEvent(ref ITickEvent _tickEvent)
        {
            if (_tickEvent != null)
            {
                _tickEvent.Dispose();
                _tickEvent = null;
            }
        }

        /// <summary>
        /// With an unfinished current mission of this def's type and the same def id, the stage
        /// dialog is shown and the chosen reputation starts the stage, or the stage starts at once
        /// when no dialog is set. Otherwise, when the def has an end dialog, the dialog keyed by
        /// prevReputationType (default "force") is shown with no mission state.
        /// </summary>
        public void TryContinueMission(string missionDefId, string prevReputationType = "force")
        {
            if (MissionContinued != null)
                MissionContinued();

            var missionDef = Logic.Defs.missions[missionDefId];
            MissionState mission = null;
            // The model dictionary is checked for the type, then the state itself is read from the
            // data by the same key.
            if (_currentMissions.ContainsKey(missionDef.type))
                mission = Logic.Data.self.missions.currentMissions[missionDef.type];
            if (mission != null && mission.defId == missionDefId && !mission.finished)
            {
                var dialogId = missionDef.queue[0].dialogId;
                // Index -1 means no stage has started, so the first stage's dialog is used; for
                // index 2 it is queue[2].dialogId.
                if (mission.currentStageIndex != -1)
                    dialogId = missionDef.queue[mission.currentStageIndex].dialogId;

                if (!string.IsNullOrEmpty(dialogId))
                {
                    var missionDialog = Logic.Defs.missionDialogs[dialogId];
                    var dialogQueue = new QuestNpcDialogQueue(Logic.Defs, missionDialog, mission);
                    dialogQueue.ReputationChosen += reputationType =>
                    {
                        StartMissionStage(missionDef.type, reputationType);
                    };
                    dialogQueue.Show();
                    TryMarkMissionsAsSeen();
                    // Returning here leaves the stage unstarted until the player picks a
                    // reputation in the dialog.
                    return;
                }

                StartMissionStage(missionDef.type);
            }
            else if (missionDef.endDialog != null)
            {
                var missionDialog = Logic.Defs.missionDialogs[missionDef.endDialog[prevReputationType]];
                var dialogQueue = new QuestNpcDialogQueue(Logic.Defs, missionDialog, null);
                dialogQueue.Show();
            }
        }

        /// <summary>
        /// Sends at most one MarkMissionAsSeen command, and only when some current mission is not
        /// yet seen; the command takes no mission argument, so several unseen missions still
        /// produce one call.
        /// </summary>
        public void TryMarkMissionsAsSeen()
        {
            if (Logic.Data.self.missions == null || Logic.Data.self.missions.currentMissions == null)
                return;
            foreach (var mission in Logic.Data.self.missions.currentMissions)
            {
                if (mission.Value.seen)
                    continue;

                Logic.Commands.MarkMissionAsSeen();
                break;
            }
        }

        public bool CheckCompleteMissionConditionForStoryCell(string cellId)
        {
            // A null or empty cell id gives false without running the query.
            return !string.IsNullOrEmpty(cellId)
                   && Logic.Queries.CheckStoryMission(cellId);
        }

        /// <summary>
        /// Without a reputation type, the first key of the stage's quest states is used, taking
        /// stage 0 when the index is -1.
        /// </summary>
        private void StartMissionStage(string missionType, string reputationType = null)
        {
            var mission = Logic.Data.self.missions.currentMissions[missionType];
            if (string.IsNullOrEmpty(reputationType))
                reputationType = mission.questStates[mission.currentStageIndex == -1 ? 0 : mission.currentStageIndex].Keys.First();

            // The stage index is captured before the command, so the callback judges by the index
            // at call time, not by the value after the stage starts.
            var stage = mission.currentStageIndex;
            Logic.Commands.StartMissionStageQuest(missionType, reputationType,
                () =>
                {
                    TaskStartedEvent taskStartedEvent;
                    // Only a start from index -1, the first stage of the mission, is reported as a
                    // task start.
                    if(stage == -1 && StatisticSystem.TryCreateEvent(out taskStartedEvent))
                    {
                        taskStartedEvent.SetData(Logic, missionType);
                        StatisticSystem.SendEvent(taskStartedEvent);
                    }
                });
        }

        /// <summary>
        /// Statistics are gathered from the current data before the skip command is sent.
        /// </summary>
        public void SkipMissionStage(string missionType)
        {
            var mission = Logic.Data.self.missions.currentMissions[missionType];

            TaskSkippedEvent taskSkippedEvent;
            if (StatisticSystem.TryCreateEvent(out taskSkippedEvent))
            {
                var expValue = 0;
                if (Logic.Data.self.player.exp != null)
                    expValue = Logic.Data.self.player.exp.Value;
                // The event gets the query's level plus one; with no exp value the level for 0 exp
                // is used.
                taskSkippedEvent.UserLevel = Logic.Queries.GetLevel(expValue) + 1;

                int levelValue;
                // A missing "headquarters" entry leaves levelValue at 0, so HqLevel becomes 1.
                Logic.Data.self.levels.TryGetValue("headquarters", out levelValue);
                taskSkippedEvent.HqLevel = levelValue + 1;

                taskSkippedEvent.QuestId = mission.defId;
                StatisticSystem.SendEvent(taskSkippedEvent);
            }

            Logic.Commands.SkipMissionStageQuest(missionType, () => { });
        }

        /// <summary>
        /// Cancels both ticks, then detaches from the mission data when it still exists, then
        /// disposes the child models before the base cleanup.
        /// </summary>
        protected override void OnDispose()
        {
            DisposeTickEvent(ref _regularTickEvent);
            DisposeTickEvent(ref _temporaryTickEvent);

            // Unsubscribing is skipped when Data or its missions are already gone; the child models
            // below are still disposed.
            if (Logic.Data != null && Logic.Data.self.missions != null)
            {
                if (Logic.Data.self.missions.currentMissions != null)
                    Logic.Data.self.missions.currentMissions.ItemChanged -= OnCurrentMissionsChanged;
                Logic.Data.self.missions.processedMissions.ItemChanged -= OnProcessedMissionsChanged;
                Logic.Data.self.missions.nextRegularMissionTimeChanged -= OnNextRegularMissionTimeChanged;
                Logic.Data.self.missions.nextTemporaryMissionTimeChanged -= OnNextTemporaryMissionTimeChanged;
            }
            DisposeMissionModels();

            base.OnDispose();
        }

        /// <summary>
        /// Returns the current "event" mission unless its end time is set and already passed; with
        /// endTime 100 and time 150 it returns null, and with no end time the state is returned as
        /// is.
        /// </summary>
        public MissionState GetActiveEventMission()
        {
            MissionState missionState = null;

            if(Logic.Data.self.missions.currentMissions != null 
                && Logic.Data.self.missions.currentMissions.ContainsKey("event"))
            {
                missionState = Logic.Data.self.missions.currentMissions["event"];
            }

            if(missionState != null && missionState.endTime != null && missionState.endTime < Logic.TimeProvider.GetTime())
            {
                return null;
            }

            return missionState;
        }

        /// <summary>
        /// Watches one mission state: it hooks the count of the quest for the current stage and
        /// reputation and turns each count change into progress, quest or mission completion.
        /// </summary>
        private class CurrentMissionModel : IDisposable
        {
            private readonly string _missionType;
            private readonly MissionState _missionState;
            private readonly ISharedLogic _logic;

            public CurrentMissionModel(ISharedLogic logic, string missionType, MissionState missionState)
            {
                _logic = logic;
                _missionType = missionType;
                _missionState = missionState;
                _missionState.currentStageReputationTypeChanged += OnCurrentStageReputationTypeChanged;
                _missionState.questStatesChanged += OnQuestStatesChanged;
                // Calling the handler with the current value hooks the active quest state at
                // construction, not only after a later reputation change.
                OnCurrentStageReputationTypeChanged(_missionState.currentStageReputationType);
            }

            public event Action<string> MissionComplete;
            public event Action<string> QuestComplete;
            public event Action<string> MissionProgress;

            private void OnQuestStatesChanged(lanvetor.DispatchingDictionary<string, MissionQuestState, MissionQuestState>[] states)
            {
                // Any replacement of the quest states re-evaluates the current quest; the 0
                // argument is ignored because the count is read from the state.
                OnCountChanged(0);
            }

            private void OnCurrentStageReputationTypeChanged(string currentReputationType)
            {
                if (!string.IsNullOrEmpty(currentReputationType))
                {
                    var state = _missionState.questStates[_missionState.currentStageIndex][currentReputationType];
                    state.countChanged += OnCountChanged;
                }
            }

            /// <summary>
            /// Example with three stages: at stage 1 with count 5 of 5, QuestComplete is raised; at
            /// stage 2 with 5 of 5, MissionComplete is raised; at 3 of 5, MissionProgress.
            /// Statistics events are sent only while the stage reward is not yet received.
            /// </summary>
            private void OnCountChanged(int count)
            {
                // Nothing is reported before any stage has started or while no reputation is
                // chosen.
                if (_missionState.currentStageIndex == -1 || string.IsNullOrEmpty(_missionState.currentStageReputationType))
                    return;
                var state = _missionState.questStates[_missionState.currentStageIndex][_missionState.currentStageReputationType];
                if (state.count >= state.requiredCount)
                {
                    // A null rewardReceived counts as not received.
                    var reward = !state.rewardReceived.HasValue || !state.rewardReceived.Value;
                    TaskQuestCompletedEvent taskQuestCompletedEvent;
                    if (reward && StatisticSystem.TryCreateEvent(out taskQuestCompletedEvent))
                    {
                        taskQuestCompletedEvent.SetData(_logic, _missionType);
                        StatisticSystem.SendEvent(taskQuestCompletedEvent);
                    }

                    if (_missionState.currentStageIndex == _missionState.questStates.Length - 1)
                    {
                        TaskCompletedEvent taskCompletedEvent;
                        if (reward && StatisticSystem.TryCreateEvent(out taskCompletedEvent))
                        {
                            taskCompletedEvent.SetData(_logic, _missionType);
                            StatisticSystem.SendEvent(taskCompletedEvent);
                        }

                        if (MissionComplete != null)
                            MissionComplete.Invoke(_missionType);
                    }
                    else if (QuestComplete != null)
                        QuestComplete.Invoke(_missionType);
                }
                else if (MissionProgress != null)
                    MissionProgress.Invoke(_missionType);
            }

            /// <summary>
            /// Unhooks the count handler from the quest state matching the stage and reputation at
            /// dispose time, and clears the completion handlers.
            /// </summary>
            public void Dispose()
            {
                if (!string.IsNullOrEmpty(_missionState.currentStageReputationType))
                {
                    var state = _missionState.questStates[_missionState.currentStageIndex][_missionState.currentStageReputationType];
                    state.countChanged -= OnCountChanged;
                }

                MissionComplete = null;
                _missionState.currentStageReputationTypeChanged -= OnCurrentStageReputationTypeChanged;
                QuestComplete = null;
            }
        }

        /// <summary>
        /// Forwards its processed mission id through ProcessedMissionComplete when the state's
        /// completed flag turns true; a change to false raises nothing.
        /// </summary>
        private class ProcessedMissionModel : IDisposable
        {
            private readonly string _missionId;
            private readonly ProcessedMissionState _missionState;

            public ProcessedMissionModel(string missionId, ProcessedMissionState missionState)
            {
                _missionId = missionId;
                _missionState = missionState;

                _missionState.isCompletedChanged += OnIsCompletedChanged;
            }

            public event Action<string> ProcessedMissionComplete;

            private void OnIsCompletedChanged(bool isCompleted)
            {
                if (isCompleted && ProcessedMissionComplete != null)
                    ProcessedMissionComplete.Invoke(_missionId);
            }

            public void Dispose()
            {
                _missionState.isCompletedChanged -= OnIsCompletedChanged;
            }
        }
    }
}
