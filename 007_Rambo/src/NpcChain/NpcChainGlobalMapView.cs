/*
 * Builds and tears down the npc chain global map for one chain slot. CreateView clears the
 * previous state, instantiates the map level once into a named scene container, and subscribes to
 * camera zoom changes. It then creates one item per cell of the chain's current stage, each placed
 * at its cell transform. Every created item counts down a load counter; when the counter reaches
 * zero, the connecting lines are drawn and the done callback fires once. Clear undoes the items,
 * the current-cell marker, the lines, the callback and the zoom subscription, so CreateView can be
 * called again on the same instance.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Rambo.Common;
using Elravan.Log;
using Rambo.Common;
using Rambo.Fx;
using Rambo.GlobalMap;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Services.ViewServices;
using lanvetor.rambo.defData;
using UnityEngine;

namespace Rambo.NpcChain
{
    public class NpcChainGlobalMapView
    {
        readonly IDataCenter _dataCenter;
        readonly ISharedLogic _sharedLogic;

        /// <summary>
        /// Name of the scene object that holds the map; it is located with GameObject.Find, so the
        /// object must exist in the loaded scene.
        /// </summary>
        const string _containerName = "NpcChainGlobalMap";
        const string _prefabName = "MillitaryBaseGlobalMap/MillitaryBaseGlobalMap";

        /// <summary>
        /// Created once by Init and kept across CreateView calls. FogData and SetEnabled both
        /// depend on it.
        /// </summary>
        NpcChainLevel _level;
        GameObject _globalMapContainer;

        GameCamera _npcChainGlobalCamera;

        Action _onDoneCallback;

        List<NpcChainItem> _npcChainItems;
        List<GameObject> _chainLines;

        GameObject _availableCellItem;
        string _chainSlotId;

        /// <summary>
        /// Number of item creations still to report. UpdateLoadingProgress decrements it and
        /// finishes the view when it reaches zero.
        /// </summary>
        int itemsToLoad;
        IGuiManager _guiManager;

        public NpcChainGlobalMapView(ISharedLogic sharedLogic, IDataCenter dataCenter, IGuiManager guiManager)
        {
            _guiManager = guiManager;
            _sharedLogic = sharedLogic;
            _dataCenter = dataCenter;
        }

        /// <summary>
        /// Reads the fog from the level, so it is only usable after CreateView has run Init.
        /// </summary>
        public FogData FogData { get { return _level.Fog; } }

        /// <summary>
        /// Destroys the item objects and the current-cell marker and clears the lines and callback.
        /// The level and its container are kept for reuse. Unsubscribing here, before CreateView
        /// subscribes again, keeps repeated CreateView calls from stacking zoom handlers.
        /// </summary>
        public void Clear()
        {
            if (_npcChainItems != null)
            {
                foreach (var item in _npcChainItems)
                {
                    UnityEngine.Object.Destroy(item.gameObject);
                }
                _npcChainItems.Clear();
                _npcChainItems = null;
            }
            
            if (_availableCellItem != null)
                UnityEngine.Object.Destroy(_availableCellItem);
            
            ClearChainLines();
            
            _onDoneCallback = null;
                 
            if (_npcChainGlobalCamera != null)
                _npcChainGlobalCamera.ZoomChanged -= UpdateUiOpacity;
        }

        private void ClearChainLines()
        {
            if (_chainLines != null)
            {
                foreach (var item in _chainLines)
                {
                    UnityEngine.Object.Destroy(item);
                }
                _chainLines.Clear();
                _chainLines = null;
            }
        }

        /// <summary>
        /// The item list is reset on every call. The prefab is only instantiated while _level is
        /// still null, so later calls reuse the same level, container and camera.
        /// </summary>
        private void Init()
        {
            _npcChainItems = new List<NpcChainItem>();
            
            if (_level != null)
                return;

            _globalMapContainer = GameObject.Find(_containerName);

            var prefab = Resources.Load<GameObject>(_prefabName);
            _level = prefab.InstantiateInParent<NpcChainLevel>(_globalMapContainer, false);
            
            // This fails when the instantiated prefab lacks an NpcChainLevel component.
            if (_level == null)
                throw new Exception("Error initializing clan global map. Object is null");

            _npcChainGlobalCamera = CameraManager.Instance.GetCamera(Rambo.Common.CameraType.NpcChainGlobalMap);
            // A freshly built map starts hidden. SetEnabled only acts here if the container is
            // currently active.
            SetEnabled(false);
        }

        public void SetEnabled(bool enabled)
        {
            // Does nothing before Init or when the container is already in the requested state, so
            // the level and opacity are only touched on a real change.
            if (_level == null || _globalMapContainer.activeSelf == enabled)
                return;

            _level.SetEnabled(enabled);
            _globalMapContainer.SetActive(enabled);
            UpdateUiOpacity();
        }

        public void CreateView(string chainSlotId, Action onDone)
        {
            Clear();
            _chainSlotId = chainSlotId;
            // The opened slot is recorded in the model before the view is built.
            _dataCenter.NpcChainsModel.LastOpenedNpcChainEventId = _chainSlotId;
            Init();
            
            if (_npcChainGlobalCamera != null)
                _npcChainGlobalCamera.ZoomChanged += UpdateUiOpacity;
            
            _onDoneCallback = onDone;

            var npcChainStage = _sharedLogic.Queries.NpcChain.GetCurrentStage(_chainSlotId);
            var chainDef = _sharedLogic.Defs.npcChains.chains[npcChainStage.chain];
            
            itemsToLoad = chainDef.Count;

            foreach (var id in chainDef.Keys)
            {
                // CreateNpcChainItem calls its callback synchronously, so all items are added, and
                // the lines and done callback have run, by the time this loop ends.
                CreateNpcChainItem(id, chainDef[id], _chainSlotId, _level.EnemyPlacement.GetCellTransform(chainDef[id].coords.x, chainDef[id].coords.y),
                    (item) =>
                    {
                        _npcChainItems.Add(item);
                        UpdateLoadingProgress();
                    });
            }
        }

        private void UpdateLoadingProgress()
        {
            itemsToLoad--;

            if (itemsToLoad <= 0)
            {
                UpdateChainLines();
                InvokeOnDoneCallback();
            }
        }

        private void UpdateChainLines()
        {
            ClearChainLines();
            _chainLines = new List<GameObject>();

            var npcChainStage = _sharedLogic.Queries.NpcChain.GetCurrentStage(_chainSlotId);
            var chainDef = _sharedLogic.Defs.npcChains.chains[npcChainStage.chain];
            
            var cellPoints = new List<Vector3>();
            var cellStates = new List<bool>();
            // The path starts at the parent cell transform of the first item, not at the item
            // itself.
            cellPoints.Add(_npcChainItems[0].transform.parent.position);
            cellStates.Add(_sharedLogic.Queries.NpcChain.IsCellComplete(_chainSlotId, _npcChainItems[0].ChainMapCellId.ToString()));
            
            for (int i = 0; i < _npcChainItems.Count; i++)
            {
                var cellDef = chainDef[_npcChainItems[i].ChainMapCellId];
                foreach (string j in cellDef.unlocks)
                {
                    // The parsed cell id is used directly as an index into _npcChainItems. This
                    // requires items to sit in the list at the position equal to their cell id.
                    var otherCellTransform = _npcChainItems[int.Parse(j)].transform.parent;
                    var otherIsCompleted = _sharedLogic.Queries.NpcChain.IsCellComplete(_chainSlotId, j);
                    cellPoints.Add(otherCellTransform.position);
                    cellStates.Add(otherIsCompleted);
                }
            }
            
            var bezierPath = new BezierPath();
            // Smooths a path through every cell point in visit order. Each unlock adds another
            // point, so a cell can appear more than once.
            bezierPath.Interpolate(cellPoints, 0.35f);
            var spline = bezierPath.GetDrawingPoints2();

            var cellIndex = 0; 
            var linePoints = new List<Vector3>();
            var isNightmareStarted = _sharedLogic.Queries.NpcChain.IsNightmareStarted(_chainSlotId);
            for (int i = 0; i < spline.Count; i++)
            {
                if (i == (spline.Count - 1) || spline[i] == cellPoints[cellIndex + 1])
                {
                    linePoints.Add(spline[i]);
                    var lineGo = _level.LinePrefab.InstantiateInParent(_level.EnemyPlacement.GetContainer(), false);
                    // All lines show as completed once the nightmare has started; otherwise each
                    // follows the completion of the cell at the start of its segment.
                    lineGo.GetComponent<LineEffect>().Init(linePoints, isNightmareStarted || cellStates[cellIndex]);
                    _chainLines.Add(lineGo);
                    linePoints.Clear();
                    cellIndex++;
                }
                // The boundary point is added again after the segment is closed, so the next line
                // begins exactly where the previous one ended.
                if (i != spline.Count - 1)
                {
                    linePoints.Add(spline[i]);    
                }
            }
        }

        private void CreateNpcChainItem(int itemId, NpcChainCell chainDataDef, string chainEventId, Transform position, Action<NpcChainItem> doneCallback)
        {
            var npcChainItem = _level.CreateItem(position);
            npcChainItem.Init(itemId, chainDataDef, chainEventId, _sharedLogic.Defs, _sharedLogic, _dataCenter, _guiManager);


            // Only the cell whose id matches the current cell id gets the available-cell marker,
            // parented under that cell's transform.
            var isCurrentCell = _sharedLogic.Queries.NpcChain.GetCurrentCellId(_chainSlotId) == itemId.ToString();
            if (isCurrentCell)
            {
                _availableCellItem = _level.AvailableCellPrefab.InstantiateInParent(position, false);
            }

            doneCallback(npcChainItem);
        }

        public void HighlightItem(int cellId, bool highlight)
        {
            // Finds the item by cell id and calls Highlight through the IHighlightable interface.
            var cell = _npcChainItems.Find((x) => x.ChainMapCellId == cellId);
            ((IHighlightable)cell).Highlight(highlight);
        }

        /// <summary>
        /// When no item matches the id, it logs an error and returns Vector3.zero instead of
        /// throwing.
        /// </summary>
        public Vector3 GetItemPosition(int cellId)
        {
            var cell = _npcChainItems.Find((x) => x.ChainMapCellId == cellId);

            if (cell != null)
            {
                return cell.transform.position;
            }

            Tracer.LogError(string.Format("GetItemPosition error. No npcCellItem view with id = {0}", cellId),
                TagType.GameGui);

            return Vector3.zero;
        }

        void UpdateUiOpacity()
        {
            var distanceNormalized = _npcChainGlobalCamera.GetDistanceNormalized();
            // Full opacity up to a normalized distance of 0.4; beyond that it is 0.8 minus the
            // distance, clamped to 0..1. Example: 0.3 gives 1, 0.6 gives 0.2, and 0.8 or more
            // gives 0.
            var opacity = Mathf.Clamp(distanceNormalized > 0.4f ? 0.8f - distanceNormalized : 1f, 0f, 1f);

            UpdateOpacity(opacity);
        }

        public void UpdateOpacity(float opacity)
        {
        }

        void InvokeOnDoneCallback()
        {
            if (_onDoneCallback != null)
            {
                _onDoneCallback();
                // Cleared after the call so the callback fires at most once per CreateView.
                _onDoneCallback = null;
            }
        }
    }
}
