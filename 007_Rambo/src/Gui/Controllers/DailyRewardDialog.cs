/*
 * Unity dialog that lays out the daily reward chain as a grid of items, seven per row, one item
 * per key of the reward table. Init must run first: it builds the items, starts a coroutine that
 * scrolls to the last claimable item, sets the streak title and subscribes to streak changes. A
 * streak change re-checks every item and refreshes the title. Clicking a claimable item sends the
 * claim command, starts the chest or resource animation and refreshes that item, while chest
 * results from the command go to OpenChestManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Fx.Chest;
using Rambo.Gui.Controllers.NpcChain;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/DailyRewardDialog")]
    public class DailyRewardDialog : GuiController, IScrollLockable
    {
        [SerializeField] private DailyRewardItem _commonItemPrefab;
        [SerializeField] private DailyRewardItem _heroItemPrefab;
        [SerializeField] private GameObject _rowPrefab;
        [SerializeField] private RectTransform _rowsContainer;
        [SerializeField] private ScrollRect _scroll;
        [SerializeField] private Text _title;
        [SerializeField] private RectTransform _itemsContainer;
        [SerializeField] private float _scrollToAnimationTime = 0.18f;

        private DailyRewardsChain _dailyrewardsDef;
        private GameObject _lastRow;
        /// <summary>
        /// Row capacity: CreateItem opens a new row once the current one holds this many children.
        /// </summary>
        private const int _itemsPerRow = 7;
        private OpenChestManager _openChestManager;
        private List<DailyRewardItem> _items;
        /// <summary>
        /// Kept so OnDispose detaches from the same object Init subscribed to.
        /// </summary>
        private DailyRewardsChainData _signeDailyRewardsChainData;

        public void Init()
        {
            _openChestManager = new OpenChestManager(this);
            _dailyrewardsDef = _logic.Defs.dailyRewardsChain;
            _items = new List<DailyRewardItem>();
            foreach (var key in _dailyrewardsDef.rewardTable.Keys)
            {
                CreateItem(key);
            }
            StartCoroutine(ScrollToLastAvailableItem());
            _signeDailyRewardsChainData = _logic.Data.self.dailyRewardsChainData;
            SetTitle();
            if (_signeDailyRewardsChainData == null)
            {
                return;
            }
            // Removing before adding keeps a repeated Init from attaching the handler twice.
            _signeDailyRewardsChainData.streakCountChanged -= OnStreakCountChanged;
            _signeDailyRewardsChainData.streakCountChanged += OnStreakCountChanged;
        }

        public IEnumerator ScrollToLastAvailableItem()
        {
            // Waits for the end of the frame so the newly created rows have been laid out before
            // their rect sizes are read.
            yield return new WaitForEndOfFrame();
            var scrollAnimationHelper = new MovementAnimation(this);
            
            // The last claimable item is the target. With none, the dialog doesn't scroll.
            var item = _items.LastOrDefault(z => z.IsReadyToClaim);
            if (item != null)
            {
                // The viewport height is negated, so a 600 high scroll with 200 high items gives
                // ceil(-3) = -3.
                int viewportRowsCount =
                    Mathf.CeilToInt(-_scroll.gameObject.RectTransform().rect.height / _heroItemPrefab.RectTransform().rect.height);
                int claimableRowIndex = item.RowIndex;
                
                // Row offset times item height plus 10. With the values above, row 5 gives 210 ×
                // (5 − 3) = 420, while row 2 gives a negative result that is clamped to 0 next.
                float targetScroll = (_heroItemPrefab.RectTransform().rect.height + 10) * (claimableRowIndex + viewportRowsCount);
                
                
                Vector3 resultedPosition = new Vector3(_itemsContainer.anchoredPosition.x,
                    targetScroll < 0 ? 0 : targetScroll); 
                    
                    
                // Animates the container's anchored position over _scrollToAnimationTime and
                // applies each step through SetCurrentLookPoint.
                scrollAnimationHelper.MoveAnimated(_itemsContainer.anchoredPosition, resultedPosition, _scrollToAnimationTime, SetCurrentLookPoint);
            }
        }

        private void SetCurrentLookPoint(Vector3 targetPos)
        {
            _itemsContainer.anchoredPosition = targetPos;
        }

        private void CreateItem(int rewardKeyInTable)
        {
            DailyRewardItem currentItem = null;
            // A new row is created for the first item and whenever the current row already holds
            // seven children.
            if (_lastRow == null || _lastRow.transform.childCount >= _itemsPerRow)
            {
                _lastRow = _rowPrefab.InstantiateInParent(_rowsContainer);
            }
            
            // The table maps the key to a reward id, which then selects the reward def.
            var rewardDef = _dailyrewardsDef.rewards[_dailyrewardsDef.rewardTable[rewardKeyInTable]];
            
            // Rewards with heroes use the hero prefab; all others use the common one.
            if (rewardDef.heroes != null)
            {
                currentItem = _heroItemPrefab.gameObject.InstantiateInParent<DailyRewardItem>(_lastRow);
            }
            else
            {
                currentItem = _commonItemPrefab.gameObject.InstantiateInParent<DailyRewardItem>(_lastRow);
            }

            currentItem.ClickCallback += ItemClicked;
            // The last argument is the number of rows under the container, counting the current
            // one, so items in the first row get 1. ScrollToLastAvailableItem reads it back as
            // RowIndex.
            currentItem.InitRewardItem(_logic, rewardDef, rewardKeyInTable, _rowsContainer.transform.childCount);
            _items.Add(currentItem);
        }
        

        private void ItemClicked(DailyRewardItem item)
        {
            // Clicking an item that is not ready to claim only opens the presentation of its first
            // hero, and only if it has heroes.
            if (!item.IsReadyToClaim)
            {
                if (item.RewardDef.heroes != null)
                {
                    var heroDefData = item.RewardDef.heroes.First();
                    _guiManager.TryGetOrCreate<ScreenHeroPresentation>(DisplayMode.Screen).Init(heroDefData.defId);
                }
                return;
            }
            // The claim is sent first and its chest results arrive through OnClaimed. The
            // animation and the item's state refresh start right away.
            _logic.Commands.ClaimDailyReward(item.RewardId, OnClaimed);
            // Chests take precedence: a reward with both chests and resources plays only the chest
            // opening.
            if (item.RewardDef.chests != null)
            {
                OpenChests(item.RewardDef);
            }
            else if (item.RewardDef.resources != null)
            {
                item.ShowRealRewardAnimation(GuiManager);
            }
            item.CheckItemState(_logic);
        }

        private void OnClaimed(OpenChestResult[] result)
        {
            // A null or empty result shows nothing.
            if (result == null || result.Length <= 0)
            {
                return;
            }

            _openChestManager.ShowChestResult(result);
        }

        private void OpenChests(ChainEventRewardDef def)
        {
            foreach (var chest in def.chests)
            {
                _openChestManager.OpenChests(chest.Key, chest.Value);
            }
        }

        public void LockScroll(bool locked)
        {
            // Locking disables the ScrollRect so drag input doesn't move the list.
            _scroll.enabled = !locked;
        }

        private void SetTitle()
        {
            // The localized counter takes the current streak count and is upper-cased with
            // invariant culture rules.
            _title.text =
                "daily_rewards_dialog_streak_counter".Localize(_logic.Data.self.dailyRewardsChainData.streakCount)
                    .ToUpperInvariant();
        }

        private void OnStreakCountChanged(int newStreak)
        {
            // A streak change can alter which items are claimable, so each item re-checks its
            // state before the title updates.
            foreach (var item in _items)
            {
                item.CheckItemState(_logic);
            }
            SetTitle();
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            // Stops a ScrollToLastAvailableItem that is still waiting for the end of the frame.
            StopAllCoroutines();

            _items.Clear();
            // Init returns before subscribing when the chain data is null, so in that case there
            // is nothing to detach.
            if (_signeDailyRewardsChainData == null)
            {
                return;
            }
            _signeDailyRewardsChainData.streakCountChanged -= OnStreakCountChanged;
        }
    }
}
