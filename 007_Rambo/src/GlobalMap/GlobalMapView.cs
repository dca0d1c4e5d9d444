using System;
using System.Collections.Generic;
using Assets.Scripts.Rambo.Common;
using Elravan.Common;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.GlobalMap
{
    /// <summary>
    /// The player's global map: one view per cell of the map defs, on the cell's anchor in the
    /// scene's global map object. An open cell gets the view of its kind over its model; the
    /// others show from their def. Views follow the model as cells open, change hands or close.
    /// </summary>
    public class GlobalMapView : IContainerDependent
    {
        /// <summary>
        /// Spacing of the cells whose anchor the scene lacks; they are placed on this grid by their
        /// coordinates.
        /// </summary>
        private const float CellSize = 10f;

        private readonly IDataCenter _dataCenter;
        private readonly IGuiManager _guiManager;
        private readonly ITickScheduler _tickScheduler;
        private readonly Dictionary<string, GlobalMapItemView> _views = new Dictionary<string, GlobalMapItemView>();

        private IServiceContainer _container;
        private GlobalViewFactory _factory;
        private GameObject _globalMap;
        private Dictionary<string, Transform> _anchors;

        public GlobalMapView(IDataCenter dataCenter, IGuiManager guiManager, ITickScheduler tickScheduler)
        {
            _dataCenter = dataCenter;
            _guiManager = guiManager;
            _tickScheduler = tickScheduler;
            dataCenter.ShareContainer(this);
        }

        public event Action Initialized;

        /// <summary>
        /// The fog of the global map level; null when the scene has none.
        /// </summary>
        public FogData FogData { get; private set; }

        private ISharedLogic Logic
        {
            get { return _container.Use<ISharedLogic>(); }
        }

        private GlobalMapModel Model
        {
            get { return _dataCenter.GlobalMapModel; }
        }

        /// <summary>
        /// Takes the scene's map, hidden at first, and raises Initialized; the cells' views are built when
        /// the model has the open cells (the world's state comes later in the start).
        /// </summary>
        public void Init(GameObject globalMap)
        {
            _globalMap = globalMap;
            FogData = globalMap.GetComponentInChildren<FogData>(true);
            _factory = new GlobalViewFactory(Logic, _dataCenter, _guiManager, _tickScheduler);

            _anchors = new Dictionary<string, Transform>();
            foreach (var child in globalMap.GetComponentsInChildren<Transform>(true))
                _anchors[child.name] = child;

            // The model sends this again each time the data is loaded anew; the views are built
            // again then.
            Model.GlobalMapInitialized += OnModelInitialized;
            if (Model.Initialized)
                OnModelInitialized();

            _globalMap.SetActive(false);
            if (Initialized != null)
                Initialized();
        }

        private void OnModelInitialized()
        {
            // The cells' views take the home map's terrain; at the start the home map gets its
            // location after the global map's data, so the views wait for its items.
            if (_dataCenter.MapModel.GetLocation() == null)
            {
                _dataCenter.MapModel.OnMapItemsInited += OnHomeMapItemsInited;
                return;
            }

            // Removing before adding keeps one subscription across rebuilds.
            Model.MapItemCreated -= OnMapItemCreated;
            Model.MapItemCreated += OnMapItemCreated;
            Model.MapItemDestroyed -= OnMapItemDestroyed;
            Model.MapItemDestroyed += OnMapItemDestroyed;
            Model.MapItemOwnerChanged -= OnMapItemOwnerChanged;
            Model.MapItemOwnerChanged += OnMapItemOwnerChanged;

            Clear();
            foreach (var cellId in Logic.Defs.globalMap.cells.Keys)
                CreateView(cellId);
        }

        private void OnHomeMapItemsInited()
        {
            _dataCenter.MapModel.OnMapItemsInited -= OnHomeMapItemsInited;
            OnModelInitialized();
        }

        private void OnMapItemCreated(GlobalMapItem item)
        {
            CreateView(item.CellId);
        }

        private void OnMapItemDestroyed(string cellId)
        {
            CreateView(cellId);
        }

        /// <summary>
        /// A cell the player has taken plays its effect when the map is next shown.
        /// </summary>
        private void OnMapItemOwnerChanged(string cellId, string ownerId)
        {
            GlobalMapItemView view;
            if (ownerId == _dataCenter.PlayerModel.PlayerId && _views.TryGetValue(cellId, out view))
                view.IsQueuedToPlayEffect = true;
        }

        /// <summary>
        /// A cell's earlier view goes with its object, so a view never outlives the model it shows.
        /// </summary>
        private void CreateView(string cellId)
        {
            DestroyView(cellId);

            var holder = new GameObject(cellId);
            holder.transform.SetParent(GetAnchor(cellId), false);
            _views[cellId] = _factory.Create(holder, cellId, Model.GetOpenCell(cellId));
        }

        private void DestroyView(string cellId)
        {
            GlobalMapItemView view;
            if (!_views.TryGetValue(cellId, out view))
                return;

            _views.Remove(cellId);
            if (view != null)
                UnityEngine.Object.Destroy(view.gameObject);
        }

        /// <summary>
        /// The scene's anchor "Cell (x, y)"; a cell the scene has no anchor for gets one on the
        /// grid.
        /// </summary>
        private Transform GetAnchor(string cellId)
        {
            var coords = Logic.Defs.globalMap.cells[cellId].coords;
            var name = "Cell (" + coords.x + ", " + coords.y + ")";
            Transform anchor;
            if (_anchors.TryGetValue(name, out anchor))
                return anchor;

            anchor = new GameObject(name).transform;
            anchor.SetParent(_globalMap.transform, false);
            anchor.localPosition = new Vector3(coords.x * CellSize, 0f, coords.y * CellSize);
            _anchors[name] = anchor;
            return anchor;
        }

        /// <summary>
        /// Does nothing before Init, or when the map is already in the requested state. Showing
        /// the map makes its fog the current one.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            if (_globalMap == null || _globalMap.activeSelf == enabled)
                return;

            _globalMap.SetActive(enabled);
            if (enabled && FogData != null)
                FogData.Initialize();
        }

        /// <summary>
        /// Plays the effects the views have queued, each once.
        /// </summary>
        public void PlayEffects()
        {
            foreach (var view in _views.Values)
            {
                if (view.IsQueuedToPlayEffect)
                    view.PlayEffect();
            }
        }

        /// <summary>
        /// Deselects the selected map object. When the map is left for another place, resetBubbles
        /// lets every bubble take taps again, whatever a tutorial step had locked.
        /// </summary>
        public void ClearSelection(bool resetBubbles)
        {
            MapItemBase.ClearSelection();
            if (resetBubbles)
                SetBubblesInteractable(true);
        }

        public void SetBubblesInteractable(bool value)
        {
            foreach (var view in _views.Values)
                view.SetBubbleInteractable(value);
        }

        /// <summary>
        /// Lets only the given cell's bubble take taps, as a tutorial step points at it.
        /// </summary>
        public void SetBubbleInteractable(string cellId)
        {
            foreach (var pair in _views)
                pair.Value.SetBubbleInteractable(pair.Key == cellId);
        }

        public Vector3 GetCellPosition(string cellId)
        {
            return _views[cellId].transform.position;
        }

        public void Clear()
        {
            foreach (var cellId in new List<string>(_views.Keys))
                DestroyView(cellId);
        }

        void IContainerDependent.SetContainer(IServiceContainer container)
        {
            _container = container;
        }

        void IContainerDependent.ShareContainer(IContainerDependent to)
        {
            to.SetContainer(_container);
        }

        void IContainerDependent.OnContainerSet()
        {
        }
    }
}
