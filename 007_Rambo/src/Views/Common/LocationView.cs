/*
 * Keeps one loaded level-location instance in step with the map model's current location. Init
 * subscribes to the model's LocationChanged. On each change the deploy edges are recomputed, and
 * then either only the locked-area slot is moved, or the current instance is destroyed and a new
 * one is loaded asynchronously through ViewLocationLoader. LocationLoaded stores the new instance,
 * sets up its grid, camera and sporting boat, sets Loaded and raises LevelLoadDone. Transport
 * paths are looked up among the instance's children and cached per type until the instance is
 * removed, and Dispose unsubscribes and destroys the instance.
 */
using System;
using System.Collections.Generic;
using Elravan.Resources;
using Rambo.Common;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using lanvetor.rambo.vector;
using UnityEngine;
using CameraType = Rambo.Common.CameraType;

namespace Rambo.Views.Common
{
    public class LocationView : IDisposable
    {
        private MapLocationInfo _locationInfo;
        private Grid _grid;
        private Dictionary<Type, TransportPath> _pathes;
        private readonly MapModel _model;
        private IGuiManager _guiManger;
        private bool _isEnabled = true;

        public string PrefabId
        {
            get { return _locationInfo != null ? _locationInfo.PrefabId : null; }
        }

        public bool Loaded { get; private set; }

        public LevelLocation LevelLocation { get; private set; }
        public LocationMode LocationMode { get; private set; }

        public Vector3 LeftDeployEdge { get; private set; }
        public Vector3 RightDeployEdge { get; private set; }

        public SportingBoat SportingBoat
        {
            get { return LevelLocation != null ? LevelLocation.SportingBoat : null; }
        }

        public LocationView(MapModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }
            _model = model;
        }

        public void Init(IDataCenter dataCenter, IGuiManager guiManger)
        {
            _guiManger = guiManger;
            LocationMode = LocationMode.Normal;
            _model.LocationChanged += LocationChanged;
        }

        /// <summary>
        /// Needs a loaded location: LevelLocation is set only by LocationLoaded and is nulled by
        /// TryRemoveCurrentLocation.
        /// </summary>
        public void Initialize()
        {
            LevelLocation.Initialize();
        }

        public void SetLocationMode(LocationMode mode, Vector3 centerPoint)
        {
            LocationMode = mode;
            // The grid is shown only in Constructing and Moving modes. Its bounds and center are
            // refreshed on every mode change, so a grid with a stale build area is never shown.
            var showGrid = mode == LocationMode.Constructing || mode == LocationMode.Moving;
            if (_grid != null)
            {
                _grid.SetBounds(_model.GetBuildLocationBounds());
                _grid.Show(showGrid);
                _grid.SetCenterPoint(centerPoint, _model.GetBitmap());
            }
            if (LocationModeChanged != null)
            {
                LocationModeChanged(mode, centerPoint);
            }
        }

        private void LocationChanged(MapLocationInfo locationInfo, bool reloadMainPrefab)
        {
            _locationInfo = locationInfo;
            UpdateDeployEdges(locationInfo.Deploy);

            // Without a prefab reload the instance stays as it is and only the locked-area slot
            // follows the new build bounds.
            if (!reloadMainPrefab)
            {
                UpdateLockedArea();
                return;
            }

            // The old instance is destroyed before the new load starts, and Loaded stays false
            // until LocationLoaded runs. This look point is temporary, because LocationLoaded
            // resets it to the center of the build bounds.
            TryRemoveCurrentLocation();
            CameraManager.Instance.SetStartLookPoint(CameraType.LocalIsland, _model.GetCenterPoint());
            Loaded = false;

            var loader = new ViewLocationLoader(locationInfo);
            loader.Load(LocationLoaded);
        }

        private void UpdateLockedArea()
        {
            if (LevelLocation == null)
            {
                return;
            }

            var lockedArea = LevelLocation.GetSlotPosition("lockedArea");
            if (lockedArea != null)
            {
                // В этом месте расположен блок locked area. Перемещаем его за габариты локации
                lockedArea.position = new Vector3(_model.GetBuildLocationBounds().min.x, 0, 0);
            }
        }

        /// <summary>
        /// Picks two extreme deploy sites. Left has the smallest y, with ties going to the largest
        /// x. Right has the smallest x, with ties going to the largest y. Both start from sentinels
        /// that any site beats, and they keep those sentinels when deploy has no sites. For
        /// example, sites (2,5), (4,5) and (1,7) give Left (4,0,5), because (4,5) ties (2,5) on y
        /// and has the larger x, and Right (1,0,7).
        /// </summary>
        private void UpdateDeployEdges(Vector[][] deploy)
        {
            LeftDeployEdge = new Vector3(float.MinValue, 0, float.MaxValue);
            RightDeployEdge = new Vector3(float.MaxValue, 0, float.MinValue);
            foreach (var line in deploy)
            {
                foreach (var site in line)
                {
                    // A y smaller by more than float.Epsilon wins outright. A y equal within
                    // epsilon wins only with a larger x.
                    if (LeftDeployEdge.z - site.y > float.Epsilon || 
                        Mathf.Abs(LeftDeployEdge.z - site.y) < float.Epsilon && LeftDeployEdge.x < site.x)
                    {
                        LeftDeployEdge = new Vector3((float)site.x, 0, (float)site.y);
                    }
                    if (RightDeployEdge.x - site.x > float.Epsilon ||
                        Mathf.Abs(RightDeployEdge.x - site.x) < float.Epsilon && RightDeployEdge.z < site.y)
                    {
                        RightDeployEdge = new Vector3((float)site.x, 0, (float)site.y);
                    }
                }
            }
        }

        public TransportPath GetTransportPath<T>() where T : TransportPath
        {
            if (_pathes == null)
            {
                _pathes = new Dictionary<Type, TransportPath>();
            }

            var t = typeof (T);

            // Only found paths are cached, so a type with no component is searched again on every
            // call. The search includes inactive children, and LevelLocation must be loaded for an
            // uncached type.
            if (!_pathes.ContainsKey(t))
            {
                var path = LevelLocation.GetComponentInChildren<T>(true);
                if (path != null)
                {
                    _pathes.Add(t, path);
                }
            }
            TransportPath result;
            return _pathes.TryGetValue(t, out result) ? result : null;
        }

        private void LocationLoaded(LevelLocation levelLocation)
        {
            // A failed load returns without setting Loaded and without raising LevelLoadDone.
            if (levelLocation == null)
            {
                return;
            }
            LevelLocation = levelLocation;
            _grid = levelLocation.Grid;
            var bounds = _model.GetBuildLocationBounds();
            if (_grid != null)
            {
                _grid.SetBounds(bounds);
                // The grid starts hidden and is shown later by SetLocationMode.
                _grid.Show(false);
            }
            CameraManager.Instance.GetCamera(CameraType.LocalIsland).SetStartLookPoint(bounds.center);

            if (SportingBoat != null)
            {
                SportingBoat.Init(_guiManger);
            }

            // The locked area is placed only once the instance exists, so the early call from
            // LocationChanged is a no-op during a reload.
            UpdateLockedArea();
            Loaded = true;

            if (LevelLoadDone != null)
            {
                LevelLoadDone();
            }
        }

        public event Action LevelLoadDone;

        public event Action<LocationMode, Vector3> LocationModeChanged;

        public void Dispose()
        {
            _model.LocationChanged -= LocationChanged;
            // The boat comes from LevelLocation, so it must be disposed before
            // TryRemoveCurrentLocation clears that property.
            if (SportingBoat != null)
            {
                SportingBoat.Dispose();
            }

            _pathes = null;
            LevelLoadDone = null;
            TryRemoveCurrentLocation();
        }

        private void TryRemoveCurrentLocation()
        {
            if (LevelLocation == null)
            {
                return;
            }
            UnityEngine.Object.Destroy(LevelLocation.gameObject);
            LevelLocation = null;
            // The cached paths belong to the destroyed instance and are dropped with it.
            _pathes = null;
        }

        public void SetEnabled(bool enabled)
        {
            // _isEnabled starts true, so repeated calls with the same value leave the instance and
            // obstacles alone.
            if (_isEnabled == enabled)
            {
                return;
            }
            _isEnabled = enabled;
            if (LevelLocation != null)
            {
                LevelLocation.gameObject.SetActive(enabled);
            }
            GameObjectManager.Instance.SetEnabled(GoType.Obstacles, enabled);
        }
    }

}
