using System.Collections.Generic;
using Rambo.Common;
using Rambo.Gui.Canvases;
using UnityEngine;
using UnityEngine.Events;
using CameraType = Rambo.Common.CameraType;

namespace Rambo.Views.Behaviours
{
    /// <summary>
    /// The GUI of a map object on the dynamic canvas: it follows a point of the object on screen
    /// and scales with the camera's zoom, and it shows the object's menu while the object is
    /// selected. The subclasses give the camera, the canvas layers and what the menu is.
    /// </summary>
    public abstract class MapItemMenuManager : MonoBehaviour
    {
        protected CommonMapItemSettings _settings;
        protected DynamicCanvas _dynamicCanvas;
        protected Transform _followTransform;
        protected string _parentName;

        protected Vector3 _topGuiAnchor;
        protected Vector3 _bottomGuiAnchor;
        protected double _timer;

        protected bool _menuShown;
        protected bool _hidden;

        protected Renderer _renderer;
        protected bool _isRendererVisible = true;

        protected CameraManager _cameraManager;
        protected Camera _camera;
        private GameCamera _gameCamera;

        protected virtual CameraType CameraType
        {
            get { return CameraType.LocalIsland; }
        }

        /// <summary>
        /// The world point the GUI hangs on: the object's position.
        /// </summary>
        protected Vector3 FollowPoint
        {
            get { return _followTransform != null ? _followTransform.position : transform.position; }
        }

        public bool MenuShown
        {
            get { return _menuShown; }
        }

        public virtual void Init(CommonMapItemSettings settings, DynamicCanvas dynamicCanvas, Transform parent)
        {
            _settings = settings;
            _dynamicCanvas = dynamicCanvas;
            _followTransform = parent;
            _parentName = parent != null ? parent.name : name;
            ClearCameraCache();
            EnsureCamera();
        }

        public virtual void SetTopGuiAnchor(Vector3 topGuiAnchor)
        {
            _topGuiAnchor = topGuiAnchor;
        }

        public virtual void SetBottomGuiAnchor(Vector3 bottomGuiAnchor)
        {
            _bottomGuiAnchor = bottomGuiAnchor;
        }

        /// <summary>
        /// The end of the object's timer, for the menus that count down to it.
        /// </summary>
        public void SetTimerEnd(double timerEnd)
        {
            _timer = timerEnd;
        }

        public abstract void InitButtons(Dictionary<CanvasButtonType, UnityAction> entries);

        public abstract int ButtonsCount();

        public void ShowMenu(bool show)
        {
            _menuShown = show;
            UpdateShowMenu();
        }

        /// <summary>
        /// Hides all of the object's GUI, as while a map layout is previewed.
        /// </summary>
        public void SetHidden(bool hidden)
        {
            _hidden = hidden;
            SetVisible(!hidden);
        }

        protected virtual void SetVisible(bool enable)
        {
        }

        protected abstract void UpdateShowMenu();

        /// <summary>
        /// Places and scales the GUI for the current camera; runs every frame after the camera
        /// moved.
        /// </summary>
        protected abstract void UpdateView();

        /// <summary>
        /// The camera is looked up again on the next frame, as after the GUI moved to another
        /// container.
        /// </summary>
        public void ClearCameraCache()
        {
            _cameraManager = null;
            _camera = null;
            _gameCamera = null;
        }

        protected float GetUIScaleRatio()
        {
            return EnsureCamera() ? _gameCamera.GetUIScaleRatio(FollowPoint) : 1f;
        }

        protected bool EnsureCamera()
        {
            if (_camera != null)
            {
                return true;
            }

            _cameraManager = CameraManager.Instance;
            if (_cameraManager == null)
            {
                return false;
            }

            _gameCamera = _cameraManager.GetCamera(CameraType);
            if (_gameCamera == null)
            {
                return false;
            }

            _camera = _gameCamera.GetComponent<Camera>();
            return _camera != null;
        }

        protected RectTransform CreateContainer(string containerName, Transform parent)
        {
            var container = new GameObject(containerName, typeof(RectTransform));
            container.transform.InitializeParent(parent);
            var rect = (RectTransform)container.transform;
            rect.pivot = Vector2.one / 2;
            return rect;
        }

        protected void LateUpdate()
        {
            if (_hidden || !EnsureCamera())
            {
                return;
            }

            _isRendererVisible = _renderer == null || _renderer.isVisible;
            UpdateView();
        }

        public virtual void Dispose()
        {
            _menuShown = false;
            _settings = null;
            _followTransform = null;
            _renderer = null;
            ClearCameraCache();
        }
    }
}
