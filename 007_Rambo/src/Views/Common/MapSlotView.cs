/*
 * A building slot on the location map. Its shown prefab depends on whether the slot model is
 * available. Init subscribes to availability changes and applies the current state at once. It
 * waits for the level to load before placing the object at the slot position the level defines.
 * Prefabs load asynchronously through ResourceStorage, and a build tooltip appears once loading
 * finishes. Clicks go through SwitchState into OnClickHandler: an available slot opens the support
 * market, and an unavailable slot with a headquarters restriction shows an alert. OnDispose undoes
 * the subscriptions and any pending load.
 */
using System;
using System.Linq;
using Elravan.Common.Resources;
using Elravan.Gui;
using Elravan.Log;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Common;
using Rambo.Extension;
using Rambo.Gui.Canvases;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Behaviours;
using UnityEngine;

namespace Rambo.Views.Common
{
    public class MapSlotView : MapEffectsContainer
    {
        private IDataCenter _dataCenter;

        public event Action OnClick;
        /// <summary>
        /// Backs the base class's DataCenter with the instance passed to Init, so it is null until
        /// Init runs.
        /// </summary>
        protected override IDataCenter DataCenter
        {
            get { return _dataCenter; }

        }

        protected MapSlotModel _model;
        protected string _currentPrefabId;
        protected LocationView _locationView;
        protected IGuiManager _guiManager;
        protected LocationMapItemMenuManager _menuManager;

        /// <summary>
        /// _model must be set before OnAvailableChanged is called, because that handler reads
        /// _model.Def. The direct call applies the current state, since AvailableChanged only
        /// reports later changes.
        /// </summary>
        public virtual void Init(MapSlotModel model, IDataCenter dataCenter, IGuiManager guiManager)
        {
            _dataCenter = dataCenter;
            _locationView = dataCenter.LocationView;
            _guiManager = guiManager;

            _model = model;
            _model.AvailableChanged += OnAvailableChanged;
            OnAvailableChanged(_model.Available);

            // Without level data there is no slot position yet, so the object stays hidden until
            // LevelLoadDone fires.
            if (_locationView.LevelLocation == null)
            {
                gameObject.SetActive(false);
                _locationView.LevelLoadDone += OnLevelDataLoaded;
            }
            else
            {
                OnLevelDataLoaded();
            }
        }

        /// <summary>
        /// Removes itself from LevelLoadDone first, so it runs once per subscription. It is also
        /// called directly when the level is already loaded. A slot id the level does not define
        /// leaves the object hidden.
        /// </summary>
        void OnLevelDataLoaded()
        {
            _locationView.LevelLoadDone -= OnLevelDataLoaded;
            var slotPosition = _locationView.LevelLocation.GetSlotPosition(_model.Id);
            if (slotPosition == null)
            {
                Tracer.Log($"No slot defined for slot {_model.Id}, hiding slot object {gameObject.name}",
                    TagType.Rambo);
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
                gameObject.transform.position = slotPosition.position;
            }
        }

        /// <summary>
        /// Example: an available slot whose def has availablePrefabId "a" loads "a". If
        /// availability then changes and the other id is also "a", no reload happens and only the
        /// tooltip is refreshed, using whatever ViewData is found among the children (possibly
        /// none).
        /// </summary>
        protected void OnAvailableChanged(bool available)
        {
            var newPrefabId = available ? _model.Def.availablePrefabId : _model.Def.unavailablePrefabId;
            if (newPrefabId == _currentPrefabId)
            {
                TryShowTooltip(GetComponentInChildren<ViewData>());
                return;
            }

            // Drops any load still pending for the previous prefab before the new one starts.
            DisposeLoadingAsset();

            // An empty prefab id for this state clears _currentPrefabId, so switching
            // back to that prefab reloads it.
            if (String.IsNullOrEmpty(newPrefabId))
            {
                _currentPrefabId = null;
                return;
            }

            _currentPrefabId = newPrefabId;
            // The load result arrives later through OnObjectLoaded, which then shows the tooltip.
            _loadingAsset = ResourceStorage.Instance.Get<GameObject>(newPrefabId);
            _loadingAsset.GetAsset(OnObjectLoaded);
        }

        /// <summary>
        /// An available slot opens the support market on the first mapItems entry whose slotType
        /// equals this slot's def type; First throws if no entry matches. An unavailable slot shows
        /// an alert only when a headquarters restriction exists. The alert text receives index + 1,
        /// so an index of 2 is shown as 3.
        /// </summary>
        public virtual void OnClickHandler()
        {
            if (_model.Available)
            {
                _guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Screen)
                    .Init(MarketType.Support,
                        DataCenter.Defs.mapItems.First(item => item.Value.slotType == _model.Def.type).Key);
            }
            else
            {
                int index;
                if (_model.Def.restriction != null && _model.Def.restriction.HasHeadquartersRestriction(out index))
                {
                    _guiManager.ShowAlert("map_slot_unavailable_hint".Localize(index + 1));
                }
            }
        }

        /// <summary>
        /// Sealed, so subclasses change click behaviour through OnClickHandler. OnClick listeners
        /// run after that handler.
        /// </summary>
        public sealed override void SwitchState(bool clear = false)
        {
            OnClickHandler();
            if (OnClick != null)
            {
                OnClick();
            }
        }

        /// <summary>
        /// Unsubscribes from both events before nulling _model. Removing the LevelLoadDone handler
        /// is harmless when it was already removed.
        /// </summary>
        protected override void OnDispose()
        {
            DisposeLoadingAsset();
            _locationView.LevelLoadDone -= OnLevelDataLoaded;
            _model.AvailableChanged -= OnAvailableChanged;
            _model = null;

            if (_menuManager != null)
            {
                _menuManager.HideTooltip();
            }
            _menuManager = null;
            base.OnDispose();
        }

        private void DisposeLoadingAsset()
        {
            if (_loadingAsset != null)
            {
                _loadingAsset.Dispose();
                _loadingAsset = null;
            }
        }

        protected override void OnObjectLoaded(GameObject prefab)
        {
            base.OnObjectLoaded(prefab);
            TryShowTooltip(ViewData);
        }

        /// <summary>
        /// If the slot is unavailable, any tooltip is hidden. If this view already created a menu
        /// manager, the build tooltip is shown again. If some other LocationMapItemMenuManager is
        /// already on the object, nothing is done. Otherwise a manager is added, set up with this
        /// object's LocationMapItemSettings, and anchored to viewData's top anchor when viewData is
        /// present.
        /// </summary>
        protected virtual void TryShowTooltip(ViewData viewData)
        {
            if (!_model.Available)
            {
                if (_menuManager != null)
                {
                    _menuManager.HideTooltip();
                }
                return;
            }
            if (_menuManager != null)
            {
                _menuManager.ShowTooltip("build_tooltip".Localize());
                return;
            }
            if (GetComponent<LocationMapItemMenuManager>() != null)
            {
                return;
            }
            _menuManager = gameObject.AddComponent<LocationMapItemMenuManager>();
            _menuManager.Init(GetComponent<LocationMapItemSettings>(), DynamicCanvas.Instance, transform);
            _menuManager.ShowTooltip("build_tooltip".Localize());
            if (viewData != null)
            {
                _menuManager.SetTopGuiAnchor(viewData.TopGuiAnchor);
            }
        }

        public MapSlotModel GetModel()
        {
            return _model;
        }
    }
}
