/*
 * Builds and manages the clan war global map scene. Init instantiates the level prefab under a
 * scene container once and fetches the map camera. CreateView then chooses a first-period or a
 * second-period view logic, which loads clan data and ships through a one-at-a-time task queue and
 * calls the supplied callback when loading ends. Clear disposes pending resources and the current
 * view logic, and unsubscribes the stage and zoom handlers that CreateView attaches. A stage
 * change during the first period rebuilds the view, camera zoom drives item opacity, and
 * PlayClanChestEffects shows earned chest points after a short delay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Rambo.Common;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Log;
using Elravan.Resources;
using Rambo.Common;
using Rambo.Extension;
using Rambo.Utils;
using Rambo.Fx.ClanChestPoints;
using static Rambo.Models.ClanInfoManager;
using ClanInfo = Rambo.Models.ClanInfoManager.ClanInfo;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using Rambo.Views.ClanGlobalMap;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Rambo.GlobalMap {
    public class ClanGlobalMapView {
        private readonly IDataCenter _dataCenter;
        private readonly IGuiManager _guiManager;
        private readonly ISharedLogic _sharedLogic;

        private const string _containerName = "ClanGlobalMap";
        private const string _prefabName = "ClanBattleLevel/ClanBattleLevel";

        private ClanBattleLevel _level;
        /// <summary>
        /// Holds prefab resources while their asset load is pending. Each one is removed when its
        /// asset arrives, so DisposeResources in Clear reaches loads that have not finished.
        /// </summary>
        private readonly ICollection<IResource> _resources = new HashSet<IResource>();
        private GameObject _globalMapContainer;
        private GameCamera _globalClanCamera;
        private IViewLogic _viewLogic;
        private Action _onDoneCallback;
        /// <summary>
        /// Delay timer for the chest points effect. SetEnabled and a new PlayClanChestEffects call
        /// destroy it, so at most one effect is pending.
        /// </summary>
        private Timer _timer;

        public ClanGlobalMapView(ISharedLogic sharedLogic, IDataCenter dataCenter, IGuiManager guiManager) {
            _sharedLogic = sharedLogic;
            _dataCenter = dataCenter;
            _guiManager = guiManager;
        }

        public FogData FogData {
            // Reading this before Init has created the level throws, because _level is still null.
            get { return _level.Fog; }
        }

        /// <summary>
        /// Создает на сцене объекты, необходимые для отображения глобальной карты
        /// </summary>
        private void Init() {
            // The level is created once, and later calls reuse the existing level, container and
            // camera.
            if(_level != null) {
                return;
            }
            _globalMapContainer = GameObject.Find(_containerName);
            var prefab = Resources.Load<GameObject>(_prefabName);
            _level = prefab.InstantiateInParent<ClanBattleLevel>(_globalMapContainer);

            if (_level == null) {
                throw new Exception("Error initializing clan global map. Object is null");
            }

            _globalClanCamera = CameraManager.Instance.GetCamera(Rambo.Common.CameraType.ClanGlobalMap);
            // Hides the new level, unless the container is already inactive, in which case
            // SetEnabled returns without changes.
            SetEnabled(false);
        }

        public void SetBubblesInteractable(bool value) {
            if(_viewLogic != null) {
                _viewLogic.SetBubblesInteractable(value);
            }
        }

        public void SetBuildingsHighlightState(bool highlight, bool own, bool mainBase) {
            if(_viewLogic != null) {
                _viewLogic.SetBuildingsHighlightState(highlight, own, mainBase);
            }
        }
    
        /// <summary>
        /// Создает сцену глобальной карты
        /// </summary>
        /// <param name="onDone"></param>
        public void CreateView(Action onDone) {
            // Clearing first removes the handlers and view logic left by a previous call, so
            // calling CreateView again does not subscribe twice.
            Clear();

            Init();
            // When clan data is missing, onDone is never called, although Init has already created
            // the level.
            if (_sharedLogic.Clan == null) {
                Tracer.LogError("no clan data", TagType.GUI);
                return;
            }

            if(_globalClanCamera != null) {
                _globalClanCamera.ZoomChanged += UpdateUiOpacity;
            }
            // Kept in a field so OnFirstPeriodFinished can hand it to the rebuilt view.
            // InvokeOnDoneCallback resets it after the first call.
            _onDoneCallback = onDone;

            if(_sharedLogic.Clan.war != null 
                && _sharedLogic.Clan.war.IsFirstPeriod()) {
                CreateFirstDayView(InvokeOnDoneCallback);
                // Subscribed only when the first period is shown. Clear removes it before any
                // rebuild.
                _sharedLogic.Clan.war.stageChanged += OnFirstPeriodFinished;
            } else {
                CreateSecondDayView(InvokeOnDoneCallback);
            }
            
        }

        private void InvokeOnDoneCallback() {
            // Each stored callback runs at most once, because the field is cleared right after the
            // call.
            if(_onDoneCallback != null) {
                _onDoneCallback();
                _onDoneCallback = null;
            }
        }

        private void OnFirstPeriodFinished(ClanWarStage stage) {
            // The field is read as the argument before CreateView's Clear resets it. A callback
            // that has not fired yet therefore carries over to the rebuilt view. If it already
            // fired, null is passed and the rebuild calls nothing.
            CreateView(_onDoneCallback);
        }

        /// <summary>
        /// Создает вьюху для первого дня
        /// </summary>
        private void CreateFirstDayView(Action onDone) {
            _viewLogic = new FirstDayViewLogic(this, _sharedLogic, _dataCenter, _guiManager);
            _viewLogic.Init(onDone);
        }

        /// <summary>
        /// Создает вьюху для второго дня
        /// </summary>
        private void CreateSecondDayView(Action onDone) {
            _viewLogic = new SecondDayViewLogic(this, _sharedLogic, _dataCenter);
            _viewLogic.Init(onDone);
        }

        private void UpdateUiOpacity() {
            var normalizedDistance = _globalClanCamera.GetDistanceNormalized();
            // Opacity stays 1 up to a normalized distance of 0.4, then follows 0.8 minus the
            // distance, clamped to 0..1. At 0.4 the result is 1, at 0.5 it is 0.3, at 0.6 it is
            // 0.2, and from 0.8 on it is 0.
            var opacity =
                Mathf.Clamp(normalizedDistance > 0.4F ? 0.8F - normalizedDistance : 1F, 0F, 1F);
            if(_viewLogic != null) {
                _viewLogic.UpdateOpacity(opacity);
            }
        }

        /// <summary>
        /// For a missing prefab the callback still runs, with null, so the callers' counters and
        /// queue steps still advance. The resource stays in _resources only until its asset
        /// arrives.
        /// </summary>
        private void CreateBattleItem<T>(string prefabId, Transform position, Action<T> doneCallback) where T : ClanShip {
            var prefabResource = ResourceStorage.Instance.Get<GameObject>(prefabId);
            if(prefabResource == null) {
                Tracer.LogError("No battle item: " + prefabId, TagType.GUI);
                doneCallback(null);
            } else {
                _resources.Add(prefabResource);
                // If this callback never fires, the resource stays tracked, and DisposeResources
                // disposes it during Clear.
                prefabResource.GetAsset(asset => {
                    _resources.Remove(prefabResource);
                    doneCallback(asset.InstantiateInParent<T>(position));
                });
            }
        }

        private void CreateClanBattleItem(ClanDataBase clanData, Transform position, bool isEnemy, Action<ClanShip> onDone) {
            // The clan's main item uses the level's main prefab as a ClanHeavyShip, while members
            // use the regular prefab as ClanLightShip. Init runs only on a non-null ship, but
            // onDone always runs.
            CreateBattleItem(_level.MainBattleItemPrefab.Name, position, (ClanHeavyShip item) => {
                if(item != null) {
                    item.Init(_dataCenter.ClanManager, _sharedLogic.Defs, isEnemy, clanData);
                }
                onDone(item); 
            });
        }

        private void CreateMemberBattleItem(ClanMemberInfo memberInfo, Transform position, bool isEnemy, Action<ClanShip> onDone) {
            CreateBattleItem(_level.BattleItemPrefab.Name, position, (ClanLightShip item) => {
                if(item != null) {
                    item.Init(_dataCenter.PlayerModel, _sharedLogic.Defs, isEnemy, memberInfo);
                }
                onDone(item); 
            });
        }

        private void DisposeResources() {
            foreach (IResource t in _resources) {
                t.Dispose();
            }
        }

        public void Clear() {
            // Clearing the callback first means a queue that completes after this point reaches
            // InvokeOnDoneCallback with nothing to call.
            _onDoneCallback = null;
            DisposeResources();
            if(_viewLogic != null) {
                _viewLogic.Dispose();
                _viewLogic = null;
            }
            // Removing a handler that was never added, as after a second-period view, has no
            // effect.
            if(_sharedLogic.Clan != null && _sharedLogic.Clan.war != null) {
                _sharedLogic.Clan.war.stageChanged -= OnFirstPeriodFinished;
            }
            if(_globalClanCamera != null) {
                _globalClanCamera.ZoomChanged -= UpdateUiOpacity;
            }
        }

        public void SetEnabled(bool enabled) {
            // Does nothing before Init, or when the container already has the requested state.
            // Repeated calls therefore neither recompute opacity nor cancel the timer.
            if (_level == null || _globalMapContainer.activeSelf == enabled) {
                return;
            }
            _level.SetEnabled(enabled);
            _globalMapContainer.SetActive(enabled);
            UpdateUiOpacity();
            if(_timer != null) {
                // Showing or hiding the map cancels any pending chest effect.
                Timer.DestroyTimer(ref _timer);
            }
            _timer = null;
        }

        public void PlayClanChestEffects() {
            var earnedPoints = _dataCenter.ClanChestModel.FetchEarnedPoints();
            // No value means there are no earned points, so no effect is scheduled.
            if(!earnedPoints.HasValue) {
                return;
            }
            if(_timer != null){
                Timer.DestroyTimer(ref _timer);
            }
            // After half a second, the effect starts at the screen position of the last viewed
            // light ship, using whichever camera is active at that moment.
            _timer = Timer.Create(0.5F, () => {
                var shipPosition = ClanLightShip.GetLastViewedItemPos();
                var screenPosition = CameraManager.Instance.ActiveCamera.WorldToScreenPoint(shipPosition);
                new FadeInOutEffect(earnedPoints.Value).Start(_guiManager, screenPosition);
            });
        }

        #region IViewLogic
        /// <summary>
        /// Common surface for the two period views, so the outer class can forward calls without
        /// knowing which period is shown.
        /// </summary>
        private interface IViewLogic : IDisposable {
            void SetBubblesInteractable(bool value);
            void SetBuildingsHighlightState(bool highlight, bool own, bool mainBase);
            void Init(Action onDone);
            void UpdateOpacity(float opacity);
        }
        #endregion

        #region FirstDayViewLogic
        /// <summary>
        /// First-period view. It places one item per district on the level's fixed positions and
        /// loads the main ships of the own clan and of the enemy clan.
        /// </summary>
        private class FirstDayViewLogic : IViewLogic {
            private readonly ClanGlobalMapView _globalMap;
            private readonly ISharedLogic _logic;
            private readonly IDataCenter _dataCenter;
            private readonly IGuiManager _guiManager;
            private readonly List<ClanShip> _clanShips;
            private TaskQueue<ICommonTask> _loadingQueue;
            private List<ClanWarFirstDayItem> _firstDayItems;

            public FirstDayViewLogic(ClanGlobalMapView globalMap, ISharedLogic logic, IDataCenter dataCenter, IGuiManager guiManager) {
                _globalMap = globalMap;
                // Turned on here and turned off by the second-period constructor, so the borders
                // follow whichever view was built last.
                _globalMap._level.SetDistrictBordersEnabled(true);
                _guiManager = guiManager;
                _logic = logic;
                _dataCenter = dataCenter;
                _clanShips = new List<ClanShip>();
            }

            public void SetBubblesInteractable(bool value) {
                // Called before Init, this throws, because _firstDayItems is created in Init.
                foreach (ClanWarFirstDayItem item in _firstDayItems) {
                    item.SetInteractable(value);
                }
            }

            public void SetBuildingsHighlightState(bool highlight, bool own, bool mainBase) {
                foreach (ClanWarFirstDayItem item in _firstDayItems) {
                    if(highlight) {
                        item.Hilight();
                    } else {
                        item.Unhilight();
                    }
                }
            }

            private void DisposeLoadingQueue() {
                if(_loadingQueue == null) {
                    return;
                }
                _loadingQueue.StopImmediately();
                _loadingQueue = null;
            }

            public void Init(Action onDone) {
                _firstDayItems = new List<ClanWarFirstDayItem>();
                var firstPeriodData = _logic.Data.self.clanWarFirstPeriod;
                if(firstPeriodData != null) {
                    var districts = new List<KeyValuePair<int, ClanWarFirstPeriodDistrict>>(firstPeriodData.districts);
                    // Districts are ordered easy, medium, hard, then any other difficulty value.
                    // List.Sort is not stable, so districts with the same difficulty have no fixed
                    // order.
                    districts.Sort((a, b) => DifficultyIndex(a.Value.difficulty) - DifficultyIndex(b.Value.difficulty));
                    var positions = new List<Transform>(_globalMap._level.FirstDayPlacement.ItemPositions);
                    // With 5 positions and 3 districts, diff is 2 and the first two positions are
                    // dropped, so the districts fill the last three. With 2 positions and 3
                    // districts, diff is -1, an error is logged and the last sorted district is
                    // dropped.
                    var diff = positions.Count - districts.Count;
                    if(diff < 0) {
                        Tracer.LogError("Number of districts is larger than number of positions to place their views", TagType.GUI);
                        districts.RemoveRange(positions.Count, -diff);
                    } else if(diff > 0) {
                        positions.RemoveRange(0, diff);
                    }
                    var i = 0;
                    foreach (var district in districts) {
                        // Both lists now have the same count, so positions[i] pairs with the i-th
                        // district.
                        var item = _globalMap._level.FirstDayItemPrefab.InstantiateInParent<ClanWarFirstDayItem>(positions[i]);
                        item.Init(district.Key, district.Value, firstPeriodData.levelIndex, _logic.Defs, _dataCenter);
                        _firstDayItems.Add(item);
                        ++i;
                    }
                }

                DisposeLoadingQueue();
                // Runs one task at a time, and each starts after the previous one completes. Each
                // ship task therefore runs only after its clan info request has finished.
                _loadingQueue = new TaskQueue<ICommonTask>(1, TaskQueueMode.NextOnComplete);
                var ownClanTask = new RequestClanInfoTask(_dataCenter, _logic.Clan.id, true);
                _loadingQueue.Add(ownClanTask);
                // The ship task reads ownClanTask.ClanInfo only when it starts, which is why it is
                // queued right after that request.
                _loadingQueue.Add(new CreateMainShipTask(this, ownClanTask, _globalMap._level.OwnClanPlacement));
                // Without a war, only the own clan's ship is loaded.
                if(_logic.Clan.war != null) {
                    var enemyClanTask = new RequestClanInfoTask(_dataCenter, _logic.Clan.war.enemyClanId, true);
                    _loadingQueue.Add(enemyClanTask);
                    _loadingQueue.Add(new CreateMainShipTask(this, enemyClanTask, _globalMap._level.EnemyClanPlacement));
                }
                _loadingQueue.Error += OnQueueError;
                // onDone is the outer view's InvokeOnDoneCallback, so a callback cleared by Clear
                // is not called.
                _loadingQueue.Complete += task => onDone();
                _loadingQueue.Start();
            }

            private int DifficultyIndex(string difficulty) {
                switch (difficulty) {
                case "easy":
                    return 0;
                case "medium":
                    return 1;
                case "hard":
                    return 2;
                default:
                    return 3;
                }
            }

            private bool CreateMainShip(ClanInfo clanInfo, ClanGlobalMapPlacement placement, Action onDone) {
                // Returning false makes CreateMainShipTask call its Error callback instead of
                // completing.
                if(clanInfo.clanData.war == null) {
                    return false;
                }
                // A clan counts as the enemy when its id differs from the player's clan id.
                var isEnemy = clanInfo.id != _logic.Clan.id;
                _globalMap.CreateClanBattleItem(clanInfo.clanData, placement.MainItemPosition, isEnemy, ship => {
                    // A ship that failed to instantiate is not tracked, but onDone still runs so
                    // the queue can continue.
                    if(ship != null) {
                        _clanShips.Add(ship);
                    }
                    onDone();
                });
                return true;
            }

            private void OnQueueError(ICommonTask task) {
                // A failed task leaves the map and goes to the carrier state for the player's
                // clan.
                GameStateManager.GoToCarrier(_logic.Clan.id);
            }

            public void UpdateOpacity(float opacity) {
                foreach (var clanShip in _clanShips) {
                    clanShip.UpdateItemsOpacity(opacity);
                }
            }

            public void Dispose() {
                // Stops pending loads, forgets the tracked ships and clears the three placements
                // used by the first-period view.
                DisposeLoadingQueue();
                if(_clanShips != null) {
                    _clanShips.Clear();
                }
                _globalMap._level.OwnClanPlacement.Clear();
                _globalMap._level.EnemyClanPlacement.Clear();
                _globalMap._level.FirstDayPlacement.Clear();
            }



            private class CreateMainShipTask : ICommonTask {
                private readonly FirstDayViewLogic _firstDayViewLogic;
                private readonly RequestClanInfoTask _clanInfoTask;
                private readonly ClanGlobalMapPlacement _placement;

                public CreateMainShipTask(FirstDayViewLogic firstDayViewLogic, RequestClanInfoTask clanInfoTask, ClanGlobalMapPlacement placement) {
                    _firstDayViewLogic = firstDayViewLogic;
                    _clanInfoTask = clanInfoTask;
                    _placement = placement;
                }

                public void Start() {
                    var started = _firstDayViewLogic.CreateMainShip(_clanInfoTask.ClanInfo, _placement, OnDone);
                    // Error is null-checked here, but OnDone calls Complete without a check, so
                    // Complete has to be set before the ship callback runs.
                    if(!started && Error != null) {
                        Error(this);
                    }
                }

                /// <summary>
                /// Does nothing, so a ship creation already requested still calls OnDone later.
                /// </summary>
                public void Stop() {
                }

                private void OnDone() {
                    Complete(this);
                }

                public Action<ICommonTask> Complete { get; set; }

                public Action<ICommonTask> Error { get; set; }
            }
        }
        #endregion

        #region SecondDayViewLogic
        /// <summary>
        /// Second-period view. For the own clan and the enemy clan it loads a fleet, made of one
        /// heavy main ship plus one light ship per war member, and it tracks every created ship for
        /// bubbles, highlights and opacity.
        /// </summary>
        private class SecondDayViewLogic : IViewLogic {
            private readonly  LinkedList<ClanShip> _clanShips;
            private readonly ClanGlobalMapView _globalMap;
            private readonly ISharedLogic _logic;
            private readonly IDataCenter _dataCenter;
            private TaskQueue<ICommonTask> _loadingQueue;
            private Action _onCreateFleetDone;
            private int _creationFleetCounter;

            public SecondDayViewLogic(ClanGlobalMapView globalMap, ISharedLogic logic, IDataCenter dataCenter) {
                _globalMap = globalMap;
                _logic = logic;
                _dataCenter = dataCenter;
                _globalMap._level.SetDistrictBordersEnabled(false);
                _clanShips = new LinkedList<ClanShip>();
            }

            public void SetBubblesInteractable(bool value) {
                foreach (var ship in _clanShips) {
                    ship.SetBubbleInteractable(value);
                }
            }

            public void SetBuildingsHighlightState(bool highlight, bool own, bool mainBase) {
                foreach (var ship in _clanShips) {
                    // When mainBase is true only heavy ships are considered; otherwise only light
                    // ships are.
                    if(mainBase && (ship as ClanHeavyShip) == null) {
                        continue;
                    }

                    if(!mainBase && (ship as ClanLightShip) == null) {
                        continue;
                    }

                    // When own is true, non-enemy ships are targeted, and when false, enemy ships
                    // are. For example, own false with an enemy ship gives true != false, so that
                    // ship is affected.
                    if(ship.IsEnemy != own) {
                        if(highlight) {
                            ship.Hilight();
                        } else {
                            ship.Unhilight();
                        }
                    }
                }
            }

            public void UpdateOpacity(float opacity) {
                foreach (var clanShip in _clanShips) {
                    clanShip.UpdateItemsOpacity(opacity);
                }
            }

            private void DisposeLoadingQueue() {
                if(_loadingQueue == null) {
                    return;
                }
                _loadingQueue.StopImmediately();
                _loadingQueue = null;
            }

            public void Init(Action onDone) {
                DisposeLoadingQueue();
                _loadingQueue = new TaskQueue<ICommonTask>(1, TaskQueueMode.NextOnComplete);
                // Uses the same queue layout as the first-period view, with fleet tasks in place
                // of single ship tasks.
                var ownClanTask = new RequestClanInfoTask(_dataCenter, _logic.Clan.id, true);
                _loadingQueue.Add(ownClanTask);
                var createOwnFleetTask = new CreateFleetTask(this, ownClanTask, _globalMap._level.OwnClanPlacement);
                _loadingQueue.Add(createOwnFleetTask);
                if(_logic.Clan.war != null) {
                    var enemyClanTask = new RequestClanInfoTask(_dataCenter, _logic.Clan.war.enemyClanId, true);
                    _loadingQueue.Add(enemyClanTask);
                    var createFleetTask = new CreateFleetTask(this, enemyClanTask, _globalMap._level.EnemyClanPlacement);
                    _loadingQueue.Add(createFleetTask);
                }
                _loadingQueue.Error += OnQueueError;
                _loadingQueue.Complete += task => onDone();
                _loadingQueue.Start();
            }

            private void OnQueueError(ICommonTask task) {
                GameStateManager.GoToCarrier(_logic.Clan.id);
            }

            public bool CreateFleet(ClanInfo clanInfo, ClanGlobalMapPlacement itemsPlacement, Action onDone) {
                if(clanInfo.clanData.war == null) {
                    return false;
                }
                var membersOrderIds = clanInfo.clanData.war.members.Keys.ToList();
                // Members are sorted by their war orderId in ascending order, so the i-th position
                // gets the i-th member.
                membersOrderIds.Sort((a, b) => clanInfo.memberInfos[a].warMember.orderId - clanInfo.memberInfos[b].warMember.orderId);
                // One count for the main ship plus one per member. With 4 members the counter
                // starts at 5, and onDone runs after all five creation callbacks have arrived.
                _creationFleetCounter = 1 + membersOrderIds.Count;
                // The counter and the callback are single fields, so two fleets must be built one
                // after another, which the one-at-a-time queue provides.
                _onCreateFleetDone = onDone;
                var isEnemy = clanInfo.id != _logic.Clan.id;
                _globalMap.CreateClanBattleItem(clanInfo.clanData, itemsPlacement.MainItemPosition, isEnemy, ReleaseCreationFleetCounter);
                var i = 0;
                foreach (var id in membersOrderIds) {
                    var member = clanInfo.memberInfos[id];
                    // ItemPositions is indexed directly, so the placement needs at least as many
                    // positions as the clan has war members.
                    _globalMap.CreateMemberBattleItem(member, itemsPlacement.ItemPositions[i], isEnemy, ReleaseCreationFleetCounter);
                    ++i;
                }
                return true;
            }

            private void ReleaseCreationFleetCounter(ClanShip clanShip) {
                // Null ships from missing prefabs are not added to the list, but still count down.
                if(clanShip != null) {
                    _clanShips.AddLast(clanShip);
                }
                --_creationFleetCounter;
                // The callback runs when the counter reaches zero and is then cleared, so later
                // calls only decrement further.
                if(_creationFleetCounter <= 0) {
                    if(_onCreateFleetDone != null) {
                        _onCreateFleetDone();
                    }
                    _onCreateFleetDone = null;
                }
            }

            public void Dispose() {
                // Stops pending loads, forgets the tracked ships and clears the own and enemy
                // placements.
                DisposeLoadingQueue();
                if(_clanShips != null) {
                    _clanShips.Clear();
                }
                _globalMap._level.OwnClanPlacement.Clear();
                _globalMap._level.EnemyClanPlacement.Clear();
            }
        }

        /// <summary>
        /// Queue task that wraps CreateFleet. It completes when the fleet counter reaches zero, and
        /// it reports an error when the clan has no war data.
        /// </summary>
        private class CreateFleetTask : ICommonTask {
            private readonly SecondDayViewLogic _secondDayViewLogic;
            private readonly RequestClanInfoTask _clanInfoTask;
            private readonly ClanGlobalMapPlacement _itemsPlacement;

            public CreateFleetTask(SecondDayViewLogic secondDayViewLogic, RequestClanInfoTask clanInfoTask, ClanGlobalMapPlacement itemsPlacement) {
                _secondDayViewLogic = secondDayViewLogic;
                _clanInfoTask = clanInfoTask;
                _itemsPlacement = itemsPlacement;
            }

            public void Start() {
                var started = _secondDayViewLogic.CreateFleet(_clanInfoTask.ClanInfo, _itemsPlacement, OnDone);
                if(!started && Error != null) {
                    Error(this);
                }
            }

            private void OnDone() {
                // Called without a null check, so the queue has to set Complete before the fleet
                // finishes building.
                Complete(this);
            }

            public void Stop() {
            }

            public Action<ICommonTask> Complete { get; set; }

            public Action<ICommonTask> Error { get; set; }
        }
        #endregion
    }
}
