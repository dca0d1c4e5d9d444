/*
 * Keeps one AchievementModel per achievement definition, grouped by kind and sorted by descending
 * weight. It tracks per-kind counts of ready rewards, adjusting them with each model's
 * RewardReadyChanged delta. Every update of an achievement reports the progress of its levels that
 * are not yet complete to SocialManager. When the player's data is replaced, Reset disposes
 * everything, rebuilds it from Logic.Data and raises RewardReadyCountChanged with an empty kind
 * and 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Social;
using Rambo.Data;
using Rambo.Models;
using Rambo.ServcieContainer;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    public class AchievementsModel : ModelBase
    {
        public Dictionary<string, AchievementModel> Achievements { get; private set; }
        public Dictionary<string, List<AchievementModel>> AchievementsByKind { get; private set; }
        public Dictionary<string, int> RewardReadyCountByKind { get; private set; }

        public event Action<string, int> RewardReadyCountChanged;
        public event Action<AchievementModel, int> AchievementComplete;

        public int GetTotalReadyRewards()
        {
            // The dictionary is null before the first OnDataInited and after Clear.
            if (RewardReadyCountByKind == null)
            {
                return 0;
            }
            return RewardReadyCountByKind.Values.Sum();
        }

        protected override void OnDataInited(GameData gameData)
        {
            base.OnDataInited(gameData);
            // Fresh collections are built on every call; Reset calls Clear first, so the old
            // models are already disposed.
            Achievements = new Dictionary<string, AchievementModel>();
            AchievementsByKind = new Dictionary<string, List<AchievementModel>>();
            RewardReadyCountByKind = new Dictionary<string, int>();
            foreach (var achievementId in Logic.Defs.achievements.Keys)
            {
                var achievement = new AchievementModel(Logic, achievementId);
                Achievements[achievementId] = achievement;
                List<AchievementModel> achievements;
                if (!AchievementsByKind.TryGetValue(achievement.Def.kind, out achievements))
                {
                    var list = new List<AchievementModel>();
                    AchievementsByKind[achievement.Def.kind] = list;
                    achievements = list;
                }
                achievements.Add(achievement);
                // Every kind gets an entry, even one with no ready rewards, so
                // OnRewardReadyChanged can always add to it.
                if (!RewardReadyCountByKind.ContainsKey(achievement.Def.kind))
                {
                    RewardReadyCountByKind[achievement.Def.kind] = 0;
                }
                if (achievement.RewardReady)
                {
                    // Rewards already ready at construction are counted here, because the delta
                    // events only report later changes.
                    RewardReadyCountByKind[achievement.Def.kind]++;
                }
                achievement.RewardReadyChanged += OnRewardReadyChanged;
                achievement.AchievementComplete += OnAchievementComplete;
                // The lambda captures this iteration's model and cannot be removed by reference;
                // AchievementModel.Dispose clears Updated instead.
                achievement.Updated += () => ReportAchievementUpdate(achievement);
            }

            //сортируем по весу задачи
            foreach (var achievements in AchievementsByKind.Values)
            {
                // Compares b to a for descending order; for example, weights 1, 5 and 3 sort to 5,
                // 3, 1.
                achievements.Sort((a, b) => b.Def.weight.CompareTo(a.Def.weight));
            }

            // The player's data comes anew (self) with each switch back to his own map: the
            // achievements are rebuilt from it.
            gameData.selfChanged -= OnSelfChanged;
            // OnDataInited runs again on every Reset, and removing before adding keeps a single
            // subscription.
            gameData.selfChanged += OnSelfChanged;
        }

        private void OnSelfChanged(PlayerData self)
        {
            Reset();
        }

        private void OnAchievementComplete(AchievementModel achievement, int level)
        {
            if (AchievementComplete != null)
            {
                AchievementComplete(achievement, level);
            }
        }

        private void ReportAchievementUpdate(AchievementModel achievement)
        {
            // For example, with level counts 10, 50 and 100, LastCompleteLevel 0 and Count 25,
            // level 0 is skipped, level 1 reports 50 and level 2 reports 25; progress is not
            // capped at 100.
            for (var level = 0; level < achievement.Levels.Length; level++)
            {
                var levelDef = achievement.Levels[level];
                float progress;
                bool alreadyReported = false;
                if (level <= achievement.LastCompleteLevel)
                {
                    progress = 100f;
                    alreadyReported = true;
                }
                else
                {
                    progress = (float) achievement.Count/levelDef.count * 100f;
                }

                if (!alreadyReported)
                {
                    SocialManager.Instance.ReportAchievement(achievement.Id, (uint) level, progress);
                }
            }
        }

        private void OnRewardReadyChanged(AchievementModel achievement, int delta)
        {
            // OnDataInited guarantees that the kind key exists.
            RewardReadyCountByKind[achievement.Def.kind] += delta;
            if (RewardReadyCountChanged != null)
            {
                RewardReadyCountChanged(achievement.Def.kind, RewardReadyCountByKind[achievement.Def.kind]);
            }
        }

        public void Reset()
        {
            // Order matters: the old models are disposed first so they stop raising events, then
            // everything is rebuilt, then listeners are notified.
            Clear();
            OnDataInited(Logic.Data);
            if (RewardReadyCountChanged != null)
            {
                // An empty kind with 0 tells listeners to re-read all counts.
                RewardReadyCountChanged(string.Empty, 0);
            }
        }

        private void Clear()
        {
            if (Achievements != null)
            {
                foreach (var achievement in Achievements.Values)
                {
                    achievement.Dispose();
                }
                // Setting the collections to null makes GetTotalReadyRewards return 0 until they
                // are rebuilt.
                Achievements = null;
            }
            if (AchievementsByKind != null)
            {
                AchievementsByKind.Clear();
                AchievementsByKind = null;
            }
            if (RewardReadyCountByKind != null)
            {
                RewardReadyCountByKind.Clear();
                RewardReadyCountByKind = null;
            }
        }

        protected override void OnDispose()
        {
            // Disposes every achievement model, which unhooks them from the player data.
            Clear();
            base.OnDispose();
        }
    }
}
