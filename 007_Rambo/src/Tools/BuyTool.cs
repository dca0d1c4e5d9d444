/*
 * Runs a placement tool: a temporary map item the player drags to choose where a new map item will
 * be built, with Accept and Cancel buttons. Init loads the def's level-0 idle prefab and selects
 * the tool; once the map object is ready, OnMapObjectInited shows zone effects, syncs the Accept
 * button and mode, and adds the move effect and an optional range circle. Accepting runs purchase
 * processing through MapItemLocation, whose callback reaches Accept. Accept closes the tool, buys
 * the item at the dropped position, sends a statistic event and, for instant builds under the type
 * limit, notifies BuyToolService. Every service is resolved through the container set by
 * IContainerDependent, so SetContainer must run before any service property is read.
 */
using Rambo;
using Rambo.Extension;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using Rambo.Views;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using lanvetor.rambo.defData;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using Rambo.Common;
using Rambo.Fx;
using Elravan.Common;
using Rambo.Utils;

namespace Rambo.Tools
{
    public class BuyTool : MapItemBase, IContainerDependent
    {
        /// <summary>
        /// Resolved afresh on every access of the service properties below; none of them can be
        /// used until SetContainer has stored it.
        /// </summary>
        private IServiceContainer _container;
        private System.Action _completedCallback;
        protected string _defId;
        private IRangeBoundedModel _rangeBoundedModel;
        /// <summary>
        /// Last mode passed to SetLocationMode, reapplied once the move effect has been created.
        /// </summary>
        private LocationMode _mode;
        /// <summary>
        /// Added lazily by the MenuManager getter; until then ValidPosChanged has no buttons to
        /// update.
        /// </summary>
        private LocationMapItemMenuManager _menuManager;
        protected MapItemLocation _mapItemLocation;
        private IMapZoneEffect _providedMapZoneEffect;

        void IContainerDependent.SetContainer(IServiceContainer container)
        {
            _container = container;

            // Called only after the container is stored, so overrides can already resolve
            // services.
            OnContainerSet();
        }

        void IContainerDependent.ShareContainer(IContainerDependent to)
        {
            to.SetContainer(_container);
        }

        protected ISharedLogic Logic
        {
            get
            {
                return _container.Use<ISharedLogic>();
            }
        }

        protected IGuiManager GuiManager
        {
            get
            {
                return _container.Use<IGuiManager>();
            }
        }

        protected override IDataCenter DataCenter
        {
            get
            {
                return _container.Use<IDataCenter>();
            }
        }
        protected ITickScheduler TickScheduler
        {
            get
            {
                return _container.Use<ITickingService>().Global;
            }
        }

        protected IBuyToolService BuyToolService
        {
            get
            {
                return _container.Use<IBuyToolService>();
            }
        }

        protected override MapItemMenuManager MenuManager
        {
            get
            {
                // Unity's overloaded equality reports a destroyed component as null, so a tool
                // already destroyed by Close gets no new component added.
                if (this == null)
                    return null;

                if (_menuManager == null)
                {
                    _menuManager = gameObject.AddComponent<LocationMapItemMenuManager>();
                }
                return _menuManager;
            }
        }
        /// <summary>
        /// Left empty; the menu manager is instead added on demand by the MenuManager getter.
        /// </summary>
        protected override void CreateMenuManager()
        {
        }

        public void Init(string defId, lanvetor.rambo.defData.MapItemDef def, bool isPosValid, System.Action callback)
        {
            SetValidPos(isPosValid);

            Init(def);
            _defId = defId;

            _rangeBoundedModel = def.GetRangeBoundedModel();

            _completedCallback = callback;

            _mapItemLocation = MapItemLocation.Create(GameStateManager.GameState, Logic, DataCenter);

            // Zone effect of level index 0, matching the level-0 prefab created below; it is
            // reused by every UpdateMapZoneEffects call.
            _providedMapZoneEffect = MapModel.GetMapZoneEffect(def, 0);
            Preload();
            // Requires the def to have a level 0 with an "idle" state, otherwise the indexers
            // throw.
            CreateObject(_def.levels[0].states["idle"].prefabId);

            // Clearing first leaves this tool as the only selection, which IsThisSelected and
            // ShowMenu rely on.
            MapItemBase.ClearSelection();
            EventProvider.Selected = this;
        }

        protected override void OnMapObjectInited()
        {
            base.OnMapObjectInited();

            UpdateMapZoneEffects();
            ValidPosChanged();
            // A tool that was Moving or sits on an invalid position starts as NonValidPos; only a
            // valid, non-moving one starts as Normal.
            SetLocationMode(_mode == LocationMode.Moving || !IsValidPos ? LocationMode.NonValidPos : LocationMode.Normal);
            CreateEffect(EffectType.Move, OnMoveEffectCreated);

            // Only defs that supply a range-bounded model get a range circle.
            if (_rangeBoundedModel != null)
                CreateEffect(EffectType.DamageZone, OnRangeEffectCreated);
        }

        protected override void SetLocationMode(LocationMode mode)
        {
            if (this == null)
            {
                return;
            }
            _mode = mode;
            base.SetLocationMode(mode);
        }

        private void OnMoveEffectCreated(GameObject go)
        {
            base.OnMoveEffectCreated(go);
            // Reapplies the stored mode so the freshly created move effect matches the current
            // state.
            SetLocationMode(_mode);
        }

        private void OnRangeEffectCreated(GameObject effect)
        {
            // Expects the damage-zone effect to carry a CircleRange; the ring spans the model's
            // minimum to maximum range.
            effect.GetComponent<CircleRange>().SetRange(_rangeBoundedModel.MinRange, _rangeBoundedModel.MaxRange);
        }

        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {
            buttons[CanvasButtonType.Cancel] = OnCanceled;
            buttons[CanvasButtonType.Accept] = OnAccepted;
        }

        public void OnAccepted()
        {
            MineDef attachedMine = _def as MineDef;
            // Mines are priced at the researched mine level; every other def is priced at level 0.
            int mineLevel = attachedMine != null ? DataCenter.ResearchModel.GetMineLevel(_defId) : 0;

            // The callback ignores the builders flag; when resources are not enough, Accept is
            // called with spendReal true, at the tool's position flattened to 2D.
            _mapItemLocation.ProcessPurchasing(_def.GetBuildCost(mineLevel), _def.buildDuration.HasValue, GuiManager,
                (bool enough, bool builders) =>
                {
                    Accept(!enough, Converter.Vector3ToVector2(transform.position));
                }, _def.materialBuildCost);
        }

        public void OnCanceled()
        {
            Close();
        }

        protected void Close()
        {
            // Unity defers Destroy to the end of the frame, so the rest of Close still runs; the
            // completion callback is invoked last.
            GameObject.Destroy(this.gameObject);
            SetLocationMode(LocationMode.Normal);
            DataCenter.MapView.HideZoneEffect();
            if (_completedCallback != null)
            {
                _completedCallback();
            }
        }

        protected virtual void Accept(bool spendReal, Vector2 pos)
        {
            Close();

            // The handler is attached only for the duration of BuyMapItem, so only item models
            // created during that call get their views preloaded.
            DataCenter.MapModel.MapItemModelCreated += OnMapItemModelCreated;

            PlayerResources resources = null;
            // In carrier state no cost is computed; resources stays null and no statistic event is
            // sent below.
            if (!GameStateTools.IsCarrier(GameStateManager.GameState))
            {
                resources = PlayerResources.Create(_def.buildCost);
                PlayerResources spent;
                // When the player is short, the part reported in spent is removed from the cost
                // and replaced by the resources that GetResourcesCost returns for it under
                // "building".
                if (!DataCenter.PlayerModel.IsResourcesEnough(resources, out spent))
                {
                    resources -= spent;
                    resources += PlayerResources.Create(Logic.Queries.GetResourcesCost(spent.GetData(), "building"));
                }
            }

            // Coordinates are truncated to ints, e.g. (12.7, 3.2) becomes (12, 3).
            _mapItemLocation.BuyMapItem(_defId, (int)pos.x, (int)pos.y, spendReal);

            DataCenter.MapModel.MapItemModelCreated -= OnMapItemModelCreated;

            int currentBuildingCount = DataCenter.MapModel.GetMapItemsCountByType(_def.type);
            int maxBuildingCount = DataCenter.MapModel.GetMapItemsLimit(_def.type);
            BuildingPurchaseEvent evtStatistic;
            if (!GameStateTools.IsCarrier(GameStateManager.GameState) && StatisticSystem.TryCreateEvent(out evtStatistic, false))
            {
                evtStatistic.BuildingName = _defId;
                evtStatistic.MarketType = _def.marketType;
                evtStatistic.SetCost(resources);
                // Build duration is divided by 1000 before the cast, e.g. 90500 gives 90; a
                // missing or non-positive duration reports 0.
                evtStatistic.BuildTime = _def.buildDuration.HasValue && _def.buildDuration.Value > 0 ? (int)(_def.buildDuration.Value / 1000) : 0;
                // The count is read after the purchase, so subtracting one excludes the item just
                // bought.
                evtStatistic.CurrentBuildingCount = currentBuildingCount - 1;
                evtStatistic.MaxBuildingCount = maxBuildingCount;
                StatisticSystem.SendEvent(evtStatistic, null);
            }

            // Only instant builds go to the service, and only while under the limit, e.g. 4 of 5
            // passes, 5 of 5 does not.
            if (!_def.buildDuration.HasValue && currentBuildingCount < maxBuildingCount)
                BuyToolService.BuyMapItem(_defId, null);
        }

        protected void OnMapItemModelCreated(IMapItemModel mapItemModel, bool b)
        {
            // Items still in the "building" state are not preloaded.
            if (mapItemModel.State.stateId == "building")
                return;

            MapItemBase mapItemView = DataCenter.MapView.GetMapItemView(mapItemModel.ItemId) as MapItemBase;
            if (mapItemView == null)
                return;

            mapItemView.Preload();
        }

        /// <summary>
        /// Accept is enabled only while the position is valid; nothing changes before the menu
        /// manager exists.
        /// </summary>
        protected override void ValidPosChanged()
        {
            if (_menuManager != null)
            {
                _menuManager.EnableButton(CanvasButtonType.Accept, IsValidPos);
            }
        }

        public override void OnPointerClick(BaseEventData eventData)
        {
            // Clicks on the tool while it is already selected are swallowed; the base handler runs
            // only when it is not selected.
            if (IsThisSelected)
            {
                return;
            }
            base.OnPointerClick(eventData);
        }

        /// <summary>
        /// Only a clearing switch closes the tool; any other call does nothing.
        /// </summary>
        public override void SwitchState(bool clear = false)
        {
            if (clear)
            {
                Close();
            }
        }

        private void UpdateMapZoneEffects()
        {
            // Targets are computed from the def, current position and level-0 zone effect, and
            // redrawn after every drag step.
            HashSet<int> effectTargetItems = DataCenter.MapModel.GetEffectsTargets(_def, _curPos, _providedMapZoneEffect);
            DataCenter.MapView.ShowZoneEffect(effectTargetItems);
        }

        public override void OnDrag(BaseEventData eventData)
        {
            base.OnDrag(eventData);
            UpdateMapZoneEffects();
        }

        public override void OnPointerUp(BaseEventData eventData)
        {
            // The mode is set before the base handler runs; levitation stops only when the drop
            // position is valid.
            SetLocationMode(IsValidPos ? LocationMode.Normal : LocationMode.NonValidPos);
            base.OnPointerUp(eventData);
            if (IsValidPos)
            {
                StopLevitation();
            }
        }

        protected override void ShowMenu(bool show)
        {
            // The requested flag is ignored: the menu is visible exactly when this tool is
            // selected.
            base.ShowMenu(IsThisSelected);
        }

        protected override void OnObjectLoaded(GameObject obj)
        {
            base.OnObjectLoaded(obj);
            ShowResourceStorageCurrentResources();
        }

        protected void ShowResourceStorageCurrentResources()
        {
            // Resets the disable factor to 0 on the loaded object; skipped when there is no render
            // helper.
            if (_renderHelper != null)
                _renderHelper.SetDisableFactor(0);
        }

        /// <summary>
        /// Empty hook run right after the container is stored; subclasses override it to act on
        /// services.
        /// </summary>
        public virtual void OnContainerSet()
        {
        }
    }
}
