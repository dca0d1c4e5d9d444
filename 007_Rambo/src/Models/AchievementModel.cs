/*
 * Wraps one achievement's AchievementState from the player data, copying its count, levels and
 * reward time into read-only properties and raising events when they change. If the state does not
 * exist yet at construction, the model listens to the achievements collection's ItemChanged for
 * its own id and attaches to the state that arrives. Dispose detaches from both sources and clears
 * its own subscribers.
 */
using System;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    public class AchievementModel : IDisposable
    {
        public readonly string Id;
        public readonly AchievementDef Def;
        /// <summary>
        /// Taken from the simple logic's levels or, failing that, the complex list; it stays null
        /// when the definition has neither.
        /// </summary>
        public readonly AchievementLevelDef[] Levels;

        private readonly ISharedLogic _logic;
        private AchievementState _state;
        public int Count { get; private set; }
        public int LastTakenRewardLevel { get; private set; }
        public int LastCompleteLevel { get; private set; }
        public bool RewardReady {get; private set;}
        public bool Complete { get; private set; }
        public double RewardTime { get; private set; }

        public AchievementModel(ISharedLogic logic, string achievementId)
        {
            _logic = logic;
            Id = achievementId;
            Def = logic.Defs.achievements[achievementId];
            if (Def.logic.simple != null)
            {
                Levels = Def.logic.simple.levels;
            }
            else if (Def.logic.complex != null)
            {
                Levels = Def.logic.complex;
            }
            Count = 0;
            // -1 means no reward has been taken yet.
            LastTakenRewardLevel = -1;
            RewardReady = false;
            Complete = false;
            logic.Data.self.achievements.TryGetValue(achievementId, out _state);
            if (_state != null)
            {
                AddHandlers();
                // With no state yet, DoUpdate is not run, so the defaults above stay in place.
                DoUpdate();
            }
            else
            {
                // This subscription lasts until Dispose, so a later replacement of the state is
                // picked up as well.
                logic.Data.self.achievements.ItemChanged += OnAchievementItemChanged;
            }

        }

        public event Action<AchievementModel, int> RewardReadyChanged;
        public event Action<AchievementModel, int> AchievementComplete;
        public event Action Updated;

        private void OnAchievementItemChanged(string achievementId, AchievementState state)
        {
            if (achievementId != Id)
            {
                return;
            }
            // The old state's handlers are removed before the swap; DoUpdate is not called here,
            // so properties refresh on the new state's next change event.
            RemoveHandlers();
            _state = state;
            AddHandlers();
        }

        private void AddHandlers()
        {
            _state.countChanged += OnCountChanged;
            _state.lastTakenRewardLevelChanged += OnLastLevelChanged;
            _state.lastRewardTimeChanged += OnLastRewardTimeChanged;
            _state.lastCompleteLevelChanged += OnLastCompleteLevelChanged;
        }

        private void RemoveHandlers()
        {
            if (_state == null)
            {
                return;
            }
            _state.countChanged -= OnCountChanged;
            _state.lastTakenRewardLevelChanged -= OnLastLevelChanged;
            _state.lastRewardTimeChanged -= OnLastRewardTimeChanged;
            _state.lastCompleteLevelChanged -= OnLastCompleteLevelChanged;
        }

        private void OnLastRewardTimeChanged(double? a)
        {
            var oldReady = RewardReady;
            DoUpdate();
            if (oldReady != RewardReady && RewardReadyChanged != null)
            {
                // The delta is +1 when a reward becomes ready and -1 when it stops being ready;
                // AchievementsModel adds it to its per-kind count.
                RewardReadyChanged(this, oldReady ? -1 : 1);
            }
        }

        private void OnLastLevelChanged(int? a)
        {
            DoUpdate();
        }

        private void OnCountChanged(int a)
        {
            DoUpdate();
        }

        private void DoUpdate()
        {
            // A null value maps to -1, the "nothing taken" value.
            LastTakenRewardLevel = _state.lastTakenRewardLevel.GetValueOrDefault(-1);
            LastCompleteLevel = _state.lastCompleteLevel;
            Count = _state.count;
            if (_state.lastRewardTime.HasValue)
            {
                RewardReady = true;
                RewardTime = _state.lastRewardTime.Value;
            }
            else
            {
                RewardReady = false;
                RewardTime = 0;
            }

            // For example, with 3 levels Complete turns true once LastTakenRewardLevel reaches 2;
            // with no levels it is true from the start.
            Complete = LastTakenRewardLevel >= Levels.Length - 1;

            if (Updated != null)
            {
                Updated();
            }
        }

        private void OnLastCompleteLevelChanged(int level)
        {
            // Negative levels are ignored: no update and no completion event.
            if (level < 0)
            {
                return;
            }
            DoUpdate();
            if (AchievementComplete != null)
            {
                AchievementComplete(this, level);
            }
        }

        public void Dispose()
        {
            RemoveHandlers();
            // The player data may already be gone when the model is disposed.
            if (_logic.Data != null)
            {
                _logic.Data.self.achievements.ItemChanged -= OnAchievementItemChanged;
            }
            // Clearing the events drops outside subscribers, including the lambda
            // AchievementsModel attached to Updated.
            Updated = null;
            RewardReadyChanged = null;
            AchievementComplete = null;
        }

        public void CollectReward(Action callback)
        {
            // The callback is passed straight to the command.
            _logic.Commands.CollectAchievementReward(Id, callback);
        }
    }
}
