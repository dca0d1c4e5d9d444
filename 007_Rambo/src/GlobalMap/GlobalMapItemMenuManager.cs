/*
 * Keeps a global-map cell's UI overlays on screen: a persistent bubble and an on-demand popup
 * menu. Both are instantiated into DynamicCanvas containers and placed by projecting the cell's
 * world point through the camera manager. UpdateShowMenu switches between them: it creates the
 * popup through an IPopupInitializer when the menu opens, destroys it when it closes, and hides
 * the bubble meanwhile. UpdateView moves and rescales both, and the _inited and _oldScale fields
 * carry state between its calls so the bubble's scale is reapplied only after a setup call or a UI
 * scale change. Setup must supply the initializer before any popup can appear, and SetParent
 * supplies the object whose MeshRenderer decides when the bubble is hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Log;
using Elravan.Resources;
using Elravan.SharedLogic;
using Rambo.Common;
using Rambo.Gui.Canvases;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Views.Behaviours;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using CameraType = Rambo.Common.CameraType;

namespace Rambo.GlobalMap
{
    public class GlobalMapItemMenuManager : MapItemMenuManager
    {
        /// <summary>
        /// Raised from UpdateShowMenu with the new shown state, but only once button entries have
        /// been supplied through InitButtons.
        /// </summary>
        public event Action<bool> MenuStatusChanged;

        protected GlobalItemPopupBase _popup;

        protected string _name;
        protected int _attackCost;
        protected PlayerResources _rewards;

        protected IPopupInitializer _initializer;
        protected GlobalItemBubble _bubble;
        protected RectTransform _bubbleTransform;

        protected Dictionary<CanvasButtonType, UnityAction> _popupEntries;
        protected GameObject _parent;
        protected bool _inited;
        /// <summary>
        /// World point the bubble follows, cached as FollowPoint plus the top anchor at the moment
        /// SetTopGuiAnchor runs.
        /// </summary>
        protected Vector3 _bubblePoint;

        /// <summary>
        /// Cast with as, so this yields null if the base settings belong to another settings type.
        /// </summary>
        protected GlobalMapItemSettings Settings
        {
            get { return _settings as GlobalMapItemSettings; }
        }

        protected override CameraType CameraType
        {
            get { return CameraType.GlobalMap; }
        }

        public virtual void Setup(IPopupInitializer initializer)
        {
            _initializer = initializer;
        }

        public void SetParent(GameObject parent)
        {
            _parent = parent;
        }

        public override void SetTopGuiAnchor(Vector3 topGuiAnchor)
        {
            base.SetTopGuiAnchor(topGuiAnchor);
            _bubblePoint = FollowPoint + _topGuiAnchor;
        }

        /// <summary>
        /// Stores the buttons for later popups. A popup that already exists is rebuilt right away
        /// so it shows the new entries; otherwise the entries are used the next time the menu
        /// opens.
        /// </summary>
        public override void InitButtons(Dictionary<CanvasButtonType, UnityAction> entries)
        {
            _popupEntries = entries;
            if (_popup != null)
            {
                CreatePopup();
            }
        }

        /// <summary>
        /// The bubble, once created, follows the same visibility as the base item.
        /// </summary>
        protected override void SetVisible(bool enable)
        {
            base.SetVisible(enable);

            if (_bubble != null)
            {
                _bubble.gameObject.SetActive(enable);
            }
        }

        public override int ButtonsCount()
        {
            return _popupEntries.Count;
        }

        private void CreatePopup()
        {
            // Any previous instance is destroyed first, so repeated opens or InitButtons calls
            // leave a single popup.
            if(_popup != null)
            {
                _popup.Destroy();
            }
            

            // A missing initializer, as for a view without a model, means no popup is built.
            if (_initializer == null || !_initializer.IsReadyToBeCreated)
            {
                return;
            }

            var popupPrefab = ResourceStorage.Instance.Get<GameObject>(_initializer.PrefabId);
            var popupObject = popupPrefab.Asset.InstantiateInParent(_dynamicCanvas.GlobalTemporaryContainer, false);

            // Unity gives instantiated copies a (Clone) suffix, and resetting the name keeps the
            // prefab's own name.
            popupObject.name = popupPrefab.Asset.name;

            _popup = popupObject.GetComponent<GlobalItemPopupBase>();
            _popup.SetCanvasSize(DynamicCanvas.Instance.CanvasRect.size);

            // The initializer fills the popup's content and anchors. The position update and the
            // scale pass, using the last applied scale, then place the popup over the cell.
            _initializer.Init(popupObject, FollowPoint, _topGuiAnchor, _bottomGuiAnchor, _popupEntries, _timer);
            _popup.UpdatePosition();
            UpdateTemporaryContainer(_oldScale);
        }

        public void DestroyPopup()
        {
            if (_popup != null)
            {
                _popup.Destroy();
                _popup = null;
            }
        }

        /// <summary>
        /// Acts on the base's _menuShown flag: the popup exists only while the menu is shown.
        /// </summary>
        protected override void UpdateShowMenu()
        {
            if (_menuShown)
            {
                CreatePopup();
            }
            else
            {
                DestroyPopup();
            }

            if (_popupEntries != null && MenuStatusChanged != null)
            {
                MenuStatusChanged(_menuShown);
            }

            if(_bubble != null)
            {
                // The bubble is hidden while the popup is open and shown again when it closes.
                _bubble.gameObject.SetActive(!_menuShown);
            }
            // Clearing _inited makes the next UpdatePersistentContainer reapply the bubble's
            // scale.
            _inited = false;
        }

        /// <summary>
        /// Last UI scale applied to the bubble. A value of -1 marks it as shrunk or not yet
        /// applied, which forces a rescale once any real scale arrives.
        /// </summary>
        protected float _oldScale = -1f;

        /// <summary>
        /// Used for opened cells: makes sure the bubble exists, fills it from the cell model,
        /// re-sorts all bubbles and refreshes the view at once.
        /// </summary>
        public void SetupBubble(GlobalMapItem cell, bool isEnemy, Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks)
        {
            EnsureBubbleCreated();
            _bubble.Init(cell, isEnemy, callbacks);
            _inited = false;

            SortGlobalMapBubbles();
            UpdateView();
        }

        /// <summary>
        /// Used for cells without a model: fills the bubble from the view and an optional level.
        /// Unlike the other overload, it leaves positioning to the next UpdateView.
        /// </summary>
        public void SetupBubble(GlobalMapItemView cellView, int? level, Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks)
        {
            EnsureBubbleCreated();

            _bubble.Init(cellView, level, callbacks);
            _inited = false;
            
            SortGlobalMapBubbles();
        }

        public virtual GlobalItemBubble GetBubble()
        {
            EnsureBubbleCreated();
            // Callers may reinitialize the returned bubble, so the next view update reapplies its
            // scale.
            _inited = false;
            return _bubble;
        }

        private void EnsureBubbleCreated()
        {
            if (_bubble == null)
            {
                // Created lazily in the container that GetPersistentContainer returns.
                _bubble = Settings.BubblePrefab.InstantiateInParent<GlobalItemBubble>(GetPersistentContainer(), false);

                _bubbleTransform = (RectTransform) _bubble.transform;
                _bubble.transform.SetAsLastSibling();
            }
        }

        /// <summary>
        /// Reorders every bubble in the global persistent container by the sum of its cell
        /// coordinates, and a missing coordinate counts as 1. Each bubble is moved to the end in
        /// ascending order, so later siblings draw on top. For example, bubbles at (1,1), at (2,3)
        /// and one with no coordinates end up ordered as: none (1), then (1,1) with sum 2, then
        /// (2,3) with sum 5, which draws above the others.
        /// </summary>
        private void SortGlobalMapBubbles()
        {
            var container = DynamicCanvas.Instance.GlobalPersistentContainer;

            List<GlobalItemBubble> listTransforms = new List<GlobalItemBubble>();

            container.GetChildren(
                z=>
                {
                    return z.GetComponent<GlobalItemBubble>() != null;
                },
                o =>
                {
                    listTransforms.Add(o.GetComponent<GlobalItemBubble>());
                });

            listTransforms.OrderBy(z=>z.CellCoords!=null?z.CellCoords.Value.x + z.CellCoords.Value.y:1).ForEach(z=>
            {
                z.gameObject.transform.SetAsLastSibling();

            });
            listTransforms.Clear();
        }

        protected override void UpdateView()
        {
            // Both containers use the same UI scale ratio from the base class.
            var scale = GetUIScaleRatio();
            UpdatePersistentContainer(scale);
            UpdateTemporaryContainer(scale);
        }

        /// <summary>
        /// Keeps the popup over the cell's follow point on the canvas and scales it with the UI.
        /// </summary>
        protected void UpdateTemporaryContainer(float scale)
        {
            if (_popup != null)
            {
                var rt = (RectTransform)_popup.transform;
                rt.anchoredPosition = _cameraManager.GetCanvasPosition(_camera, FollowPoint);
                rt.localScale = Vector3.one * scale;

                _popup.UpdatePosition();
            }
        }

        protected virtual void UpdatePersistentContainer(float scale)
        {
            // The MeshRenderer is looked up once from the parent and cached; it decides whether
            // the bubble should be hidden.
            if(_renderer == null && _parent!=null)
            {
                _renderer = _parent.GetComponentInChildren<MeshRenderer>();
            }


            bool isVisible = _bubble != null && _bubble.Visible;

            if (isVisible)
            {
                // Once initialized, a bubble whose cell renderer is not visible is shrunk to 1%
                // scale instead of being deactivated, and positioning stops.
                if(_renderer!=null && !_isRendererVisible && _inited)
                {
                    if (_oldScale > 0.0f)
                    {
                        // Resetting to -1 makes this shrink happen only once. It also lets the
                        // scale check below restore full size when the renderer is visible again:
                        // for example, -1 against 1.0 differs by 2.
                        _oldScale = -1.0f;
                        _bubbleTransform.localScale = Vector3.one * 0.01f;
                    }
                    
                    return;
                }

                _bubbleTransform.anchoredPosition = _cameraManager.GetCanvasPosition(_camera, _bubblePoint);
            }

            // The bubble is rescaled only after a setup call cleared _inited or when the scale
            // moved by more than 0.001, so the transform is not touched on every update.
            if (!_inited || Math.Abs(_oldScale - scale) > 0.001)
            {
                _inited = true;
                _oldScale = scale;

                if (isVisible)
                {
                    _bubbleTransform.localScale = Vector3.one * scale;
                }
            }
        }

        /// <summary>
        /// Tears down the owned UI. Coroutines stop first, then the popup and bubble objects are
        /// destroyed and the references dropped, so later calls find nothing to update.
        /// </summary>
        public override void Dispose()
        {
            StopAllCoroutines();

            base.Dispose();

            if (_popup != null)
            {
                _popup.Destroy();
                _popup = null;
            }

            if (_bubble != null)
            {
                Destroy(_bubble.gameObject);
                _bubble = null;
                _bubbleTransform = null;
            }

            if(_popupEntries != null)
            {
                _popupEntries.Clear();
                _popupEntries = null;
            }

            _cameraManager = null;
            _camera = null; 

            _parent = null;

        }

        /// <summary>
        /// Overridable container that receives the bubble when it is created.
        /// </summary>
        protected virtual RectTransform GetPersistentContainer()
        {
            return _dynamicCanvas.GlobalPersistentContainer;
        }

        public void SetBubbleInteractable(bool value)
        {
            if (_bubble != null)
            {
                _bubble.SetInteractable(value);
            }
        }

        public void SetBubbleVisibleWithFade(bool visible)
        {
            if (_bubble != null)
            {
                _bubble.SetVisibleWithFade(visible);
            }
        }
    }
}
