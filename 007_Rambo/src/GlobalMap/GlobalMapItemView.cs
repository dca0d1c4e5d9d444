/*
 * Drives one global-map cell on screen, both for opened cells backed by a GlobalMapItem model and
 * for cells known only from their definition. The model-based Init subscribes to model, player and
 * camera events, then calls the definition-based Init, which reads the cell's def and creates the
 * map object. InitMenu and OnMapObjectInited later hook up the menu manager and the bubble. Model
 * changes rebuild the menu buttons or the bubble through the menu manager, while pointer events
 * coming from the bubble select the cell or clear the selection. OnDispose removes the
 * subscriptions made in Init.
 */
using System;
using System.Collections.Generic;
using Elravan.Log;
using Elravan.Resources;
using Elravan.Network;
using Elravan.SharedLogic;
using Rambo.SharedLogic;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Common;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using RSG;
using UnityEngine;
using UnityEngine.Events;
using Rambo.Utils;
using Elravan.Common;
using UnityEngine.EventSystems;
using Timer = Elravan.Common.Timer;
using CameraType = Rambo.Common.CameraType;

namespace Rambo.GlobalMap
{
    public class GlobalMapItemView : MapItemBase
    {
        /// <summary>
        /// Carries the cell's definition coordinates only when the cell has no model; opened cells
        /// send null.
        /// </summary>
        public event Action<Vector2?> Clicked;

        /// <summary>
        /// Relays the menu manager's status together with the model's cell id.
        /// </summary>
        public event Action<string, bool> MenuStatusChanged;

        public bool IsQueuedToPlayEffect { get; set; } = false;

        public bool IsWaitingForDisposal { get; set; } = false;

        protected GlobalMapItemMenuManager _menuManager;

        private string _cellId;
        private IDataCenter _dataCenter;

        protected GlobalMapItem _model;
        protected GlobalMapCellDef _cellDef;

        public GlobalMapCellDef CellDef
        {
            get { return _cellDef; }
        }

        public GlobalMapItem Model
        {
            get
            {
                return _model;
            }
        }

        protected ITickScheduler _tickScheduler;
        protected IGuiManager _guiManager;

        protected override IDataCenter DataCenter
        {
            get
            {
                return _dataCenter;
            }
        }

        protected override MapItemMenuManager MenuManager
        {
            get { return _menuManager; }
        }

        /// <summary>
        /// The cell's settings (its bubble's prefab) come with the cell's prefab, beside its menu manager.
        /// </summary>
        protected override CommonMapItemSettings Settings
        {
            get { return _menuManager != null ? _menuManager.GetComponent<GlobalMapItemSettings>() : null; }
        }

        /// <summary>
        /// Passed to the menu manager in InitMenu; this base version returns 0.
        /// </summary>
        protected virtual double TimerEnd
        {
            get {return 0.0; }
        }

        private GameCamera _camera;

        protected ISharedLogic _logic;

        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {

        }

        /// <summary>
        /// The menu manager is searched among the children, inactive ones included. If found, it
        /// reports menu state through this view and gets the map object as the parent whose
        /// renderer controls bubble hiding.
        /// </summary>
        protected override void CreateMenuManager()
        {
            _menuManager = gameObject.GetComponentInChildren<GlobalMapItemMenuManager>(true);
            if (_menuManager != null)
            {
                _menuManager.MenuStatusChanged += MenuManagerOnMenuStatusChanged;
                _menuManager.SetParent(_mapObject);
            }
        }

        private void MenuManagerOnMenuStatusChanged(bool menuShown)
        {
            if (MenuStatusChanged != null && _model != null)
            {
                MenuStatusChanged(_model.CellId, menuShown);
            }
        }

        /// <summary>
        /// Entry point for opened cells. The subscriptions made here are the ones OnDispose removes
        /// under its _model check.
        /// </summary>
        public virtual void Init(ISharedLogic logic, GlobalMapItem model, IDataCenter dataCenter, IGuiManager guiManager, ITickScheduler tickScheduler)
        {
            _logic = logic;
            _guiManager = guiManager;
            _model = model;
            _dataCenter = dataCenter;
            _tickScheduler = tickScheduler;

            DataCenter.PlayerModel.NewResourceTypeAvailable += OnNewResourceTypeAvailable;


            _model.PlayerIdChanged += OnPlayerIdChanged;
            _model.RewardChanged += OnRewardChanged;
            _model.TakeoverTimeChanged += OnTakeoverTimeChanged;

            _camera = CameraManager.Instance.GetCamera(CameraType.GlobalMap);
            _camera.DragStarted += OnCameraDragStarted;


            // The defs lookup and object creation are shared with cells that have no model.
            Init(logic,model.CellId, dataCenter);
        }

        /// <summary>
        /// Dragging the map drops this cell's selection.
        /// </summary>
        private void OnCameraDragStarted()
        {
            if (IsThisSelected)
            {
                MapItemBase.ClearSelection();
            }
        }

        private void OnNewResourceTypeAvailable(string resType)
        {
            InitMenuButtons();
        }

        private void OnPlayerIdChanged(string cellId, string playerId)
        {
            InitMenuButtons();
            UpdateBubble();
        }

        private void OnRewardChanged()
        {
            InitMenuButtons();
        }

        private void OnTakeoverTimeChanged(long time)
        {
            UpdateBubble();
        }

        /// <summary>
        /// Entry point for cells without a model. It reads the cell def before CreateObject,
        /// because GetPrefabId takes the prefab id from that def.
        /// </summary>
        public  void Init(ISharedLogic logic, string cellId, IDataCenter dataCenter)
        {
            _logic = logic;
            _cellId = cellId;
            _cellDef = _logic.Defs.globalMap.cells[cellId];
            _dataCenter = dataCenter;

            _moveable = false;
            

            CreateObject(GetPrefabId());
        }

        protected virtual string GetPrefabId()
        {
            return _cellDef?.prefabId;
        }

        /// <summary>
        /// Cells without a model get no initializer, so the menu manager builds no popup for them.
        /// </summary>
        protected virtual IPopupInitializer CreatePopupInitializer()
        {
            return _model != null ? new GlobalMapItemPopupInitializer(_model, _guiManager) : null;
        }

        /// <summary>
        /// Configures the menu manager after the base setup: the popup initializer, the top anchor
        /// from view data that places the bubble, and the timer end.
        /// </summary>
        protected override void InitMenu()
        {
            base.InitMenu();
            
            if (_menuManager != null)
            {
                _menuManager.Setup(CreatePopupInitializer());
                _menuManager.SetTopGuiAnchor(ViewData.TopGuiAnchor);
                MenuManager.SetTimerEnd(TimerEnd);
            }
        }

        public virtual void PlayEffect(Action<GameObject> completeCallback = null)
        {
            
        }

        protected override void OnMapObjectInited()
        {
            base.OnMapObjectInited();
            if (_renderHelper != null)
            {
                // A cell with no model whose view data is GlobalItemViewData is drawn with the
                // sepia shader from that data; every other case uses the default material.
                if (_model == null && (ViewData as GlobalItemViewData )!= null)
                {
                    _renderHelper.SetCustomShader((ViewData as GlobalItemViewData).SepiaShader);
                }
                else
                {
                    _renderHelper.SetDefaultMaterial();
                }
            }
            else
            {
                Tracer.LogError(" _renderHelper should be defined " ,TagType.Game);
            }

            // The bubble is set up only once the map object exists, since its settings and
            // renderer come from that object.
            UpdateBubble();

        }

        /// <summary>
        /// Chooses the bubble. Opened cells use the open-cell model with an enemy flag. Other
        /// non-mine cells show a bubble only when they have no previous story cell, or when the
        /// nearest one is open and was ever taken over or is owned. Mine cells without a model get
        /// no bubble.
        /// </summary>
        public virtual void UpdateBubble()
        {
            if (_menuManager == null)
                return;

            if (_model != null)
            {
                // The bubble uses the data center's current open cell for this id, not the model
                // held by the view.
                GlobalMapItem item = DataCenter.GlobalMapModel.GetOpenCell(_model.CellId);

                bool isEnemy = item.PlayerId != DataCenter.PlayerModel.PlayerId;

                _menuManager.SetupBubble(item, isEnemy, GetCallbacksMap());
            }
            else if (!(_cellDef is GlobalMapCellMineDef))
            {
                var nearestStoryPrevCellId = _cellDef.GetNearestPrevStoryCell(DataCenter.Defs);

                if (nearestStoryPrevCellId != null)
                {
                    var cell = DataCenter.GlobalMapModel.GetOpenCell(nearestStoryPrevCellId);
                    if (cell != null)
                    {
                        if (cell.IsEverTakeover || cell.IsOwn)
                        {
                            SetupBubble(GetCallbacksMap());
                        }
                    }
                }
                else
                {
                    SetupBubble(GetCallbacksMap());
                }
            }
        }


        /// <summary>
        /// Builds a new map on each call, routing the bubble's pointer, drag and deselect events to
        /// this view's handlers.
        /// </summary>
        protected Dictionary<EventTriggerType, UnityAction<BaseEventData>> GetCallbacksMap()
        {
            Dictionary<EventTriggerType, UnityAction<BaseEventData>> ret = new Dictionary<EventTriggerType, UnityAction<BaseEventData>>
            {

                {EventTriggerType.PointerClick, OnPointerClick},
                {EventTriggerType.PointerDown,  OnPointerDown},
                {EventTriggerType.PointerUp,  OnPointerUp},
                {EventTriggerType.Drag,  OnDrag},
                {EventTriggerType.Deselect,  OnDeselected},
            };

            return ret;
        }

        /// <summary>
        /// For definition-only cells, the level comes from the NPC base def when the cell names one
        /// that exists. Hero-parts cells get a bubble with the main hero's small icon when parts
        /// are rewarded, or the main ability card's icon otherwise. They return before the generic
        /// setup, and their bubble is built from a fresh callback map instead of the one passed in.
        /// </summary>
        private void SetupBubble(Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks)
        {
            int? level = null;
            if (_cellDef.npcDefaultMapId != null)
            {
                if (DataCenter.Defs.npcBases.ContainsKey(_cellDef.npcDefaultMapId))
                {
                    level = DataCenter.Defs.npcBases[_cellDef.npcDefaultMapId].level;
                }
            }

            string heroReward = null;

            
            if (_logic == null)
            {
                UnityEngine.Debug.LogError("logic is null");
            }

            if (_logic != null && _cellDef is GlobalMapCellHeroPartsDef)
            {
                var def = (GlobalMapCellHeroPartsDef)_cellDef;
                heroReward = def.heroCellReward.parts != null ? _logic.Defs.heroes[def.heroCellReward.parts.mainHero.defId].smallIcon : _logic.Defs.heroAbilityCards[def.heroCellReward.abilities.mainAbility.defId].icon;

                GlobalItemBubble bubble = _menuManager.GetBubble();
                bubble.InitHeroPartsCellBubble(def.heroCellReward.parts != null ? GlobalItemBubble.RewardType.Parts : GlobalItemBubble.RewardType.Ability, heroReward, false, GetCallbacksMap());

                return;
            }

            _menuManager.SetupBubble(this, level, callbacks);
        }

        /// <summary>
        /// The bubble lost the selection: the cell lets go of it too.
        /// </summary>
        private void OnDeselected(BaseEventData eventData)
        {
            if (IsThisSelected)
            {
                MapItemBase.ClearSelection();
            }
        }

        /// <summary>
        /// A click that ends a drag changes no selection. Otherwise, an open cell at the def
        /// coordinates is selected and a closed one clears the selection. Clicked fires in both
        /// cases, and eventData must be a PointerEventData because of the cast.
        /// </summary>
        public override void OnPointerClick(BaseEventData eventData)
        {
            _pressTime = -1;

            if (!((PointerEventData)eventData).dragging)
            {
                if (DataCenter.GlobalMapModel.IsCellOpen(_cellDef.coords.x, _cellDef.coords.y))
                {
                    SetSelected();
                }
                else
                {
                    MapItemBase.ClearSelection();
                }
            }

            if (Clicked != null)
            {
                Vector2? coords = null;

                // Only cells without a model report their coordinates.
                if (_model == null)
                {
                    coords = new Vector2(_cellDef.coords.x, _cellDef.coords.y);
                }

                Clicked(coords);
            }
        }

        public void SetBubbleInteractable(bool value)
        {
            if (_menuManager != null)
            {
                _menuManager.SetBubbleInteractable(value);
            }
        }

        public void SetBubbleVisibleWithFade(bool visible)
        {
            if (_menuManager != null)
            {
                _menuManager.SetBubbleVisibleWithFade(visible);
            }
        }

        public bool NeedShowMissionBubble()
        {
            return DataCenter.Missions.CheckCompleteMissionConditionForStoryCell(_cellId);
        }

        /// <summary>
        /// Undoes the subscriptions from Init. The player-model handler is removed together with
        /// the model handlers because both are added in the model overload. Clicked is cleared so
        /// its listeners are dropped before base disposal.
        /// </summary>
        protected override void OnDispose()
        {
            if (_camera != null)
            {
                _camera.DragStarted -= OnCameraDragStarted;
            }

            if (_menuManager != null)
            {
                _menuManager.MenuStatusChanged -= MenuManagerOnMenuStatusChanged;
            }

            if (_model != null)
            {
                _model.RewardChanged -= OnRewardChanged;
                _model.PlayerIdChanged -= OnPlayerIdChanged;
                _model.TakeoverTimeChanged -= OnTakeoverTimeChanged;
                DataCenter.PlayerModel.NewResourceTypeAvailable -= OnNewResourceTypeAvailable;
            }

            Clicked = null;
            base.OnDispose();
        }
    }
}
