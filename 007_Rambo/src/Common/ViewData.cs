/*
 * Holds view data for a map item on top of PreviewData: GUI anchors, shadow UV rectangles and a
 * list of effect links. SetTerrainType builds a ground-plane resource id from a pattern and the
 * item size. LoadTerrain then loads that resource asynchronously and instantiates it, and
 * UpdatePlane parents it, remaps its mesh UVs and sets a shader flag. Effect links become a lookup
 * by type on first use. Marker visibility set before a plane exists is remembered and applied when
 * the plane arrives. OnDestroy disposes a resource still loading and the battle audio.
 */
using System;
using System.Collections.Generic;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Battle.View;
using Rambo.Fx;
using Rambo.Models;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using UnityEngine;

namespace Rambo.Common
{
    public class ViewData : PreviewData
    {
        /// <summary>
        /// Both placeholders are replaced by SetTerrainType. For example, type "Grass" with size 2
        /// gives "GrassPlace2x2".
        /// </summary>
        [SerializeField] private string _planeIdBase = "{type}Place{size}x{size}";
        /// <summary>
        /// Read as a UV rectangle: x and y are the offset, and z and w scale the mesh's original
        /// UVs.
        /// </summary>
        [SerializeField] private Vector4 _shadowUV;
        [SerializeField] private Vector4 _shadowUVDestroyed;
        [SerializeField] private Vector3 _bottomGuiAnchor;
        [SerializeField] private Vector3 _topGuiAnchor;
        [SerializeField] private List<Effects.EffectLink> _effects;
        public BattleAudio BattleAudio;

        private string _groundPlaneId;

        private MapItemGroundBase _groundPlane;
        private bool _defaultUpgradableMarkerStatus;
        private Dictionary<EffectType, Effects.EffectLink> _links;
        private IResource<UnityEngine.Object> _resource;
        private MaterialPropertyBlock _propBlock;
        

        #region Properties

        /// <summary>
        /// Built on first access, so it also works if read before Start has run.
        /// </summary>
        public Dictionary<EffectType, Effects.EffectLink> Links
        {
            get
            {
                if (_links == null)
                    SetUpEffects();
                return _links;
            }
        }

        public GameObject GroundPlane { get { return _groundPlane != null ? _groundPlane.gameObject : null; } }

        public Vector3 BottomGuiAnchor
        {
            get { return _bottomGuiAnchor; }
        }

        public Vector3 TopGuiAnchor
        {
            get { return _topGuiAnchor; }
        }

        #endregion

        #region Public methods

        public void SetTerrainType(string type)
        {
            this._groundPlaneId = _planeIdBase.Replace("{type}", type);
            this._groundPlaneId = this._groundPlaneId.Replace("{size}", _size.ToString());
        }

        public void LoadTerrain(Action onLoaded)
        {
            // With no terrain type set, the callback still runs, so callers waiting on it go on.
            if (String.IsNullOrEmpty(_groundPlaneId))
            {
                if (onLoaded != null)
                    onLoaded();
                return;
            }

            // The handle is kept so OnDestroy can dispose of it if the object dies before the
            // asset arrives.
            _resource = ResourceStorage.Instance.Get<UnityEngine.Object>(_groundPlaneId);
            _resource.GetAsset((asset) =>
            {
                
                OnPlaneLoaded(asset);
                if (onLoaded != null)
                    onLoaded();
            });
        }

        private void Start()
        {
            if (_links == null)
                SetUpEffects();
        }

        private void OnDestroy()
        {
            if (_resource != null)
                _resource.Dispose();
            _resource = null;

            if (BattleAudio != null)
                BattleAudio.Dispose();
        }

        #endregion

        #region Private methods

        void SetUpEffects()
        {
            if (_links == null)
            {
                _links = new Dictionary<EffectType, Effects.EffectLink>();

                // When two entries share an effect type, the later one wins.
                foreach (var link in _effects)
                {
                    if (_links.ContainsKey(link.EffectType))
                        _links[link.EffectType] = link;
                    else
                        _links.Add(link.EffectType, link);
                }
                // The serialized list is replaced with an empty one once its entries are in the
                // lookup.
                _effects = new List<Effects.EffectLink>();
            }
        }

        public string GetPrefabName(EffectType effectType)
        {
            // Returns an empty string when no link exists for the type.
            if (Links.ContainsKey(effectType))
                return Links[effectType].EffectPrefabName.Name;

            return String.Empty;
        }

        void OnPlaneLoaded(UnityEngine.Object asset)
        {
            // Cleared on arrival, so OnDestroy will not dispose of a handle whose load has
            // finished.
            _resource = null;

            if (asset == null) return;

            // An asset that is not a GameObject gives null, and UpdatePlane then returns without
            // change.
            GameObject go = Instantiate(asset) as GameObject;
            UpdatePlane(go);
        }

        public void UpdatePlane(GameObject groundPlane, bool destroyed = false)
        {
            if (groundPlane == null) return;

            // The plane must carry MapItemGroundBase, because it is re-parented with zero local
            // offset under this object.
            _groundPlane = groundPlane.GetComponent<MapItemGroundBase>();
            _groundPlane.transform.parent = transform;
            _groundPlane.transform.localPosition = Vector3.zero;
            // Shadow UVs are remapped only for an intact plane; a destroyed plane instead switches
            // the shader to UV3.
            if (!destroyed)
                UpdatePlaneShadowUVs();
            CheckActivateUV3(destroyed);
            SetUpgradableMarkerVisible(_defaultUpgradableMarkerStatus);
            
        }

        private void CheckActivateUV3(bool activate)
        {
            // Writes _UsingUV3 as 1 for destroyed and 0 otherwise, on the first renderer found
            // under the plane.
            _propBlock = new MaterialPropertyBlock();
            var renderer = _groundPlane.GetComponentInChildren<Renderer>();
            if (renderer != null) {
                _propBlock.SetFloat("_UsingUV3", activate? 1: 0);
                renderer.SetPropertyBlock(_propBlock);
            }
      
        }

        void UpdatePlaneShadowUVs()
        {
            Renderer renderer = _groundPlane.GetComponentInChildren<Renderer>();
            if (renderer != null)
            {
                // Re-setting shadow and destroyed FX UV
                var meshFilter = renderer.GetComponent<MeshFilter>();
                // Unity's MeshFilter.mesh gives this filter its own mesh instance, so the remap
                // does not touch the shared mesh asset.
                Vector2[] shadowUVs = meshFilter.mesh.uv2;
                Vector2[] destroyedUVs = meshFilter.mesh.uv3;
                for (int i = 0; i < shadowUVs.Length; i++)
                {
                    // For example, with _shadowUV = (0.5, 0, 0.5, 1), u = 1 maps to 0.5 + 1 × 0.5
                    // = 1.0, and u = 0 maps to 0.5.
                    shadowUVs[i] = new Vector2(_shadowUV.x + shadowUVs[i].x * _shadowUV.z,
                                               _shadowUV.y + shadowUVs[i].y * _shadowUV.w);
                }
                meshFilter.mesh.uv2 = shadowUVs;

                for (int i = 0; i < destroyedUVs.Length; i++)
                {
                    destroyedUVs[i] = new Vector2(_shadowUVDestroyed.x + destroyedUVs[i].x * _shadowUVDestroyed.z,
                                                  _shadowUVDestroyed.y + destroyedUVs[i].y * _shadowUVDestroyed.w);
                }
                meshFilter.mesh.uv3 = destroyedUVs;
            }
        }

        public void SetUpgradableMarkerVisible(bool visible)
        {
            // With no plane yet, the value is stored and applied by UpdatePlane.
            if (_groundPlane != null)
                _groundPlane.SetUpgradableMarkerVisible(visible);
            else
                _defaultUpgradableMarkerStatus = visible;
        }

        #endregion
    }
}
