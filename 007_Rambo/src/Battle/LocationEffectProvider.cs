/*
 * Supplies effect instances to LocationEffectManager and keeps them for reuse. Prototypes come
 * either from the serialized base-effect links or, for other types, from assets fetched through
 * ResourceStorage by soft-link address and then cached in _effects. There are two pools: general
 * effects per LocationEffectType, handed out through promises, and impact objects per damage type
 * and projectile type, handed out directly. In both pools an inactive GameObject counts as free,
 * and a new instance is made only when none is free. Dispose destroys every pooled instance and
 * stops pending loads from instantiating anything afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Log;
using Elravan.Resources;
using Rambo.Battle.Fx;
using RSG;
using UnityEngine;

namespace Rambo.Battle
{
    public class LocationEffectProvider : IDisposable
    {
        /// <summary>
        /// Impact prefabs for one projectile type, one per surface hit. A null link leaves all
        /// three null without logging, while a link with none of them resolved logs an error.
        /// </summary>
        private class ProjectileDamageEffects : LoadedEffects
        {
            public ProjectileDamageEffects([CanBeNull] BattleProjectileSoftLink projectileLink) 
            {
                if (projectileLink == null)
                    return;

                GroundCollision = GetComponent<LocationEffect>(projectileLink.GroundCollision);
                UnitCollision = GetComponent<LocationEffect>(projectileLink.UnitCollision);
                BuildingCollision = GetComponent<LocationEffect>(projectileLink.BuildingCollision);

                if (GroundCollision == null && UnitCollision == null && BuildingCollision == null)
                {
                    Tracer.LogError($"ProjectileDamageEffects {projectileLink.Type} was not preloaded", TagType.Battle);
                }
            }

            public LocationEffect GroundCollision { get; private set; }
            public LocationEffect UnitCollision { get; private set; }
            public LocationEffect BuildingCollision { get; private set; }
        }
        
        private Transform _parent;
        private BattleProjectileSoftLink[] _projectileEffects;
        private BattleEffectSoftLink[] _loadingEffects;
        
        /// <summary>
        /// Prototype per effect type. It starts with the base effects and gains loaded ones as they
        /// arrive.
        /// </summary>
        private Dictionary<LocationEffectType, LocationEffect> _effects;
        /// <summary>
        /// Cache per projectile type, filled even when a type has no impacts, so the lookup and any
        /// error log happen once per type.
        /// </summary>
        private Dictionary<LocationProjectileType, ProjectileDamageEffects> _projectileDamageEffects;
        
        /// <summary>
        /// Every instance ever created for each effect type, whether active or free.
        /// </summary>
        private Dictionary<LocationEffectType, List<LocationEffect>> _effectsInstance;
        /// <summary>
        /// Impact object pools: the outer key is the surface type and the inner key is the
        /// projectile type.
        /// </summary>
        private Dictionary<LocationEffectDamageType, Dictionary<LocationProjectileType, List<GameObject>>> _damageEffects;
        
        private bool _isDisposed;

        public LocationEffectProvider(Transform parent, BattleEffectLink[] baseEffects, BattleEffectSoftLink[] loadingEffects, BattleProjectileSoftLink[] projectileEffects) 
        {
            _parent = parent;
            _projectileEffects = projectileEffects;
            _loadingEffects = loadingEffects;

            // Base effect types must be unique, because ToDictionary throws on a duplicate key.
            _effects = baseEffects.ToDictionary(link => link.Type, link => link.Effect);

            var comparer = new LocationProjectileTypeEqualityComparer();
            _projectileDamageEffects = new Dictionary<LocationProjectileType, ProjectileDamageEffects>(comparer);
            
            if (_effects.Count == 0)
            {
                Tracer.Log ("no effect data", TagType.Battle);
            }

            // Only the Unit, Building and Ground buckets are seeded, and AddDamageEffect indexes
            // this map directly, so impacts exist only for these three surfaces.
            _damageEffects = new Dictionary<LocationEffectDamageType, Dictionary<LocationProjectileType, List<GameObject>>>();
            _damageEffects.Add(LocationEffectDamageType.Unit, new Dictionary<LocationProjectileType, List<GameObject>>(comparer));
            _damageEffects.Add(LocationEffectDamageType.Building, new Dictionary<LocationProjectileType, List<GameObject>>(comparer));
            _damageEffects.Add(LocationEffectDamageType.Ground, new Dictionary<LocationProjectileType, List<GameObject>>(comparer));

            _effectsInstance = new Dictionary<LocationEffectType, List<LocationEffect>>();
        }

        /// <summary>
        /// Returns the asset address of the first soft link for the type, or null when none is
        /// configured. Base effects are not consulted.
        /// </summary>
        public string GetEffectPrefab(LocationEffectType type)
        {
            var link = _loadingEffects.FirstOrDefault(effect => effect.Type == type);
            if (link != null)
                return link.Effect;
            return null;
        }

        /// <summary>
        /// Resolves at once with a pooled instance when one is inactive. Otherwise the promise
        /// resolves only when InstantiateBattleEffect calls back, which may be later if the asset
        /// is loading. A reused instance comes back still inactive, so until the caller activates
        /// it, the next call can hand out the same instance.
        /// </summary>
        public IPromise<LocationEffect> CreateEffect(LocationEffectType effectType, bool canLoad = true)
        {
            var promise = new Promise<LocationEffect>();
            
            if (!_effectsInstance.ContainsKey(effectType))
            {
                _effectsInstance.Add(effectType, new List<LocationEffect>());
            }
           
            // One pass both removes instances Unity has destroyed and picks the first inactive
            // one. The state check stops later free instances from resolving an already resolved
            // promise, and returning false keeps every live instance in the list.
            _effectsInstance[effectType].RemoveAll(instance =>
            {
                if (instance == null)
                    return true;
                if (!instance.gameObject.activeSelf && promise.CurState != PromiseState.Resolved)
                {
                    promise.Resolve(instance);
                }
                return false; 
            });
             
            if (promise.CurState != PromiseState.Resolved)
            {
                InstantiateBattleEffect(effectType, canLoad, newEffect =>
                {
                    if (newEffect != null)
                    {
                        _effectsInstance[effectType].Add(newEffect);
                    }
                    promise.Resolve(newEffect);
                });
            }
            return promise;
        }  

        /// <summary>
        /// Second and later calls do nothing. Setting the flag also makes pending asynchronous
        /// loads skip instantiation.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }
            DestroyEffectsInstances();
            DestroyDamageEffects();

            _isDisposed = true;
        }
         
        /// <summary>
        /// Searches all instances of every type and returns the first unfinished effect with that
        /// id, or null.
        /// </summary>
        public LocationEffect GetEffectById(int id)
        {
            foreach(var domEffect in _effectsInstance.Values)
            {
                foreach (var effect in domEffect)
                {
                    if (!(effect.IsComplete) && effect.Id == id)
                    {
                        return effect;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The null checks skip instances that were already destroyed elsewhere.
        /// </summary>
        private void DestroyEffectsInstances()
        {
            foreach (var domEffect in _effectsInstance.Values)
            {
                foreach (var effect in domEffect)
                {
                    if (effect != null)
                    {
                        UnityEngine.Object.Destroy(effect.gameObject);
                    }
                }
            }
            _effectsInstance.Clear();
        }
        
        private void DestroyDamageEffects()
        {
            foreach (var domEffect in _damageEffects.Values)
            {
                foreach (var effectList in domEffect.Values)
                {
                    foreach (var effect in effectList)
                    {
                        if (effect != null)
                        {
                            UnityEngine.Object.Destroy(effect);
                        }
                    }
                }
            }
            _damageEffects.Clear();
        }

        /// <summary>
        /// With canLoad false, the resource's current asset is passed straight to the callback, and
        /// that asset is null if it has not been loaded yet. With canLoad true, the callback is
        /// handed to GetAsset instead. An effect type without a soft link only logs an error, and
        /// the callback is never invoked.
        /// </summary>
        private void GetEffectAsset(LocationEffectType effectType, bool canLoad, Action<GameObject> callback)
        {
            var softLink = _loadingEffects.FirstOrDefault(link => link.Type == effectType);
            if (softLink != null)
            {
                IResource<GameObject> resource = ResourceStorage.Instance.Get<GameObject>(softLink.Effect);
                if (!canLoad)
                {
                    callback.Invoke(resource.Asset);
                    return;
                }
                resource.GetAsset(callback);
            }
            else
            {
                Tracer.LogError("no effect in setup for: " + effectType, TagType.Battle);
            }
        }

        /// <summary>
        /// A cached prototype is returned synchronously. Otherwise the asset is fetched, its
        /// LocationEffect component is cached for later calls and then passed on. A null asset only
        /// logs that it was not preloaded and does not call back.
        /// </summary>
        private void GetBattleEffect(LocationEffectType effectType, bool canLoad, Action<LocationEffect> callback)
        {
            if (_effects.ContainsKey(effectType))
            {
                callback.Invoke(_effects[effectType]);
            }
            else
            {
                GetEffectAsset(effectType, canLoad, (asset =>
                {
                    if (asset == null)
                    {
                        Tracer.LogError(string.Format("effect {0} was not preloaded", effectType), TagType.Battle);
                        return;
                    }
                    var battleEffect = asset.GetComponent<LocationEffect>();
                    _effects[effectType] = battleEffect;
                    callback.Invoke(battleEffect);
                }));
            }
        }

        /// <summary>
        /// Clones the cached prototype under the manager's transform. The disposed check matters
        /// because the asset callback can arrive after Dispose, when the new instance would
        /// otherwise outlive the pools.
        /// </summary>
        private void InstantiateBattleEffect(LocationEffectType effectType, bool canLoad, Action<LocationEffect> callback)
        {
            GetBattleEffect(effectType, canLoad, effect =>
            {
                if (_isDisposed)
                {
                    return;
                }
                 
                var locationEffect = UnityEngine.Object.Instantiate(_effects[effectType]);
                if (locationEffect == null)
                {
                    Tracer.LogError("Cant create effect object:" + effectType, TagType.Battle);
                    return;
                }

                locationEffect.transform.parent = _parent;
                callback.Invoke(locationEffect);
            });
        }

        /// <summary>
        /// Looks from the newest object back for an inactive one and creates a new impact only when
        /// all are active. Each pool therefore grows to the largest number of simultaneous impacts
        /// of that kind.
        /// </summary>
        public GameObject GetFreeBattleEffect(LocationProjectileType attackType, LocationEffectDamageType damageType)
        {
            List<GameObject> effects = GetBattleEffects(attackType, damageType);
            if (effects != null)
            {
                for (int i = effects.Count - 1; i >= 0; i--)
                {
                    if (!effects[i].activeSelf)
                    {
                        return effects[i];
                    }
                }
            }
            return AddDamageEffect(attackType, damageType);
        }

        private List<GameObject> GetBattleEffects(LocationProjectileType attackType, LocationEffectDamageType damageType)
        {
            if (_damageEffects.ContainsKey(damageType) && _damageEffects[damageType].ContainsKey(attackType))
            {
                return _damageEffects[damageType][attackType];
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Chooses the collision prefab that matches the surface. If the projectile type is None or
        /// lacks that prefab, nothing is created and null is returned.
        /// </summary>
        private GameObject AddDamageEffect(LocationProjectileType projectileType, LocationEffectDamageType damageType)
        {
            if (projectileType == LocationProjectileType.None)
            {
                return null;
            }
            
            ProjectileDamageEffects effects = GetProjectileDamageEffect(projectileType);
            GameObject effectObject = null;
            
            if (damageType == LocationEffectDamageType.Unit && effects.UnitCollision != null)
            {
                effectObject = AddDamageEffect(damageType, projectileType, effects.UnitCollision);
            }
            else if (damageType == LocationEffectDamageType.Building && effects.BuildingCollision != null)
            {
                effectObject = AddDamageEffect(damageType, projectileType, effects.BuildingCollision);
            }
            else if (damageType == LocationEffectDamageType.Ground && effects.GroundCollision != null)
            {
                effectObject = AddDamageEffect(damageType, projectileType, effects.GroundCollision);
            }

            return effectObject;
        }

        private ProjectileDamageEffects GetProjectileDamageEffect(LocationProjectileType projectileType)
        {
            ProjectileDamageEffects effect;
            if (!_projectileDamageEffects.TryGetValue(projectileType, out effect))
            {
                effect = CreateProjectileDamageEffects(projectileType);
                _projectileDamageEffects[projectileType] = effect;
            }
            return effect;
        }
        
        private ProjectileDamageEffects CreateProjectileDamageEffects(LocationProjectileType projectileType)
        {
            var projectileLink = _projectileEffects.FirstOrDefault(link => link.Type == projectileType);
            return new ProjectileDamageEffects(projectileLink);
        }

        /// <summary>
        /// Creates the impact object and appends it to its pool, making the inner list on first
        /// use.
        /// </summary>
        private GameObject AddDamageEffect(LocationEffectDamageType damageType, LocationProjectileType projectileType, LocationEffect collisionEffect)
        {            
            var newEffectObject = CreateDamageEffectObject(collisionEffect);
            var damageTypeEffects = _damageEffects[damageType];
            List<GameObject> projectileTypeEffects;
            if (damageTypeEffects.TryGetValue(projectileType, out projectileTypeEffects))
            {
                projectileTypeEffects.Add(newEffectObject);
            }
            else
            {
                projectileTypeEffects = new List<GameObject>{newEffectObject};
                damageTypeEffects.Add(projectileType, projectileTypeEffects);
            }
            return newEffectObject;
        }

        /// <summary>
        /// The clone is initialized with null state, arguments and data, then parented under the
        /// manager. It is deactivated so it enters the pool as free until MakeDamageEffect
        /// activates it.
        /// </summary>
        private GameObject CreateDamageEffectObject(LocationEffect protoEffect)
        {
            LocationEffect newEffect = UnityEngine.Object.Instantiate(protoEffect);
            GameObject newEffectObject = null;
            if (newEffect != null)
            { 
                newEffect.Init(null, null, null);
                newEffect.transform.parent = _parent;
                newEffectObject = newEffect.gameObject;
                newEffectObject.SetActive(false);
            } 
            return newEffectObject;
        }
    }
}
