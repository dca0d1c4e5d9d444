/*
 * Builds and runs the clan-war map scene. Init loads the level prefab into a named scene container
 * the first time it is needed. CreateView first runs Clear and then picks one of two logic
 * objects, a first-period view or a fleet view, depending on the clan's war state. Each logic
 * object queues a clan info request followed by a task that builds ships from that info. Ships are
 * made through the shared CreateBattleItem helpers, which instantiate prefabs through callbacks
 * and pass null on failure. Camera zoom changes feed UpdateUiOpacity, which fades the created
 * ships.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rambo.Common;
using Rambo.Gui;
using Rambo.Models;
using static Rambo.Models.ClanInfoManager;
using Rambo.SharedLogic;
using Rambo.Utils;
using Rambo.Views.ClanGlobalMap;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Log;
using Elravan.Resources;
using UnityEngine;

namespace Rambo.Clans {
  public class ClanGlobalMapView {
    private const string _containerName = "ClanGlobalMap";
    private const string _prefabName = "ClanBattleLevel/ClanBattleLevel";

    /// <summary>
    /// Null until Init runs; Init uses it as its run-once guard, and FogData and both logic classes
    /// dereference it, so they need CreateView to have run first.
    /// </summary>
    private ClanBattleLevel _level;
    private GameObject _globalMapContainer;
    private GameCamera _globalClanCamera;
    private IViewLogic _viewLogic;
    /// <summary>
    /// Held so a war stage change can rebuild the view and still call the original callback; it is
    /// set to null once invoked, so a rebuild after that passes null and nothing is called.
    /// </summary>
    private Action _onDoneCallback;

    private readonly DataCenter _dataCenter;
    private readonly ISharedLogic _sharedLogic;

    public ClanGlobalMapView(ISharedLogic sharedLogic, DataCenter dataCenter, GuiManager guiManager) {
      _sharedLogic = sharedLogic;
      _dataCenter = dataCenter;
    }

    /// <summary>
    /// Reads the fog from the loaded level, so it is only valid after Init.
    /// </summary>
    public Assets.Scripts.Rambo.Common.FogData FogData {
      get { return _level.Fog; }
    }

    /// <summary>
    /// Only the first call does work; the scene object is looked up by name, and the level is
    /// created under it and left disabled until SetEnabled(true).
    /// </summary>
    private void Init() {
      if(_level != null) {
        return;
      }

      _globalMapContainer = GameObject.Find(_containerName);

      GameObject go = UnityEngine.Resources.Load<GameObject>(_prefabName);
      _level = go.InstantiateInParent<ClanBattleLevel>(_globalMapContainer);

      if (_level == null) {
        throw new Exception("Error initializing clan global map. Object is null");
      }
      
      _globalClanCamera = CameraManager.Instance.GetCamera(Rambo.Common.CameraType.ClanGlobalMap);
      SetEnabled(false);
    }

    /// <summary>
    /// Forwards to the current mode's logic and does nothing when no view has been created.
    /// </summary>
    public void SetBubblesInteractable(bool value) {
      if (_viewLogic != null) {
        _viewLogic.SetBubblesInteractable(value);
      }
    }

    public void SetBuildingsHighlightState(bool highlight, bool own, bool mainBase) {
      if (_viewLogic != null) {
        _viewLogic.SetBuildingsHighlightState(highlight, own, mainBase);
      }
    }
    
    /// <summary>
    /// Clear runs first so the old logic is disposed and its event handlers are removed before new
    /// ones are added. Without it, repeated calls would stack zoom and stage handlers. With no clan
    /// data it logs and returns, and onDone is never called.
    /// </summary>
    public void CreateView(Action onDone) {
      Clear();
      Init();

      if (_sharedLogic.Clan == null) {
        Tracer.LogError("no clan data", TagType.Clans);
        return;
      }

      if (_globalClanCamera != null) {
        _globalClanCamera.ZoomChanged += UpdateUiOpacity;
      }

      _onDoneCallback = onDone;

      // A clan with no war goes to the fleet view.
      var isFirstPeriod = _sharedLogic.Clan.war != null && _sharedLogic.Clan.war.IsFirstPeriod();
      if (isFirstPeriod) {
        CreateFirstDayView(InvokeOnDoneCallback);
        // Any stage change rebuilds the whole view. The rebuild calls IsFirstPeriod again, so it
        // moves to the fleet view once the first period is over.
        _sharedLogic.Clan.war.stageChanged += OnFirstPeriodFinished;
      } else {
        CreateSecondDayView(InvokeOnDoneCallback);
      }
    }

    /// <summary>
    /// Calls the stored callback at most once.
    /// </summary>
    private void InvokeOnDoneCallback() {
      if (_onDoneCallback != null) {
        _onDoneCallback();
        _onDoneCallback = null;
      }
    }

    private void OnFirstPeriodFinished(ClanWarStage stage) {
      CreateView(_onDoneCallback);
    }

    private void CreateFirstDayView(Action onDone) {
      _viewLogic = new FirstDayViewLogic(this, _sharedLogic, _dataCenter);
      _viewLogic.Init(onDone);
    }

    private void CreateSecondDayView(Action onDone) {
      _viewLogic = new SecondDayViewLogic(this, _sharedLogic, _dataCenter);
      _viewLogic.Init(onDone);
    }
    
    /// <summary>
    /// Opacity stays at 1 up to a normalized distance of 0.4, then equals 0.8 - distance, clamped
    /// to [0,1]. For example, 0.3 gives 1, 0.5 gives 0.3, and 0.9 gives -0.1, which clamps to 0.
    /// Just above 0.4 the value drops from 1 to about 0.4.
    /// </summary>
    private void UpdateUiOpacity() {
      float distance = _globalClanCamera.GetDistanceNormalized();
      float ui_op = Mathf.Clamp((distance > 0.4f) ? 0.8f - distance : 1f, 0, 1);

      if (_viewLogic != null) {
        _viewLogic.UpdateOpacity(ui_op);
      }
    }

    /// <summary>
    /// Contract shared by the two modes so the outer class can forward input and zoom without
    /// knowing which mode is active.
    /// </summary>
    private interface IViewLogic : IDisposable {
      void SetBubblesInteractable(bool value);
      void SetBuildingsHighlightState(bool highlight, bool own, bool mainBase);
      void Init(Action onDone);
      void UpdateOpacity(float opacity);
    }

    /// <summary>
    /// First-period mode: one item per district from the player's first-period data plus one main
    /// ship per clan, with district borders shown.
    /// </summary>
    private class FirstDayViewLogic : IViewLogic {
      private readonly ClanGlobalMapView _globalMap;
      private readonly ISharedLogic _logic;
      private readonly DataCenter _dataCenter;
      private readonly List<ClanShip> _clanShips;
      /// <summary>
      /// Null until Init, so the bubble and highlight methods need Init to have run.
      /// </summary>
      private List<ClanWarFirstDayItem> _firstDayItems;

      public FirstDayViewLogic(ClanGlobalMapView globalMap, ISharedLogic logic, DataCenter dataCenter) {
        _globalMap = globalMap;
        _globalMap._level.SetDistrictBordersEnabled(true);
        _logic = logic;
        _dataCenter = dataCenter;
        _clanShips = new List<ClanShip>();
      }

      public void SetBubblesInteractable(bool value) {
        foreach (var item in _firstDayItems) {
          item.SetInteractable(value);
        }
      }

      /// <summary>
      /// In this mode, own and mainBase are ignored and every district item is highlighted or
      /// unhighlighted.
      /// </summary>
      public void SetBuildingsHighlightState(bool highlight, bool own, bool mainBase) {
        foreach (var item in _firstDayItems) {
          if (highlight) {
            item.Hilight();
          } else {
            item.Unhilight();
          }
        }
      }

      public void Init(Action onDone) {
        _firstDayItems = new List<ClanWarFirstDayItem>();
        
        var firstPeriod = _logic.Data.self.clanWarFirstPeriod;
        if (firstPeriod != null) {
          // The district pairs are copied into a list so they can be sorted by difficulty.
          var districts = new List<KeyValuePair<int, ClanWarFirstPeriodDistrict>>(firstPeriod.districts);
          districts.Sort((a, b) => DifficultyIndex(a.Value.difficulty) - DifficultyIndex(b.Value.difficulty));
          
          var itemPositions = new List<Transform>(_globalMap._level.FirstDayPlacement.ItemPositions);
          // If there are more districts than slots, the extra districts (the hardest, after
          // sorting) are dropped. If there are fewer, the first slots are removed. For example, 5
          // slots and 3 districts give delta 2, so items go into slots 2, 3 and 4.
          int delta = itemPositions.Count - districts.Count;
          if (delta < 0) {
            Tracer.LogError("Number of districts is larger than number of positions to place their views", TagType.Clans);
            districts.RemoveRange(itemPositions.Count, -delta);
          } else if (delta > 0) {
            itemPositions.RemoveRange(0, delta);
          }

          var itemPositionIndex = 0;
          foreach (var pair in districts) {
            var item = _globalMap._level.FirstDayItemPrefab.InstantiateInParent<ClanWarFirstDayItem>(itemPositions[itemPositionIndex]);
            item.Init(pair.Key, pair.Value, firstPeriod.levelIndex, _logic.Defs, _dataCenter);
            _firstDayItems.Add(item);
            ++itemPositionIndex;
          }
        }
        
        //-- Запросить инфо о клане для всех юзеров и создать модель.
        var infoQueue = new TaskQueue<ICommonTask>(1, false, TaskQueueMode.WithList);
        
        var ownTask = new RequestClanInfoTask(_dataCenter, _logic.Clan.id, true);
        infoQueue.Add(ownTask);
        infoQueue.Add(new CreateMainShipTask(this, ownTask, _globalMap._level.OwnClanPlacement));

        if(_logic.Clan.war != null) {
          var enemyTask = new RequestClanInfoTask(_dataCenter, _logic.Clan.war.enemyClanId, true);
          infoQueue.Add(enemyTask);
          infoQueue.Add(new CreateMainShipTask(this, enemyTask, _globalMap._level.EnemyClanPlacement));
        }

        // Any failed task leaves the map through GameStateManager.GoToCarrier with the player's
        // clan id.
        infoQueue.Error += OnQueueError;
        infoQueue.Complete += task => onDone();
        infoQueue.Start();
      }

      /// <summary>
      /// Unknown difficulty strings sort after "hard". List.Sort is not stable, so districts of
      /// equal difficulty have no fixed order.
      /// </summary>
      private int DifficultyIndex(string difficulty) {
        switch (difficulty) {
          case "easy": return 0;
          case "medium": return 1;
          case "hard": return 2;
          default: return 3;
        }
      }

      /// <summary>
      /// Adapts CreateMainShip to the task queue. A false result raises Error right away, and
      /// Complete is raised later from the ship-load callback. Stop does nothing, so a started load
      /// cannot be cancelled.
      /// </summary>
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
          var result = _firstDayViewLogic.CreateMainShip(_clanInfoTask.ClanInfo, _placement, OnDone);
          if (!result && Error != null) {
            Error(this);
          }
        }

        public void Stop() { }

        private void OnDone() {
          Complete(this);
        }

        public Action<ICommonTask> Complete { get; set; }
        public Action<ICommonTask> Error { get; set; }
        public int Priority { get { return 0; } }
      }

      /// <summary>
      /// Returns false when the clan info has no war data, which sends the queue to OnQueueError. A
      /// clan is treated as the enemy when its id differs from the player's clan id.
      /// </summary>
      private bool CreateMainShip(ClanInfo clanInfo, ClanGlobalMapPlacement placement, Action onDone) {
        if (clanInfo.clanData.war == null) {
          return false;
        }

        var isEnemy = clanInfo.id != _logic.Clan.id;
        // The ship is added to the list and the task completes only once the prefab asset has
        // loaded asynchronously. A null ship is not added.
        _globalMap.CreateClanBattleItem(clanInfo.clanData, placement.MainItemPosition, isEnemy, ship => {
          if (ship != null) {
            _clanShips.Add(ship);
          }
          onDone();
        });
        return true;
      }

      private void OnQueueError(ICommonTask task) {
        GameStateManager.GoToCarrier(_logic.Clan.id);
      }

      /// <summary>
      /// Only the main ships fade; the district items are not touched.
      /// </summary>
      public void UpdateOpacity(float opacity) {
        foreach (var ship in _clanShips) {
          ship.UpdateItemsOpacity(opacity);
        }
      }

      /// <summary>
      /// Empties the ship list and clears all three placements on the level.
      /// </summary>
      public void Dispose() {
        _clanShips.Clear();
        _globalMap._level.OwnClanPlacement.Clear();
        _globalMap._level.EnemyClanPlacement.Clear();
        _globalMap._level.FirstDayPlacement.Clear();
      }
    }

    /// <summary>
    /// Fleet mode: per clan, one heavy ship for the clan itself and one light ship per war member,
    /// with district borders hidden.
    /// </summary>
    private class SecondDayViewLogic : IViewLogic {
      private readonly LinkedList<ClanShip> _clanShips;
      private readonly ClanGlobalMapView _globalMap;
      private readonly ISharedLogic _logic;
      private readonly DataCenter _dataCenter;
      /// <summary>
      /// Set by CreateFleet to the leader plus the member count, and decremented by each ship
      /// callback; the stored action runs when it reaches zero.
      /// </summary>
      private Action _onCreateFleetDone;
      private int _creationFleetCounter;

      public SecondDayViewLogic(ClanGlobalMapView globalMap, ISharedLogic logic, DataCenter dataCenter) {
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

      /// <summary>
      /// mainBase picks heavy ships, otherwise light ships; own picks ships whose IsEnemy is false.
      /// For example, highlight=true, own=false and mainBase=true highlights only enemy heavy
      /// ships.
      /// </summary>
      public void SetBuildingsHighlightState(bool highlight, bool own, bool mainBase) {
        foreach (var ship in _clanShips) {
          if (mainBase && !(ship as ClanHeavyShip)) {
            continue;
          }
          if(!mainBase && !(ship as ClanLightShip)) {
            continue;
          }

          if (ship.IsEnemy != own) {
            if (highlight) {
              ship.Hilight();
            } else {
              ship.Unhilight();
            }
          }
        }
      }

      public void UpdateOpacity(float opacity) {
        foreach (var ship in _clanShips) {
          ship.UpdateItemsOpacity(opacity);
        }
      }

      /// <summary>
      /// Same queue pattern as the first-period mode, but each clan's request is followed by a
      /// fleet task.
      /// </summary>
      public void Init(Action onDone) {
        //-- Запросить инфо о клане для всех юзеров и создать модель.
        var infoQueue = new TaskQueue<ICommonTask>(1, false, TaskQueueMode.WithList);

        var ownTask = new RequestClanInfoTask(_dataCenter, _logic.Clan.id, true);
        infoQueue.Add(ownTask);
        var ownCreateTask = new CreateFleetTask(this, ownTask, _globalMap._level.OwnClanPlacement);
        infoQueue.Add(ownCreateTask);

        if(_logic.Clan.war != null) {
          var enemyTask = new RequestClanInfoTask(_dataCenter, _logic.Clan.war.enemyClanId, true);
          infoQueue.Add(enemyTask);
          var enemyCreateTask = new CreateFleetTask(this, enemyTask, _globalMap._level.EnemyClanPlacement);
          infoQueue.Add(enemyCreateTask);
        }

        infoQueue.Error += OnQueueError;
        infoQueue.Complete += task => onDone();
        infoQueue.Start();
      }

      private void OnQueueError(ICommonTask task) {
        GameStateManager.GoToCarrier(_logic.Clan.id);
      }

      /// <summary>
      /// Adapts CreateFleet to the task queue. Error is raised when CreateFleet returns false, and
      /// Complete is raised once every ship of the fleet has called back.
      /// </summary>
      private class CreateFleetTask : ICommonTask{
        private readonly SecondDayViewLogic _secondDayViewLogic;
        private readonly RequestClanInfoTask _clanInfoTask;
        private readonly ClanGlobalMapPlacement _itemsPlacement;

        public CreateFleetTask(SecondDayViewLogic secondDayViewLogic, RequestClanInfoTask clanInfoTask, ClanGlobalMapPlacement itemsPlacement) {
          _secondDayViewLogic = secondDayViewLogic;
          _clanInfoTask = clanInfoTask;
          _itemsPlacement = itemsPlacement;
        }

        public void Start() {
          var result = _secondDayViewLogic.CreateFleet(_clanInfoTask.ClanInfo, _itemsPlacement, OnDone);
          if (!result && Error != null) {
            Error(this);
          }
        }

        private void OnDone() {
          Complete(this);
        }

        public void Stop() {}

        public Action<ICommonTask> Complete { get; set; }
        public Action<ICommonTask> Error { get; set; }
        public int Priority { get { return 0; } }
      }

      //-- Создаёт боевой флот и вызывает onDone после того как все объекты будут созданы
      public bool CreateFleet(ClanInfo clanInfo, ClanGlobalMapPlacement itemsPlacement, Action onDone) {
        // With no war data it returns false, and the task reports an error.
        if (clanInfo.clanData.war == null) {
          return false;
        }
          
        var members = clanInfo.clanData.war.members.Keys.ToList();
        // Members are placed in ascending orderId. memberInfos must hold every war member key, and
        // ItemPositions needs at least as many entries as there are members.
        members.Sort((a, b) => clanInfo.memberInfos[a].warMember.orderId - clanInfo.memberInfos[b].warMember.orderId);
        // Set before any creation call because a missing prefab calls back right away. For
        // example, 3 members start the counter at 4, and only the fourth callback finishes.
        _creationFleetCounter = 1 + members.Count; // 1 - лидер + количество участников
        _onCreateFleetDone = onDone;

        var isEnemy = clanInfo.id != _logic.Clan.id;
        _globalMap.CreateClanBattleItem(clanInfo.clanData, itemsPlacement.MainItemPosition, isEnemy, ReleaseCreationFleetCounter);

        int index = 0;
        foreach (var key in members) {
          var memberInfo = clanInfo.memberInfos[key];
          // The member with index i goes to slot i in the placement.
          _globalMap.CreateMemberBattleItem(memberInfo, itemsPlacement.ItemPositions[index], isEnemy, ReleaseCreationFleetCounter);
          ++index;
        }

        return true;
      }

      private void ReleaseCreationFleetCounter(ClanShip clanShip) {
        // A failed prefab load still calls back with null so the counter can reach zero; the null
        // is not added to the list.
        if (clanShip != null) {
          _clanShips.AddLast(clanShip);
        }
        --_creationFleetCounter;
        if (_creationFleetCounter <= 0) {
          if (_onCreateFleetDone != null) {
            _onCreateFleetDone();
          }
          // Cleared so extra callbacks after reaching zero do not call it again.
          _onCreateFleetDone = null;
        }
      }

      /// <summary>
      /// Clears both clan placements; district borders are left as set in the constructor.
      /// </summary>
      public void Dispose() {
        _globalMap._level.OwnClanPlacement.Clear();
        _globalMap._level.EnemyClanPlacement.Clear();
      }
    }

    /// <summary>
    /// Looks up the prefab by id in ResourceStorage and instantiates it under position once the
    /// asset is available. A missing resource is logged and answered with null at once, so callers
    /// always get exactly one callback.
    /// </summary>
    private void CreateBattleItem<T>(string prefabId, Transform position, Action<T> doneCallback) where T : ClanShip {
      IResource<GameObject> prefab = ResourceStorage.Instance.Get<GameObject>(prefabId);
      if (prefab != null) {
        prefab.GetAsset(asset => doneCallback(asset.InstantiateInParent<T>(position)));
      } else {
        Tracer.LogError("No battle item: " + prefabId, TagType.Clans);
        doneCallback(null);
      }
    }

    private void CreateClanBattleItem(ClanDataBase clanData, Transform position, bool isEnemy, Action<ClanShip> onDone) {
      // Heavy ship for a whole clan, built from the level's main prefab; Init is skipped for a
      // null item, but onDone is still called.
      CreateBattleItem<ClanHeavyShip>(_level.MainBattleItemPrefab.Name, position, (ClanHeavyShip item) => {
        if (item != null) {
          item.Init(_dataCenter.ClanManager, _sharedLogic.Defs, isEnemy, clanData);
        }
        onDone(item);
      });
    }

    private void CreateMemberBattleItem(ClanMemberInfo memberInfo, Transform position, bool isEnemy, Action<ClanShip> onDone) {
      // Light ship for one war member, built from the level's member prefab; onDone is called even
      // when the item is null.
      CreateBattleItem<ClanLightShip>(_level.BattleItemPrefab.Name, position, (ClanLightShip item) => {
        if (item != null) {
          item.Init(_dataCenter.PlayerModel, _sharedLogic.Defs, isEnemy, memberInfo);
        }
        onDone(item);
      });
    }

    /// <summary>
    /// Also runs at the start of CreateView. Removing a handler that was never added has no effect
    /// in C#, so it is safe to call repeatedly.
    /// </summary>
    public void Clear() {
      _onDoneCallback = null;
      if(_viewLogic != null) {
        _viewLogic.Dispose();
        _viewLogic = null;
      }

      if (_sharedLogic.Clan != null && _sharedLogic.Clan.war != null) {
        _sharedLogic.Clan.war.stageChanged -= OnFirstPeriodFinished;
      }

      if (_globalClanCamera != null) {
        _globalClanCamera.ZoomChanged -= UpdateUiOpacity;
      }
    }
    
    public void SetEnabled(bool enabled)
    {
      // Does nothing before Init or when the container already has the requested active state.
      if(_level == null || _globalMapContainer.activeSelf == enabled)
        return;
      
      _level.SetEnabled(enabled);
      _globalMapContainer.SetActive(enabled);

      // Refreshes ship opacity to match the current camera zoom after the toggle.
      UpdateUiOpacity();
    }
  }
}
