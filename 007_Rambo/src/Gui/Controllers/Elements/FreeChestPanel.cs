/*
 * Shows a panel of free-chest entries: the regular chest, either claimable or behind a timer, plus
 * up to two unique chests gated by the daily session count. The public Init subscribes to the
 * regular and unique chest change events. Each event, and each scheduled global tick, calls the
 * private Init, which destroys every item and builds the set again. The panel is only shown when
 * something can be claimed, and never during an active tutorial. Chat on the local screen is
 * switched to the opposite state. Dispose unsubscribes and cancels any pending tick.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Gui;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements {
    public class FreeChestPanel : MonoBehaviour, IDisposable {
        [SerializeField]
        private FreeChestPanelItem _chestItemPrefab;

        private ISharedLogic _logic;
        private DataCenter _dataCenter;
        private GuiManager _guiManager;
        private ITickEvent _nextChestTick;
        /// <summary>
        /// Set when the private Init itself deactivated the panel because nothing was claimable, so
        /// later rebuilds still run while it is inactive.
        /// </summary>
        private bool _hiddenByPanel;

        private readonly List<FreeChestPanelItem> _chestItems = new List<FreeChestPanelItem>();

        public void Init(ISharedLogic logic, GuiManager guiManager, DataCenter dataCenter) {
            _logic = logic;
            _guiManager = guiManager;
            _dataCenter = dataCenter;

            // Removing each handler before adding it keeps repeated Init calls from subscribing
            // twice.
            _logic.Data.self.freeChest.regularChanged -= OnFreeChestChanged;
            _logic.Data.self.freeChest.regularChanged += OnFreeChestChanged;
            _logic.Data.self.freeChest.uniqueChanged -= OnUniqueFreeChestChanged;
            _logic.Data.self.freeChest.uniqueChanged += OnUniqueFreeChestChanged;

            Init();
        }
        
        public void Dispose() {
            if (_logic != null) {
                _logic.Data.self.freeChest.regularChanged -= OnFreeChestChanged;
                _logic.Data.self.freeChest.uniqueChanged -= OnUniqueFreeChestChanged;
            }
            DisposeTick();
        }

        /// <summary>
        /// Cancels the pending rebuild tick, if any, so no more than one is scheduled at a time.
        /// </summary>
        private void DisposeTick() {
            if (_nextChestTick != null) {
                _nextChestTick.Dispose();
            }
            _nextChestTick = null;
        }
        
        private void OnFreeChestChanged(FreeChestData_regular a) {
            Init();
        }
        
        private void OnUniqueFreeChestChanged(FreeChestData_unique a) {
            Init();
        }

        /// <summary>
        /// Rebuilds every item from scratch; a panel hidden from outside skips this and stays hidden.
        /// </summary>
        private void Init() {
            if (!gameObject.activeSelf && !_hiddenByPanel) {
                return;
            }
            // Any pending tick is dropped before a new one may be scheduled below, and the old
            // items are removed so items never pile up across rebuilds.
            DisposeTick();
            DestroyChestItems();

            bool showPanel = false;
            long currentTime = _logic.TimeProvider.GetTime();
            
            if (_logic.Queries.IsFreeChestAvailable(currentTime)) {
                string regularChest = _logic.Queries.GetFreeChestId();
                long availableTime = (long) _logic.Queries.GetFreeChestTime();
                
                // At or past the available time the regular chest is claimable, and a second item
                // shows a timer for what comes after it; otherwise only a countdown to
                // availability is shown.
                if ( currentTime >= availableTime) {
                    showPanel = true;
                    CreateItem().InitClaimableRegular(_logic, _guiManager, _dataCenter, regularChest);
                    
                    // With no regular record yet, the reward table is read from index 0 and the
                    // claim count is taken as 0.
                    int currentIdx = _logic.Data.self.freeChest?.regular != null ? _logic.Data.self.freeChest.regular.idx : 0;
                    FreeChestsDef currentReward = _logic.Queries.GetRegularChestReward(currentIdx);
                    
                    int currentDailyCount = _logic.Data.self.freeChest?.regular != null ? _logic.Data.self.freeChest.regular.claimCount ?? 0 : 0;
                    // True when the reward has a daily limit that is not used up; for example, a
                    // count of 3 with 1 claim so far gives true.
                    bool showDaily = currentReward.timeoutType.daily != null &&
                                              currentReward.timeoutType.daily.count > currentDailyCount;
                    // More than one claim is left after the current one, such as a count of 3 with
                    // 1 claimed, since 3 > 2. The timer then counts the daily timeout for the same
                    // chest.
                    if (currentReward.timeoutType.daily != null &&
                        currentReward.timeoutType.daily.count > currentDailyCount + 1) {
                        long timeout = (long) currentReward.timeoutType.daily.timeout;
                        if (showDaily) {
                            CreateItem().InitTimer(_logic, timeout, false, currentReward.chest, currentDailyCount, currentReward.timeoutType.daily.count);
                        }
                        else {
                            CreateItem().InitTimer(_logic, timeout, false, currentReward.chest);
                        }
                    } else {
                        // The following reward is the one named by next, or the next index in the
                        // table when next is absent.
                        FreeChestsDef nextChest = currentReward.next != null
                            ? _logic.Queries.GetRegularChestReward((int) currentReward.next)
                            : _logic.Queries.GetRegularChestReward((currentIdx + 1));
                        
                        if (nextChest.timeoutType.timeout != null) {
                            long timeout = (long) nextChest.timeoutType.timeout;
                            if (showDaily) {
                                CreateItem().InitTimer(_logic, timeout, false, nextChest.chest, currentDailyCount, currentReward.timeoutType.daily.count);
                            }
                            else {
                                CreateItem().InitTimer(_logic, timeout, false, nextChest.chest);
                            }
                        } else {
                            // With no fixed timeout, the wait lasts until the next global update.
                            // For example, an update at 1000 with the current time at 940 gives a
                            // 60 timer, and the tick at 1000 rebuilds the panel.
                            long nextUpdateTime = (long) _logic.Queries.GetNextGlobalUpdateTime(currentTime);
                            long timeout = nextUpdateTime - currentTime;
                            if (showDaily) {
                                CreateItem().InitTimer(_logic, timeout, true, nextChest.chest, currentDailyCount, currentReward.timeoutType.daily.count);
                            }
                            else {
                                CreateItem().InitTimer(_logic, timeout, true, nextChest.chest);
                            }
                            
                            _nextChestTick = _logic.GlobalTicks.AddAt(nextUpdateTime, Init);
                        }
                    }
                } else {
                    // The panel is rebuilt by a tick when the remaining time runs out, turning
                    // this timer into a claimable item.
                    long timeout = availableTime - currentTime;
                    CreateItem().InitTimer(_logic, timeout, true, regularChest);
                    _nextChestTick = _logic.GlobalTicks.AddIn(timeout, Init);
                }
            
                int dailySession = _logic.Data.self.dailySession ?? 0;
                
                // A copy of the claimed unique indices, or an empty list when there is no unique
                // record.
                List<int> claimed = _logic.Data.self.freeChest?.unique != null ? new List<int>(_logic.Data.self.freeChest.unique.claimed) : new List<int>();
                
                List<KeyValuePair<int, UniqueFreeChestsDef>> availableChests = new List<KeyValuePair<int, UniqueFreeChestsDef>>(_logic.Defs.freeChestSettings.unique);
                // Unique chests are sorted by required daily session, lowest first; only the first
                // two are considered below, and claimed ones are skipped without replacement.
                availableChests.Sort((kvp1, kvp2) => kvp1.Value.dailySession.CompareTo(kvp2.Value.dailySession));

                for (int i = 0, availableChestsCount = Mathf.Min(2, availableChests.Count); i < availableChestsCount; i++) {
                    int idx = availableChests[i].Key;
                    UniqueFreeChestsDef chest = availableChests[i].Value;
                    if (claimed.Contains(idx)) {
                        continue;
                    }
                    
                    // Claimable once enough daily sessions have passed; otherwise it shows how
                    // many remain. For example, a session count of 3 against a requirement of 5
                    // gives 2.
                    if (dailySession >= chest.dailySession) {
                        showPanel = true;
                        CreateItem().InitClaimableUnique(_logic, _guiManager, _dataCenter, chest.chest, idx);
                    }
                    else {
                        CreateItem().InitReturnIn(_logic, chest.dailySession - dailySession, chest.chest);
                    }
                }
            }

            // An active tutorial keeps the panel hidden even when something is claimable.
            if (_dataCenter.Tutorial.IsTutorActive) {
                showPanel = false;
            }

            // Remembers that the panel hid itself, so the early return at the top of the private
            // Init does not block the next rebuild.
            _hiddenByPanel = !showPanel;
            gameObject.SetActive(showPanel);

            // Chat on the local screen is turned off while the panel is visible and back on when
            // it hides.
            var screenLocal = _guiManager.TryGet<ScreenLocal>();
            if (screenLocal != null) {
                screenLocal.SetChatEnabled(!showPanel);
            }
        }

        private void DestroyChestItems() {
            foreach (var item in _chestItems) {
                // Items destroyed elsewhere compare equal to null through Unity's object equality
                // and are skipped.
                if (item == null) {
                    continue;
                }
                Destroy(item.gameObject);
            }
            _chestItems.Clear();
        }

        private FreeChestPanelItem CreateItem() {
            // Every created item is tracked so that the next rebuild destroys it.
            var item = _chestItemPrefab.gameObject.InstantiateInParent<FreeChestPanelItem>(gameObject.transform, false);
            _chestItems.Add(item);
            return item;
        }
    }
}
