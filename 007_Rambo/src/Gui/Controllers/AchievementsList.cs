/*
 * Rebuilds a scrollable list of the "base" kind of achievements each time Init is called. Items
 * are ordered as rewards ready to claim, then achievements in progress, then completed ones.
 * Previous items are destroyed before new ones are created from the prefab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class AchievementsList : MonoBehaviour
    {
        [SerializeField] private GameObject _itemPrefab;
        [SerializeField] private Transform _itemContainer;

        [SerializeField] private ScrollRect _scrollRect;

        private List<AchievementItem> _items = new List<AchievementItem>();
        protected IDataCenter _dataCenter;
        protected IGuiManager _guiManager;

        public void Init([NotNull] IDataCenter dataCenter, [NotNull] IGuiManager guiManager)
        {
            _dataCenter = dataCenter;
            // Scrolls back to the top; 1 is the top position in a vertical ScrollRect.
            _scrollRect.verticalNormalizedPosition = 1;
            _guiManager = guiManager;

            foreach (var item in _items)
            {
                // Detaching first takes the item out of the container's layout at once, because
                // Destroy only takes effect at the end of the frame.
                item.transform.SetParent(null);
                Destroy(item.gameObject);
            }

            _items.Clear();

            var readyAchievements = new List<AchievementModel>();
            var inProgressAchievements = new List<AchievementModel>();
            var completedAchievements = new List<AchievementModel>();
            foreach (var achievement in _dataCenter.Achievements.AchievementsByKind["base"])
            {
                // RewardReady is checked before Complete, so an achievement that is both goes to
                // the ready group.
                if (achievement.RewardReady)
                {
                    readyAchievements.Add(achievement);
                }
                else if (achievement.Complete)
                {
                    completedAchievements.Add(achievement);
                }
                else
                {
                    inProgressAchievements.Add(achievement);
                }
            }

            // Ready rewards are sorted newest first: with RewardTime values 5 and 9, the one at 9
            // comes first. The in-progress and completed groups keep their source order.
            readyAchievements.Sort((a, b) => b.RewardTime.CompareTo(a.RewardTime));

            var achievements = readyAchievements.Concat(inProgressAchievements).Concat(completedAchievements);

            foreach (var achievement in achievements)
            {
                var item = _itemPrefab.InstantiateInParent<AchievementItem>(_itemContainer, false);
                item.Init(achievement, _guiManager);
                _items.Add(item);
            }
        }

        private void OnDestroy()
        {
            _items.Clear();
            _items = null;
        }
    }
}
