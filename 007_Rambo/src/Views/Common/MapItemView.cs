/*
 * Displays one item on the location map and keeps it in step with its model of type T. Init casts
 * the model, hooks its events and places the item either at its model coordinates or at a named
 * slot of the loaded level. Model state, level or damage changes then rebuild the prefab, menu
 * labels, progress bars and tick loop. Dragging goes through OnDrag, OnMoved and
 * OnPositionChanged, which check free space or a swap, repaint the map bitmap and commit the move
 * to the model. Boost stats are computed into _currentStats while the item is selected and read
 * when the menu labels are built; OnDispose detaches everything Init attached.
 */
using Elravan.Audio;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Ads;
using Rambo.Battle.Fx;
using Rambo.Common;
using Rambo.Extension;
using Rambo.Fx;
using Rambo.Fx.Libraries;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Models.HeroEffectManager.EffectSources;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using evtedor.battle;
using lanvetor.rambo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rambo.Views.Common {
  /// <summary>
  /// Init casts the incoming model to T, so a model of any other type throws there, and every other
  /// member assumes Init has already run.
  /// </summary>
  public abstract class MapItemView<T> : MapItemBase, IMapItemView, IHighlightable where T: IMapItemModel {
    public int ItemId { get { return _model.ItemId; } }
    public int Size { get { return _model.Size; } }
    public bool IsBuilding { get { return _model.IsBuilding; } }
    public string SlotId { get { return _model.SlotId; } }

    public IMapItemModel Model { get { return _model; } }
    public event Action StopMoving;

    /// <summary>
    /// Returns the last position accepted as valid, not the live transform position; it changes
    /// only in SetCoords and when a drag comes to rest on a valid spot.
    /// </summary>
    public Vector3 Coords { get { return _lastValidCoords; } }
    /// <summary>
    /// The setter writes the field and the transform's local position together, so the two stay in
    /// step.
    /// </summary>
    public Vector2 CurrentPosition { get { return _curPos; } set { _curPos = value; gameObject.transform.localPosition = _curPos.Vector2ToVector3(); } }

    public event Action<Vector3> CoordsChanged;
    public event Action<IMapItemView> MapObjectInited;
    public event Action<IMapItemView> ObjectSelected;


    private IDataCenter _dataCenter;

    protected T _model;
    protected ITickScheduler _tickScheduler;
    protected IGuiManager _guiManager;
    protected string _prevStateId;

    protected LocationMapItemMenuManager _menuManager;
    protected MapItemButtonsController _buttonsController;
    protected SwapDragManager _swapDragManager;

    /// <summary>
    /// Added as a component while an external coordinate change is being animated; Update polls it
    /// and commits the final position once it reports finished.
    /// </summary>
    private SwapTransition _moveTransition;
    protected bool _swappable;
    /// <summary>
    /// Handle of the pending drag-rest coroutine, kept so each new drag event can cancel and
    /// restart it.
    /// </summary>
    private IEnumerator _dragStopped;
    /// <summary>
    /// Keyed by effect type, so each location effect type is shown at most once for this item.
    /// </summary>
    private readonly IDictionary<LocationEffectType, LocationEffect> _locationEffects = new Dictionary<LocationEffectType, LocationEffect>();
    private List<HeroEffectSource> _boostingHeroes = new List<HeroEffectSource>();
    /// <summary>
    /// Seconds; used both as the drag-rest wait and as the pause before the grab-resource callback
    /// runs.
    /// </summary>
    private const float _grabAnimationDelay = 1;
    /// <summary>
    /// Filled by UpdateBoostEffect while the item is selected and read by the label setup; InitMenu
    /// clears it after use.
    /// </summary>
    protected MapItemViewBattleStats _currentStats;

    private Vector3 _lastValidCoords;
    private LocationMode _prevLocationMode;

    private LocationMapItemSettings _settings;
    private const string _expiredCaption = "expired_state_map_items_caption";
    private AdWatcher _adWatcher;
    /// <summary>
    /// Set by DoAfterGrabAnimation once the item is being collected; pointer-up and state switches
    /// then return early.
    /// </summary>
    protected bool _awaitingDisposal;

    protected override IDataCenter DataCenter { get { return _dataCenter; } }
    protected override MapItemMenuManager MenuManager { get { return _menuManager; } }
    /// <summary>
    /// Fetched once with GetComponent and cached; when no such component exists the field stays
    /// null and the lookup repeats on every access.
    /// </summary>
    protected override CommonMapItemSettings Settings
    {
      get {
        if (_settings == null) {
          _settings = GetComponent<LocationMapItemSettings>();
        }
        return _settings;
      }
    }

    /// <summary>
    /// Combined with the boosting hero count in UpdateBoostEffect to decide whether the boosted
    /// material is applied.
    /// </summary>
    bool _zoneEffectVisible;

    /// <summary>
    /// Searches inactive children as well, so a menu that starts hidden is still found; the buttons
    /// controller is built for the game state current at this moment.
    /// </summary>
    protected override void CreateMenuManager() {
      _menuManager = gameObject.GetComponentInChildren<LocationMapItemMenuManager>(true);
      _buttonsController = MapItemButtonsController.Create(GameStateManager.GameState, _model, DataCenter, _guiManager, _menuManager);
    }

    protected virtual string GetObjectLevelText() {
      return _model.GetObjectLevelText();
    }

    protected virtual int? GetObjectFusionCount() {
      return _model.GetObjectFusionCount();
    }

    protected List<string> GetObjectBonusTexts() {
      return _model.GetObjectBonusTexts();
    }

    /// <summary>
    /// Order matters: the model is stored and its events hooked before InitModelState builds the
    /// prefab and menu, then the base Init runs with the definition. An item without a slot follows
    /// model coordinates and listens for their changes, while a slotted item is positioned by the
    /// level and never subscribes to CoordsChanged. Movability can only narrow here: _moveable
    /// stays true only if it was already true and the model allows moving.
    /// </summary>
    public virtual void Init(IMapItemModel model, ITickScheduler tickScheduler, IDataCenter dataCenter, IGuiManager guiManager, bool swappable) {
      _model = (T)model;
      _tickScheduler = tickScheduler;
      _guiManager = guiManager;
      _dataCenter = dataCenter;

      if (_model.SlotId == null) {
        _model.CoordsChanged += OnCoordsChanged;
        SetCoords(_model.Coords.Vector2ToVector3());
      } else {
        PlaceInSlot();
      }

      _model.StateChanged += OnModelStateChanged;
      _model.DamageStateChanged += OnDamageStateChanged;
      _model.LevelChanged += OnLevelChanged;
      _model.UpgradeStatusChanged += OnUpgradeStatusChanged;
      _model.BoundsChanged += ModelOnBoundsChanged;
      _model.BoostStatsChanged += SetupLabels;
      _model.UpgradeDiscountChanged += InitMenuButtons;

      InitModelState();

      Init(model.MapItemDef);

      _adWatcher = new AdWatcher(AdsManager.AdPlacements.BuildingSpeedup, InitMenuButtons);

      _swappable = swappable;

      _moveable = _moveable && _model.IsMovable;
    }

    /// <summary>
    /// Called on boost stat changes; unlike InitMenu it never uses the expired caption and leaves
    /// _currentStats in place.
    /// </summary>
    private void SetupLabels() {
      if (_menuManager == null) {
        return;
      }

      _menuManager.SetupLabels(GetObjectNameText(),
                               GetObjectLevelText(),
                               GetObjectFusionCount(),
                               GetObjectBonusTexts(),
                               GetButtonText(),
                               _currentStats.Stats,
                               _currentStats.Effects);
    }

    /// <summary>
    /// Takes the ground drag limits from the map's current build location bounds.
    /// </summary>
    private void ModelOnBoundsChanged() {
      _minGroundBounds = DataCenter.MapModel.GetBuildLocationBounds().min;
      _maxGroundBounds = DataCenter.MapModel.GetBuildLocationBounds().max;
    }

    public virtual void Destroy() {
      Dispose();
    }

    private void OnDamageStateChanged(int obj) {
      UpdatePrefab();
    }

    /// <summary>
    /// When the level has not loaded yet the item is hidden and placed later from LevelLoadDone;
    /// otherwise it is placed at once.
    /// </summary>
    private void PlaceInSlot() {
      if (DataCenter.LocationView.LevelLocation == null) {
        gameObject.SetActive(false);
        DataCenter.LocationView.LevelLoadDone += OnLevelDataLoaded;
      } else {
        OnLevelDataLoaded();
      }
    }

    protected virtual void OnLevelDataLoaded() {
      // Removing the handler first makes placement run once even when LevelLoadDone fires again.
      DataCenter.LocationView.LevelLoadDone -= OnLevelDataLoaded;

      var slotPosition = DataCenter.LocationView.LevelLocation.GetSlotPosition(_model.SlotId);
      // A slot id the level does not define leaves the item hidden, with a log line naming the
      // slot.
      if (slotPosition == null) {
        Elravan.Log.Tracer.Log("No slot defined for slot " + _model.SlotId + ", hiding map item " + gameObject.name);
        gameObject.SetActive(false);
        return;
      }

      gameObject.SetActive(true);
      gameObject.transform.position = slotPosition.position;
    }

    protected override void InitMenu() {
      base.InitMenu();

      if (_menuManager != null) {
        UpdateSpeedUpCost();
        UpdateTimeProgressBar();
        
        // The health bar shows only while the damage state is active (a running timer or a
        // non-zero start percent) and the item is not being upgraded.
        if (_model.DamageState != null && _model.DamageStateInfo != null && ((_model.DamageState.endTime > 0) || (_model.DamageState.startPercent > 0)) && _model.State.stateId != "upgrade") {
          _menuManager.AddHealthProgressBar(Model.DamageStateProxy);
        } else {
          _menuManager.RemoveHealthProgressBar();
        }

        _menuManager.SetupLabels(_model.IsExpired() ? _expiredCaption.Localize() : GetObjectNameText(),
                                 GetObjectLevelText(),
                                 GetObjectFusionCount(),
                                 GetObjectBonusTexts(),
                                 GetButtonText(),
                                 _currentStats.Stats,
                                 _currentStats.Effects);

        // Stats are cleared after use so a later menu init does not show boost values left from an
        // earlier selection.
        _currentStats.Stats = null;
        _currentStats.Effects = null;

        _menuManager.SetTopGuiAnchor(ViewData.TopGuiAnchor);
        _menuManager.ClearCameraCache();
      }
    }

    protected virtual string GetButtonText() {
      return null;
    }

    /// <summary>
    /// Same condition as in InitMenu, but it only adds the bar and never removes one.
    /// </summary>
    private void ShowHealthBar() {
      if (_menuManager != null && _model.DamageState != null && _model.DamageStateInfo != null) {
        if ((_model.DamageState.endTime > 0) || (_model.DamageState.startPercent > 0)) {
          if (_model.State.stateId != "upgrade") {
            _menuManager.AddHealthProgressBar(Model.DamageStateProxy);
          }
        }
      }
    }

    protected void OnInfoViewed() {
      _guiManager.ShowDialog<InfoDialog>().Init(_model);
    }

    /// <summary>
    /// A pending swap takes priority over a plain move; the swap manager is dropped afterwards so
    /// the next drag builds a fresh one.
    /// </summary>
    protected override void OnPositionChanged(Vector2 point) {
      base.OnPositionChanged(point);

      if (_swapDragManager != null && _swapDragManager.IsSwapAvailable()) {
        StopLevitation();
        _swapDragManager.Swap();
        _swapDragManager = null;
      } else if (IsValidPos) {
        if (EventProvider.Selected) {
          // Coordinates are truncated to whole cells (3.7 becomes 3), and levitation ends only
          // when the model reports the move done.
          _model.Move((int)point.x, (int)point.y, () => StopLevitation());
        } else {
          StopLevitation();
        }
      }
    }

    protected override void OnMoved() {
      var swapAvailable = HandleSwap();
      // The position counts as valid if the footprint is free or a swap is possible. For a size-2
      // item dropped at (4.6, 7.2), cells from (4, 7) over a 2x2 area are checked, with the start
      // position passed along.
      var placeVacant = DataCenter.MapModel.IsVacantPlace((int)_curPos.x, (int)_curPos.y, _def.size, _startPos);
      var valid = placeVacant || swapAvailable;

      SetValidPos(valid);
      SetLocationMode(LocationMode.Moving);
    }

    /// <summary>
    /// Returns false at once for non-swappable items; otherwise the manager is created on first use
    /// and updated on each drag step.
    /// </summary>
    protected virtual bool HandleSwap() {
      if (!_swappable) {
        return false;
      }

      if (_swapDragManager == null) {
        _swapDragManager = new SwapDragManager(DataCenter, this);
      }

      _swapDragManager.HandleDrag();

      return _swapDragManager.IsSwapAvailable();
    }

    public override void OnPointerUp(UnityEngine.EventSystems.BaseEventData eventData) {
      if (_awaitingDisposal) {
        return;
      }

      if (IsThisSelected) {
        // The location mode is set from the current validity before the base handler runs.
        SetLocationMode(IsValidPos ? LocationMode.Normal : LocationMode.NonValidPos);
      }

      base.OnPointerUp(eventData);

      if (IsValidPos) {
        StopLevitation();
      }
    }

    /// <summary>
    /// A new drag is ignored while the UI is locked, but a drag already in progress continues.
    /// </summary>
    public override void OnDrag(UnityEngine.EventSystems.BaseEventData eventData) {
      if (!_isDragging && UiLockController.Locked) {
        return;
      }

      // Each drag event restarts the timer, so StopMoving fires only after the item has stayed
      // still for _grabAnimationDelay seconds.
      if (_dragStopped != null) {
        StopCoroutine(_dragStopped);
      }
      _dragStopped = OnDragStopped();
      StartCoroutine(_dragStopped);

      base.OnDrag(eventData);
    }
    
    /// <summary>
    /// After the wait the current transform position becomes the last valid coordinates, but only
    /// if the spot is valid.
    /// </summary>
    private IEnumerator OnDragStopped() {
      yield return new WaitForSeconds(_grabAnimationDelay);
      _dragStopped = null;

      if (IsValidPos) {
        _lastValidCoords = transform.position;
        if (StopMoving != null) {
          StopMoving();
        }
      }
    }

    protected sealed override void SetLocationMode(LocationMode mode) {
      // The footprint is repainted only when entering Moving from another mode, or when going from
      // Moving back to Normal.
      if (_prevLocationMode != LocationMode.Moving && mode == LocationMode.Moving || _prevLocationMode == LocationMode.Moving && mode == LocationMode.Normal) {
        // Painting starts at the model cell offset by the map zero point; a size-3 item fills a
        // 3x3 block, 9 pixels.
        var placePoint = _model.Coords + DataCenter.MapModel.GetZeroPoint();

        Texture2D texture = DataCenter.MapModel.GetBitmap() as Texture2D;

        Color[] colors = new Color[_model.Size * _model.Size];
        for (int i = 0; i < colors.Length; ++i) {
          // Entering Moving marks the item's old cells as available; returning to Normal marks
          // them unavailable again.
          colors[i] = (mode == LocationMode.Moving) ? ObstaclesController.AvailableColor : ObstaclesController.UnavailableColor;
        }
        texture.SetPixels((int)placePoint.x, (int)placePoint.y, _model.Size, _model.Size, colors);
        // Apply uploads the changed pixels so the new colors show.
        texture.Apply();
      }
      base.SetLocationMode(mode);

      // Boost and zone previews are recalculated for the position being dragged.
      if (mode == LocationMode.Moving) {
        UpdateMovingEffects();
      }

      _prevLocationMode = mode;
    }

    /// <summary>
    /// Runs only while this item is selected. Zone targets are shown only for unexpired items that
    /// provide a zone effect; the received zone effects and hero boosts are always updated.
    /// </summary>
    private void UpdateEffects(Vector2 position) {
      if (!IsThisSelected) {
        return;
      }

      if (!_model.IsExpired() && _model.HasProvidedMapZoneEffect) {
        var targetIds = DataCenter.MapModel.GetEffectsTargets(_model, position);
        DataCenter.MapView.ShowZoneEffect(targetIds);
      }

      SetZoneEffectVisible(_model.GetAffectedMapZoneEffects(false, position).HasEffects);
      AddBoostedEffect(DataCenter.MapModel.HeroEffectManager.GetHeroEffects(_model, (int)position.x, (int)position.y));
    }

    private void UpdateEffects() {
      UpdateEffects(_model.Coords);
    }

    protected virtual void UpdateMovingEffects() {
      UpdateEffects(_curPos);
    }

    public override void SwitchState(bool clear = false) {
      if (_awaitingDisposal) {
        return;
      }

      if (IsThisSelected) {
        // A free-standing item released on an invalid spot goes back to its start position;
        // slotted items are skipped.
        if (_model.MapItemDef.slotType == null && !IsValidPos) {
          ReturnToStartPos();
        }
      }

      // Destroyed items do not switch into the base selection state.
      if (!_model.IsDestroyed) {
        base.SwitchState(clear);
      }

      // While selected, effects are previewed and the health bar is hidden; otherwise zone
      // highlights and boosts are cleared and the health bar returns.
      if (IsThisSelected) {
        UpdateEffects();

        if (_menuManager != null) {
          _menuManager.RemoveHealthProgressBar();
        }
      } else {
        DataCenter.MapView.HideZoneEffect();
        RemoveBoostedEffect();
          ShowHealthBar();
      }

      if (IsThisSelected) {
        InvokeObjectSelected();
      }
    }

    private void ShowLocationEffect(LocationEffectType effectType) {
      // Creation is asynchronous; the effect is stored and started only when the promise resolves,
      // replacing the null placeholder.
      DataCenter.MapView.CreateLocationEffect(effectType).Then(effect => {
        var attachedEffect = effect as IAttachableEffect;
        if (attachedEffect != null) {
          attachedEffect.Attach(ViewData);
        }

        _locationEffects[effectType] = effect;
        effect.StartEffect();
      });
    }

    /// <summary>
    /// Syncs shown location effects with the model's current zone effects: stale types are stopped
    /// and removed, new types are requested, then previews are refreshed.
    /// </summary>
    public void RefreshMapZoneEffects() {
      var affectedEffects = _model.GetAffectedMapZoneEffects(true);
      var affectedEffectTypes = affectedEffects.GetEffectTypes().ToList();

      // An entry whose value is null is an effect that has been requested but not created yet.
      // Entries that are no longer affected are stopped and removed.
      var unsetEffectKeys = _locationEffects.Where(effect => !affectedEffectTypes.Contains(effect.Key))
                                            .Select(effect => effect.Key).ToList();

      foreach (var effectType in unsetEffectKeys) {
        var effect = _locationEffects[effectType];
        if (effect != null) {
          effect.StopEffect();
        }
        _locationEffects.Remove(effectType);
      }

      foreach (var effectType in affectedEffectTypes) {
        if (!_locationEffects.ContainsKey(effectType)) {
          // The null placeholder stops a second request for the same type while the first is still
          // pending.
          _locationEffects[effectType] = null;
          ShowLocationEffect(effectType);
        }
      }
      UpdateEffects();
    }

    protected void InvokeObjectSelected() {
      if (ObjectSelected != null) {
        ObjectSelected(this);
      }
    }

    protected void EnableCanvasButton(CanvasButtonType type, bool enable) {
      if (_menuManager != null) {
        _menuManager.EnableButton(type, enable);
      }
    }

    private void OnModelStateChanged(int itemId) {
      UpdateSpeedUpCost();
      UpdateTimeProgressBar();

      // Every coroutine on this behaviour is stopped, so the tick loop is restarted below when it
      // is still needed.
      StopAllCoroutines();

      // When the state id did not change, only the tick loop is restarted and the rest of the
      // transition handling is skipped.
      if (_prevStateId == _model.State.stateId) {
        if (_model.TickingStateInfo != null) {
          StartCoroutine(OnTickInfo(0));
        }
        return;
      }

      // An open simple dialog is closed when the new state is neither building nor upgrade.
      if (_model.State.stateId != "building" && _model.State.stateId != "upgrade") {
        _guiManager.TryGet<SimpleDialog>(dlg => {
          if (dlg != null) {
            dlg.Close();
          }
        });
      }

      // The market counter is refreshed when construction finishes or when this is the first state
      // the view has seen.
      if (_prevStateId == "building" || _prevStateId == null) {
        _guiManager.TryGet<ScreenLocal>(screen => {
          screen.UpdateMarketCounter();
        });
      }


      if (_prevStateId == "building") {
        PlaySound(AudioLibrary.BuildingComplete);
        CreateEffect(EffectType.BuildingDone);
      }

      // An idle item that has just expired plays the explosion, unless the model is destroyed.
      if (!_model.IsDestroyed && _prevStateId == "idle" && _model.State.IsExpired()) {
        StartCoroutine(TurnToExpiredAnimation());
      }
      if (_prevStateId == "upgrade") {
        PlaySound(AudioLibrary.BuildingComplete);
      }

      // Entering upgrade selects the item.
      if (_model.State.stateId == "upgrade") {
        SetSelected();
      }

      InitModelState();
    }

    bool ShowExiperdAnimationOredicate() {
      return _guiManager.TryGet<ScreenLoading>() == null && GameStateTools.IsLocation(GameStateManager.GameState);
    }

    /// <summary>
    /// Waits until no loading screen is shown and the game is in a location state; the null checks
    /// use Unity's destroyed-object comparison in case the view was removed meanwhile.
    /// </summary>
    private IEnumerator TurnToExpiredAnimation() {
      yield return new WaitUntil(ShowExiperdAnimationOredicate);

      if (this != null && gameObject != null) {
        PlaySound(AudioLibrary.BattleObjectDestroyed);
        CreateEffect(EffectType.Explosion);
      }
    }

    protected virtual void InitModelState() {
      // The state id is recorded first so the next state change compares against it.
      _prevStateId = _model.State.stateId;
      UpdatePrefab();

      InitAndShowMenu();

      // Coroutines cannot start on an inactive object, so the tick loop starts only when the item
      // is active in the hierarchy.
      if (_model.TickingStateInfo != null && gameObject.activeInHierarchy) {
        StartCoroutine(OnTickInfo(0));
      }
    }

    private void OnLevelChanged(int itemId) {
      CreateEffect(EffectType.UpgradeDone);
      UpdatePrefab();
      SetupLabels();

      InitMenuButtons();
    }

    protected string GetCurrentPrefabId() {
      return _model.IsDestroyed ? _model.GetDestroyedPrefabId() : _model.GetPrefabId();
    }

    private void UpdatePrefab() {
      var newPrefabId = GetCurrentPrefabId();
      // An empty prefab id keeps the current object. Otherwise the progress bars are removed
      // before the object is rebuilt, and the definition is preloaded on first creation.
      if (!string.IsNullOrEmpty(newPrefabId)) {
        if (_menuManager != null) {
          _menuManager.RemoveTimeProgressBar();
          _menuManager.RemoveHealthProgressBar();
        }

        if (_mapObject == null) {
          Preload(_model.MapItemDef);
        }

        CreateObject(newPrefabId);
      }

      // When a damage state exists with no timer and a zero start percent, no extra prefab is
      // shown; in every other case the model's extra prefab id is used.
      bool useingHealth = _model.DamageState != null && _model.DamageStateInfo != null && _model.DamageState.endTime == 0 && _model.DamageState.startPercent == 0;
      string extraPrefabId = useingHealth ? null : _model.GetExtraPrefabId();
      UpdateExtraPrefab(extraPrefabId);
    }

    /// <summary>
    /// Location effects are synced only once the map object exists, and listeners are told after
    /// that.
    /// </summary>
    protected override void OnMapObjectInited() {
      base.OnMapObjectInited();
      RefreshMapZoneEffects();

      if (MapObjectInited != null) {
        MapObjectInited(this);
      }
    }

    protected virtual void UpdateTimeProgressBar() {
      if (_menuManager == null) {
        return;
      }

      var duration = _model.GetDurationStateTime();
      var elapsed = _model.GetElapsedStateTime();

      if (duration > 0 && !_model.IsDestroyed) {
        // A temporary item in idle state gets a bar without an icon and passes true as the last
        // flag; other items use the state icon.
        _menuManager.AddTimeProgressBar(duration, elapsed, _model.IsTemporary && _model.State.IsIdle() ? null : GetTimeProgressBarIcon(), true, _model.IsTemporary && _model.State.IsIdle());
      } else {
        _menuManager.RemoveTimeProgressBar();
      }
    }

    protected virtual string GetTimeProgressBarIcon() {
      return _model.State.stateId;
    }

    /// <summary>
    /// Self-rescheduling loop: the first call runs after the given delay, later ones every second,
    /// and the loop stops once the model has no ticking state info.
    /// </summary>
    private IEnumerator OnTickInfo(float delay) {
      yield return new WaitForSeconds(delay);

      if (this._model.TickingStateInfo != null) {
        UpdateSpeedUpCost();
        StartCoroutine(OnTickInfo(1));
      }
    }

    protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> buttons) {
      _buttonsController.AddMenuButtons(buttons);

      // The remove button is added for expired items, and for idle temporary items while in a
      // location.
      if (_model.State.IsExpired() || (_model.State.IsIdle() && _model.IsTemporary && GameStateTools.IsLocation(GameStateManager.GameState))) {
        AddButtonsForTemporary(buttons);
      }
    }

    private void AddButtonsForTemporary(IDictionary<CanvasButtonType, UnityEngine.Events.UnityAction> buttons) {
      buttons.Add(CanvasButtonType.RemoveTemporaryItem, OnRemoveTemporaryItemClicked);
    }

    /// <summary>
    /// An expired item is removed at once; otherwise a confirmation dialog is shown, using the
    /// definition's texts or default keys when those are null.
    /// </summary>
    private void OnRemoveTemporaryItemClicked() {
      if (_model.State.IsExpired()) {
        OnRemoveExpiringItemConfirmed();
      } else {
        var mapItemDef = DataCenter.Defs.mapItems[Model.DefId];
        var title = mapItemDef.removeTitle ?? "remove_expiring_item_title";
        var description = mapItemDef.removeDescription ?? "remove_expiring_item_desc";

        var dlg = _guiManager.ShowDialog<SimpleDialog>();
        dlg.InitDelayedYesNoDialog(SimpleDialogControlsBlock.ButtonType.Yes, title.Localize(), description.Localize(_model.MapItemDef.name.Localize()), "demolish_button".Localize(), "cancel_button".Localize(), "demolish_button".Localize());
        dlg.OnYesCallback += OnRemoveExpiringItemConfirmed;
      }
    }

    private void RemoveExpiringMapItem() {
      _model.RemoveExpiringMapItem();
    }

    protected virtual void OnRemoveExpiringItemConfirmed() {
      _menuManager.RemoveTimeProgressBar();

      // Only the first reward entry is checked against storage. With 900 held, a reward of 200 and
      // capacity 1000, 1100 exceeds 1000, so an overflow warning is shown and collection goes
      // ahead after OK.
      var reward = PlayerResources.Create(_model.TransientItemDebrisRemoveReward);
      var firstResourceName = _model.TransientItemDebrisRemoveReward.First().Key;
      var firstResourceValue = reward[firstResourceName];
      var resourcesStorageCapacity = DataCenter.PlayerModel.GetCapacity(firstResourceName);

      if (DataCenter.PlayerModel.GetResource(firstResourceName) + firstResourceValue > resourcesStorageCapacity) {
        var dlg = _guiManager.ShowDialog<SimpleDialog>();
        dlg.InitOkDialog("obstacle_reward_storage_overflow_title".Localize(), "obstacle_reward_storage_overflow_text".Localize(firstResourceName.Localize()), "ok_button".Localize(), false);
        dlg.OnOkCallback += () => {
          StartCoroutine(DoAfterGrabAnimation(_model.TransientItemDebrisRemoveReward.First().Key, _model.TransientItemDebrisRemoveReward.First().Value, RemoveExpiringMapItem));
        };
      } else {
        StartCoroutine(DoAfterGrabAnimation(_model.TransientItemDebrisRemoveReward.First().Key, _model.TransientItemDebrisRemoveReward.First().Value, RemoveExpiringMapItem));
      }
    }

    /// <summary>
    /// Clears selection, plays the grab effects and hides the map object at once, then runs the
    /// callback after _grabAnimationDelay. With disposeInCallback set, pointer-up and state
    /// switches are ignored from then on.
    /// </summary>
    protected IEnumerator DoAfterGrabAnimation(string resourceType, int value, Action callbackAction, bool disposeInCallback = true) {
      ClearSelection();
      CreateEffect(EffectType.GrabResource, go => { go.transform.SetParent(null); });
      CreateEffect(EffectType.GrabResourceGui, go => { ResourceEffectsController.PlayGrabResourceGuiEffect(_guiManager, go, resourceType, value); });
      PlaySound(AudioLibrary.CollectResources);

      _mapObject.SetActive(false);

      _awaitingDisposal = disposeInCallback;

      yield return new WaitForSeconds(_grabAnimationDelay);

      if (callbackAction != null) {
        callbackAction();
      }
    }

    /// <summary>
    /// Updates this item's speed-up cost and the screen's speed-up-all total.
    /// </summary>
    protected void UpdateSpeedUpCost() {
      if (_buttonsController != null) {
        _buttonsController.UpdateSpeedUpCost();
      }

      _guiManager.TryGet<ScreenLocal>(screen => {
        screen.UpdateSpeedUpAllCost();
      });
    }

    protected override void ShowMenu(bool show) {
      base.ShowMenu(show);

      if (show) {
        UpdateSpeedUpCost();
      }
    }

    private void OnCoordsChanged(int itemId, Vector2 coords) {
      var newPos = coords.Vector2ToVector3();
      // The move is animated only for a movable item, when no item is selected and the squared
      // distance exceeds 0.1 (about 0.32 units); otherwise the item snaps.
      if (_model.IsMovable && !EventProvider.Selected && (transform.position - newPos).sqrMagnitude > 0.1f) {
        _moveTransition = gameObject.AddComponent<SwapTransition>();
        _moveTransition.Launch(this, coords);
      } else {
        SetCoords(newPos);
      }
    }

    /// <summary>
    /// Saving the start position here makes a later invalid drag return to these coordinates.
    /// </summary>
    private void SetCoords(Vector3 newPos) {
      _lastValidCoords = newPos;

      transform.position = newPos;

      SaveStartPosition();

      if (CoordsChanged != null) {
        CoordsChanged(Coords);
      }
    }

    public override void Update() {
      base.Update();
      // Polls the move animation each frame; once it has finished, it is destroyed and its end
      // position committed through SetCoords.
      if (_moveTransition == null || !_moveTransition.IsFinished) {
        return;
      }

      _moveTransition.Finish();
      Destroy(_moveTransition);
      _moveTransition = null;

      SetCoords(transform.position);
    }

    /// <summary>
    /// Undoes everything Init attached. Removing LevelLoadDone is a no-op when it was never added,
    /// so slotted and free items share this path.
    /// </summary>
    protected override void OnDispose() {
      _adWatcher.Dispose();
      _dragStopped = null;
      MapObjectInited = null;
      StopAllCoroutines();

      _model.CoordsChanged -= OnCoordsChanged;
      _model.StateChanged -= OnModelStateChanged;
      _model.DamageStateChanged -= OnDamageStateChanged;
      _model.LevelChanged -= OnLevelChanged;
      _model.UpgradeStatusChanged -= OnUpgradeStatusChanged;

      DataCenter.LocationView.LevelLoadDone -= OnLevelDataLoaded;

      _model.BoundsChanged -= ModelOnBoundsChanged;
      _model.BoostStatsChanged -= SetupLabels;
      _model.UpgradeDiscountChanged -= InitMenuButtons;

      if (_menuManager != null) {
        _menuManager.RemoveTimeProgressBar();
        _menuManager.RemoveHealthProgressBar();
      }

      if (_moveTransition != null) {
        _moveTransition.Cancel();
        Destroy(_moveTransition);
        _moveTransition = null;
      }

      if (_buttonsController != null) {
        _buttonsController.Dispose();
        _buttonsController = null;
      }

      base.OnDispose();
    }

    public virtual void AddBoostedEffect(List<HeroEffectSource> heroes) {
      _boostingHeroes = heroes;
      UpdateBoostEffect();
    }

    public virtual void RemoveBoostedEffect() {
      _boostingHeroes = new List<HeroEffectSource>();
      UpdateBoostEffect();
    }

    public virtual void SetZoneEffectVisible(bool visible) {
      _zoneEffectVisible = visible;
      UpdateBoostEffect();
    }

    /// <summary>
    /// Each hero effect with data gives one entry. Zone effects are grouped by type with their
    /// power summed: two of one type with power 5 and 10 give one entry, localized with 15, using
    /// the first one's icon.
    /// </summary>
    public static List<MapItemMenuLabels.EffectData> GetEffectData(List<HeroEffectSource> effectSources, MapZoneEffects mapZoneEffects) {
      var result = new List<MapItemMenuLabels.EffectData>();

      foreach (var source in effectSources) {
        foreach (var effect in source.Effects) {
          var data = effect.GetEffectData();
          if (data != null) {
            result.Add(data);
          }
        }
      }

      mapZoneEffects.OfType<IMapZoneEffectInfo>()
                    .GroupBy(effect => effect.EffectType)
                    .Select(group => {
                      var firstEffect = group.First();
                      var power = group.Sum(effect => effect.Power);
                      var effectData = new MapItemMenuLabels.EffectData();
                      effectData.Icon = firstEffect.Icon;
                      effectData.Text = firstEffect.Description.Localize(power);
                      return effectData;
                    })
                    .ForEach(effectData => result.Add(effectData));

      return result;
    }

    /// <summary>
    /// The boosted material is on when any hero boosts the item or a zone effect is visible. Stats
    /// are built only while the item is selected and has a menu.
    /// </summary>
    private void UpdateBoostEffect(MapZoneEffects mapZoneEffects = null) {
      var settings = (LocationMapItemSettings)Settings;
      bool disableBoost = _boostingHeroes.Count == 0 && !_zoneEffectVisible;

      if (disableBoost) {
        if (_renderHelper != null) {
          _renderHelper.UseExtraMaterial(settings.BoostedMaterial, false);
        }
        if (_menuManager != null) {
          _menuManager.SetStats(null, null);
        }
      } else if (_renderHelper != null) {
        _renderHelper.UseExtraMaterial(settings.BoostedMaterial, true);
      }

      if (_menuManager != null && IsThisSelected) {
        MapObjectStatsBoost heroBoost = null;

        // Hero boosts are merged into the first non-null boost; heroes whose effects give no boost
        // are skipped.
        foreach (var heroSource in _boostingHeroes) {
          var boost = _model.GetHeroStatsBoost(heroSource.Effects);
          if (boost == null) {
            continue;
          }

          if (heroBoost == null) {
            heroBoost = boost;
          } else {
            heroBoost.merge(boost);
          }
        }

        var maxHealth = _model.MapItemLevelDef.health;
        // The start percent is scaled so that 10000 means full health; 7500 gives 0.75.
        var healthInPercent = _model.IsDamaged ? _model.DamageState.startPercent / 10000f : 1f;

        var perksBoost = _model.GetPerksBoost();

        // With max health 1000 and start percent 7500, current health is 750. A hero bonus of 10
        // plus a perk bonus of 5 then gives a health bonus of 750 * 15 / 100 = 112.5.
        int currentHealth = (int)Math.Ceiling(maxHealth * healthInPercent);
        float boostedHealth = 0;
        float currentDamage = 0;
        float boostedDamage = 0;

        var defenseView = _model as IDefenseModel;

        if (defenseView != null) {
          currentDamage = defenseView.CalculateDPS();
        }

        // Items whose definition has an expire duration get no health or damage bonus.
        if (!_model.MapItemDef.expireDuration.HasValue) {
          boostedHealth = maxHealth * healthInPercent * ((heroBoost == null ? 0 : heroBoost.health) + perksBoost.health) / 100;

          if (defenseView != null) {
            var emptyBoost = _model.CreateEmptyBoost();
            emptyBoost.merge(perksBoost);
            if (heroBoost != null) {
              emptyBoost.merge(heroBoost);
            }
            // The damage bonus is the rise in DPS from perks plus hero boosts over the unboosted
            // DPS; it stays 0 if there is no rise.
            var battleDamage = defenseView.CalculateDPS(emptyBoost);
            if (battleDamage > currentDamage) {
              boostedDamage = battleDamage - currentDamage;
            }
          }
        }

        var stats = new Dictionary<MapItemMenuLabels.StatKey, float>();

        // Health rows appear only for a damaged item or a positive bonus, so a healthy unboosted
        // item shows none.
        if (_model.IsDamaged || boostedHealth > 0) {
          stats[MapItemMenuLabels.StatKey.Health] = currentHealth;
          stats[MapItemMenuLabels.StatKey.HealthBonus] = boostedHealth;
        }

        if (boostedDamage > 0) {
          stats[MapItemMenuLabels.StatKey.Damage] = currentDamage;
          stats[MapItemMenuLabels.StatKey.DamageBonus] = boostedDamage;
        }

        _currentStats.Stats = stats;
        // Zone effects passed in are used as given; otherwise the model's current ones are
        // fetched.
        _currentStats.Effects = GetEffectData(_boostingHeroes, mapZoneEffects == null ? _model.GetAffectedMapZoneEffects(true) : mapZoneEffects);

        _menuManager.SetStats(_currentStats.Stats, _currentStats.Effects);
      }
    }

    protected virtual string GetObjectNameText() {
      return _model.GetObjectNameText();
    }

    protected string GetObjectImage() {
      return _model.GetObjectImage();
    }

    protected override void InitViewData() {
      base.InitViewData();
      // The upgrade marker starts from the model's current upgrade check and is then updated by
      // OnUpgradeStatusChanged.
      ViewData.SetUpgradableMarkerVisible(_model.CanUpgrade(true));
    }

    protected void OnUpgradeStatusChanged(bool canUpgrade) {
      // Status changes that arrive before the view data exists are ignored.
      if (ViewData == null) {
        return;
      }

      ViewData.SetUpgradableMarkerVisible(canUpgrade);
    }

    public override void Highlight(bool highlight) {
      // Destroyed items are never highlighted.
      if(_model.IsDestroyed) {
        return;
      }
      base.Highlight(highlight);
    }
  }
}
