/*
 * Base for map objects that hold an instantiated prefab and attach effects at points that prefab
 * defines. OnObjectLoaded replaces the held object, picks up its RenderHelper and runs
 * InitViewData. InitViewData copies the prefab's ViewData effect points into _effectPoint, then
 * replays effect requests and callbacks that were waiting for ViewData. CreateEffect and
 * DestroyEffect go through the effects controller from DataCenter.MapView. Effect requests are
 * deferred by type while ViewData or the effect's prefab name is missing. Highlighting drives the
 * RenderHelper, with an optional coroutine timer. OnDispose destroys effects at every known point
 * and releases the resource handles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Elravan.Common.Resources;
using Elravan.Log;
using Elravan.Resources;
using Rambo.Common;
using Rambo.Fx;
using Rambo.Services.ModelServices;
using Rambo.Views.Behaviours;
using UnityEngine;

namespace Rambo.Views.Common
{
    public class MapEffectsContainer : EventProvider, IEffectDataProvider, IHighlightable
    {
        /// <summary>
        /// Callbacks that need ViewData. They run once when InitViewData succeeds and are then
        /// cleared.
        /// </summary>
        private event Action OnViewDataInited;

        /// <summary>
        /// Keyed by effect type, so a second deferred request for the same type replaces the first
        /// callback.
        /// </summary>
        private readonly Dictionary<EffectType, Action<GameObject>> _deferredEffects = new Dictionary<EffectType, Action<GameObject>>();

        protected RenderHelper _renderHelper;
        protected GameObject _mapObject;
        protected IResource<GameObject> _loadingAsset;
        protected IResource<GameObject> _loadingPreloadAsset;
        protected Dictionary<EffectType, GameObject> _effectPoint = new Dictionary<EffectType, GameObject>();

        private IEnumerator _highlightCoroutine;
        private IResource<GameObject> _loadingExtraObject;
        protected GameObject _extraObject;

        /// <summary>
        /// Null in this class. CreateEffect and DestroyEffect read DataCenter.MapView from it, so a
        /// subclass that uses them needs this to return a data center whose MapView is set.
        /// </summary>
        protected virtual IDataCenter DataCenter
        {
            get { return null; }
        }

        public ViewData ViewData { get; protected set; }

        protected virtual void InitViewData()
        {
            var viewData = _mapObject.GetComponentInChildren<ViewData>(true);
            if (viewData != null)
            {
                if (DataCenter != null)
                {
                    viewData.SetTerrainType(DataCenter.MapModel.GetTerrainType());
                }

                // A link whose type already has a point moves that existing object to the new
                // position and keeps it. A new point is adopted and reparented under this
                // transform. Links without an EffectPoint are skipped.
                foreach (var link in viewData.Links)
                {
                    if (_effectPoint.ContainsKey(link.Key) && link.Value.EffectPoint != null)
                    {
                        _effectPoint[link.Key].transform.position = link.Value.EffectPoint.transform.position;
                    }
                    else if (link.Value.EffectPoint != null)
                    {
                        _effectPoint.Add(link.Key, link.Value.EffectPoint);
                        _effectPoint[link.Key].transform.parent = transform;
                    }
                }
                ViewData = viewData;

                if (_deferredEffects.Count > 0)
                {
                    // The queue is copied because CreateEffect can write back into
                    // _deferredEffects while this loop runs. Each entry is dequeued before it is
                    // retried, and CreateEffect queues it again if it is still unresolved.
                    var newDelayed = new Dictionary<EffectType, Action<GameObject>>(_deferredEffects);
                    foreach (var effect in newDelayed)
                    {
                        _deferredEffects.Remove(effect.Key);
                        CreateEffect(effect.Key, effect.Value);
                    }
                }

                if (OnViewDataInited != null)
                {
                    OnViewDataInited();
                }

                OnViewDataInited = null;
            }
            else
            {
                // Without ViewData, deferred effects and OnViewDataInited callbacks stay pending
                // until a later load provides one.
                Tracer.LogWarning("no ViewData script for" + _mapObject.name, TagType.EDITOR);
            }
        }

        protected virtual void OnObjectLoaded(GameObject obj)
        {
            if (_mapObject != null)
            {
                // The previous object is destroyed before instantiating, so only one map object is
                // held at a time.
                DestroyObject(ref _mapObject);
            }

            _mapObject = InstantiateObject(obj);
            AddChild(_mapObject);

            _renderHelper = _mapObject.GetComponentInChildren<RenderHelper>(true);
            InitViewData();
        }

        public string GetPrefabName(EffectType type)
        {
            if (ViewData == null)
            {
                return null;
            }
            return ViewData.GetPrefabName(type);
        }

        protected virtual GameObject InstantiateObject(GameObject proto)
        {
            if (proto == null)
            {
                // A null prototype throws instead of producing an empty child.
                throw new ArgumentNullException("MapItemBase:: can't instantiate null");
            }

            return UnityEngine.Object.Instantiate(proto);
        }
        
        protected virtual void AddChild(GameObject target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("MapItemBase:: can't add null as child");
            }

            target.transform.parent = gameObject.transform;
            target.transform.localPosition = Vector3.zero;
        }

        protected void UpdateExtraPrefab(string extraPrefabId)
        {
            // The previous load handle is released before a new load starts or the extra object is
            // cleared. A null or empty id only removes the current extra object.
            DisposeResource(ref _loadingExtraObject);

            if (string.IsNullOrEmpty(extraPrefabId))
            {
                DestroyObject(ref _extraObject);
            }
            else
            {
                _loadingExtraObject = ResourceStorage.Instance.Get<GameObject>(extraPrefabId);
                _loadingExtraObject.GetAsset(OnExtraObjectLoaded);
            }
        }

        protected virtual void OnExtraObjectLoaded(GameObject obj)
        {
            if (_extraObject != null)
            {
                UnityEngine.Object.Destroy(_extraObject);
            }

            _extraObject = InstantiateObject(obj);
            AddChild(_extraObject);
        }

        public virtual void Highlight(bool highlight)
        {
            if (_renderHelper != null)
            {
                if (highlight)
                {
                    // Turning the highlight on animates between a dark blue and a light blue over
                    // 0.7 seconds. It does not touch a running timer, so a pending timed clear
                    // still fires.
                    _renderHelper.AnimateColors(new Color(0, 0, 0.3f, 1f), new Color(0.3f, 0.3f, 1f, 1f), 0.7f, true);
                } 
                else
                {
                    // Turning it off stops any pending timed clear before restoring the default
                    // material.
                    if (_highlightCoroutine != null)
                    {
                        StopCoroutine(_highlightCoroutine);
                    }
                    _renderHelper.SetDefaultMaterial();
                }   
            }
            else if (highlight)
            {
                // A missing RenderHelper is reported only when turning the highlight on.
                Tracer.LogError("no _renderHelper for map item: ", TagType.EDITOR);
            }
        }

        public virtual void Highlight(float time)
        {
            Highlight(true);
            // Restarting replaces any running timer, so only the latest duration counts. For
            // example, Highlight(2) at t=0 and then Highlight(5) at t=1 clears the highlight at
            // t=6.
            if (_highlightCoroutine != null)
            {
                StopCoroutine(_highlightCoroutine);
            }
            _highlightCoroutine = ClearHighlightAfterSeconds(time);
            StartCoroutine(_highlightCoroutine);
        }

        private IEnumerator ClearHighlightAfterSeconds(float time)
        {
            yield return new WaitForSeconds(time);
            Highlight(false);
        }

        protected void CreateEffect(EffectType type, Action<GameObject> callback = null)
        {
            var controller = DataCenter.MapView.GetEffectsController();
            if (controller == null)
            {
                return;
            }

            // A request made before ViewData exists, or for a type without a prefab name, is
            // stored and retried by InitViewData. It is lost if DestroyEffect for that type runs
            // first. When no controller is available, the request is dropped without deferring.
            if (ViewData == null || string.IsNullOrEmpty(ViewData.GetPrefabName(type)))
            {
                _deferredEffects[type] = callback;
                if (ViewData != null)
                {
                    Tracer.LogWarning("No settings for " + type + " in " + ViewData.name, TagType.EDITOR);
                }
                return;
            }

            controller.CreateEffect(this, type, callback);
        }

        protected void DestroyEffect(EffectType type)
        {
            // The deferred request is removed first, so a later InitViewData will not create an
            // effect that was already cancelled.
            if (_deferredEffects.ContainsKey(type))
            {
                _deferredEffects.Remove(type);
            }

            if (ViewData == null)
            {
                return;
            }

            var controller = DataCenter.MapView.GetEffectsController();
            if (controller == null)
            {
                return;
            }

            if (_effectPoint == null || !_effectPoint.ContainsKey(type))
            {
                return;
            }

            controller.DestroyEffect(_effectPoint[type].transform, type);
        }

        public Transform GetParent(EffectType type)
        {
            // Falls back to this object's own transform for types that have no effect point.
            return _effectPoint.ContainsKey(type) ? _effectPoint[type].transform : transform;
        }


        public void ShowArrow(float rotation = -90f)
        {
            if (ViewData != null)
            {
                ShowArrowView(rotation);
            }
            else
            {
                // Before ViewData exists, the arrow is queued with the requested rotation. The
                // shader's _Direction float receives that rotation, which defaults to -90.
                OnViewDataInited += () => ShowArrowView(rotation);
            }
        }

        private void ShowArrowView(float rotation)
        {
            CreateEffect(EffectType.Arrow, (fx) =>
            {
                var renderer = fx.GetComponentInChildren<Renderer>();
                renderer.material.SetFloat("_Direction", rotation);
            });
        }

        public void HideArrow()
        {
            if (ViewData == null)
            {
                // Clears every pending ViewData callback. In this class those callbacks are only
                // queued arrow shows.
                OnViewDataInited = null;
            }
            DestroyEffect(EffectType.Arrow);
        }

        protected void DestroyObject(ref GameObject obj)
        {
            if (obj != null)
            {
                // Unity's Destroy takes effect at the end of the frame. Detaching first removes
                // the object from this hierarchy at once, so child lookups in the same frame no
                // longer find it. The ref parameter also nulls the caller's field.
                obj.transform.SetParent(null);
                UnityEngine.Object.Destroy(obj);
                obj = null;
            }
        }

        protected override void OnDispose()
        {
            if (ViewData != null && ViewData.BattleAudio != null)
            {
                ViewData.BattleAudio.StopLoopedSelectedSound();
            }

            EffectsController controller = null;
            if (DataCenter != null && DataCenter.MapView != null)
            {
                controller = DataCenter.MapView.GetEffectsController();
            }

            if (controller != null)
            {
                // Effects are destroyed only when a controller is reachable. Points whose objects
                // were already destroyed compare equal to null and are skipped.
                foreach (var item in _effectPoint)
                {
                    if (item.Value != null)
                    {
                        controller.DestroyEffect(item.Value.transform, item.Key);
                    }
                }
            }

            DisposeResource(ref _loadingExtraObject);
            DisposeResource(ref _loadingAsset);
            DisposeResource(ref _loadingPreloadAsset);

            // Если выбрано нами, то надо избавиться от ссылки, чтобы не остановился таймер ожидания.
            if (IsThisSelected)
            {
                Selected = null;
            }

            base.OnDispose();
        }

        protected void DisposeResource(ref IResource<GameObject> resource)
        {
            // Null-safe, and nulls the caller's field through ref so the handle is never disposed
            // twice.
            if (resource == null)
            {
                return;
            }
            resource.Dispose();
            resource = null;
        }
    }
}
