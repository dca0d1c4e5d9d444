/*
 * Fills the streak rewards tab of a chain event dialog with one item per streak milestone of the
 * current difficulty, and shows the player's active streak. On initialization it builds the items
 * and marks the highest milestone the streak has reached as received. While the streak has not
 * expired, it also runs a countdown and schedules a global tick at the expiry time, which hides
 * the timer and refreshes the counter text. Clear and OnDispose touch only the StreakItem children
 * of the shared container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.NpcChain
{
    public class StreakRewardsContent: RewardsContent
    {
        [SerializeField] private StreakItem _streakItemPrefab;
        [SerializeField] private Text _streakCounterValue;
        [SerializeField] private TimeProgressBar _streakTimer;
        
        /// <summary>
        /// Handle for the expiry callback, kept so it can be cancelled on re-initialization or
        /// dispose.
        /// </summary>
        private ITickEvent _tick;

        public override string TitleKey => "npcchain_streak_reward_dialog_title";

        protected override void OnInitialized()
        {
            var currentDifficulty = _logic.Queries.NpcChain.GetCurrentDifficulty(EventSlotId);
            // Milestones are sorted by required streak so that LastOrDefault below yields the
            // highest one reached; for example, milestones 3, 5 and 10 with an active streak of 7
            // give 5.
            var sortedStreaks = _logic.Defs.npcChains.rewardTables[currentDifficulty.streakMilestones].OrderBy(z => z.Key);
            var lastRecieved = sortedStreaks.LastOrDefault(z => Model.GetActiveStreak(EventSlotId) >= z.Key);
            
            // A missing multiplier falls back to 1, leaving reward amounts unscaled.
            var resourceRewardMultiplier = currentDifficulty.resourceRewardMultiplier ?? 1;
            foreach (var streak in sortedStreaks)
            {
                CreateItem(streak, (float) resourceRewardMultiplier, lastRecieved.Key == streak.Key);
            }
            
            UpdateStreakCountText();

            // Cancels any tick from an earlier initialization so only one expiry callback stays
            // scheduled.
            DisposeTick();
            
            var currentTime = _logic.TimeProvider.GetTime();
            if (EventData.streakExpires > currentTime)
            {
                _streakTimer.gameObject.SetActive(true);
                // The remaining time is the expiry minus now, cast to long for the progress bar.
                _streakTimer.StartTick((long)(EventData.streakExpires - currentTime));
                _tick = _logic.GlobalTicks.AddAt(EventData.streakExpires, OnStreakExpires);
            }
            else
            {
                _streakTimer.gameObject.SetActive(false);
            }
        }

        private void OnStreakExpires()
        {
            _streakTimer.gameObject.SetActive(false);
            UpdateStreakCountText();
        }

        private void UpdateStreakCountText()
        {
            _streakCounterValue.text = "npcchain_streak_counter".Localize(Model.GetActiveStreak(EventSlotId));
        }

        private void CreateItem(KeyValuePair<int, string> milestone, float resourceRewardMultiplier, bool recieved)
        {
            var eventReward = _logic.Defs.npcChains.rewards[milestone.Value];
            var streak = milestone.Key;
            var item = _streakItemPrefab.gameObject.InstantiateInParent<StreakItem>(_itemsContainer);
            item.Init(_logic, eventReward, resourceRewardMultiplier, _spritesMap, streak, recieved);
        }

        private void DisposeTick()
        {
            if (_tick != null)
            {
                _tick.Dispose();
            }

            _tick = null;
        }

        public override void Clear()
        {
            // Only StreakItem children are removed; other children of the container stay.
            _itemsContainer.RemoveAllChildren(z => z.GetComponent<StreakItem>() != null);
        }

        protected override void OnDispose()
        {
            base.OnDispose();

            DisposeTick();
            _itemsContainer.GetChildren(z => z.GetComponent<StreakItem>() != null, z =>
            {
                z.GetComponent<StreakItem>().Dispose();
            });
        }
    }
}
