/*
 * Turns projectile types into ready instances. Each type's soft link is found in the array given
 * to the constructor and wrapped once in a cached ProjectileEffects that holds the projectile and
 * particle components. When the projectile prefab has Reuse set, GetProjectile takes an instance
 * from a per-type GenericPool that is created on the first request. Otherwise it instantiates a
 * fresh one. Each instance is parented under the given transform and gets its own particle system
 * instance when the entry has one. Dispose disposes the pools once and keeps the cached entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Elravan.Log;
using Rambo.Common;
using Rambo.Common.Pool;
using UnityEngine;

namespace Rambo.Battle {
    public class ProjectileEffectProvider : IDisposable
    {
        /// <summary>
        /// Parent for every instantiated projectile and particle object.
        /// </summary>
        private readonly Transform _parent;
        private readonly BattleProjectileSoftLink[] _projectileEffects;
        /// <summary>
        /// Cache of loaded effects per type, filled on the first request; it uses the same custom
        /// comparer as the pool map.
        /// </summary>
        private Dictionary<LocationProjectileType, ProjectileEffects> _projectiles;
        private Dictionary<LocationProjectileType, GenericPool<ProjectileBase>> _projectilePools;

        private bool _isDisposed;

        public ProjectileEffectProvider(Transform parent, BattleProjectileSoftLink[] projectileEffects) {
            _parent = parent;
            _projectileEffects = projectileEffects;
            var comparer = new LocationProjectileTypeEqualityComparer();
            _projectiles = new Dictionary<LocationProjectileType, ProjectileEffects>(comparer);
            _projectilePools = new Dictionary<LocationProjectileType, GenericPool<ProjectileBase>>(comparer);
        }

        [CanBeNull]
        public BattleProjectileSoftLink GetProjectilePrefabs(LocationProjectileType type) {
            // Linear search that returns the first link with a matching type, or null when none
            // matches.
            return _projectileEffects.FirstOrDefault(projectile => projectile.Type == type);
        }

        [CanBeNull]
        public ProjectileBase GetProjectile(LocationProjectileType attackType) {
            if (_projectilePools == null) {
                Tracer.LogError("Call BattleEffectManager.LaunchProjectile defore BattleEffectManager.Start", Elravan.Log.TagType.Battle);
                return null;
            }

            // None means this attack has no projectile.
            if (attackType == LocationProjectileType.None) {
                return null;
            }

            // A type with no matching link still yields a cached entry whose members are null, so
            // it ends at the null return below.
            var projectile = GetBattleProjectile(attackType);
            if (projectile == null || projectile.Projectile == null) {
                return null;
            }
            // Reuse is read from the prefab component, so all instances of a type take the same
            // path.
            return projectile.Projectile.Reuse ? GetProjectileFromPool(attackType) : CreateProjectile(projectile);
        }

        /// <summary>
        /// Pair of components resolved from one soft link through LoadedEffects.GetComponent; both
        /// stay null when the link is null.
        /// </summary>
        private class ProjectileEffects : LoadedEffects {
            public ProjectileEffects(BattleProjectileSoftLink projectileLink)
            {
                if (projectileLink == null)
                {
                    return;
                }

                Projectile = GetComponent<ProjectileBase>(projectileLink.Projectile);
                ProjectileParticles = GetComponent<ProjectileParticleSystem>(projectileLink.ProjectileParticles);

                // Logged only when neither component could be resolved; an entry missing just one
                // of them is kept without a message.
                if (Projectile == null && ProjectileParticles == null)
                {
                    Tracer.LogError($"ProjectileDamageEffects {projectileLink.Type} was not preloaded",
                        Elravan.Log.TagType.Battle);
                }
            }

            public ProjectileBase Projectile { get; private set; }
            public ProjectileParticleSystem ProjectileParticles { get; private set; }
        }

        private ProjectileEffects GetBattleProjectile(LocationProjectileType projectileType)
        {
            ProjectileEffects projectile;
            // Each type is built at most once, and later calls return the cached entry.
            if (!_projectiles.TryGetValue(projectileType, out projectile))
            {
                projectile = CreateBattleProjectile(projectileType);

                if (projectile != null)
                {
                    _projectiles.Add(projectileType, projectile);
                }
                else
                {
                    Tracer.LogWarning("BattleEffectManager has not effect data for projectileType : " + projectileType,
                        Elravan.Log.TagType.Battle);
                }
            }
            return projectile;
        }

        public void Dispose() {
            // Calls after the first do nothing.
            if (_isDisposed) {
                return;
            }

            OnDispose();
            _isDisposed = true;
        }
        
        private void OnDispose() {
            foreach (var pool in _projectilePools.Values) {
                pool.Dispose();
            }

            _projectilePools.Clear();
        }

        [CanBeNull]
        private ProjectileEffects CreateBattleProjectile(LocationProjectileType projectileType)
        {
            // When no link matches, null is passed to the ProjectileEffects constructor, which
            // still produces an object.
            return new ProjectileEffects(_projectileEffects.FirstOrDefault(softLink => softLink.Type == projectileType));
        }

        private ProjectileBase GetProjectileFromPool(LocationProjectileType attackType) {
            GenericPool<ProjectileBase> pool;
            // The pool's factory captures this type's cached effects, so every object it makes
            // comes from the same prefabs.
            if (!_projectilePools.TryGetValue(attackType, out pool)) {
                var effects = GetBattleProjectile(attackType);
                pool = new GenericPool<ProjectileBase>(() => CreateProjectile(effects), 1);
                _projectilePools[attackType] = pool;
            }

            return pool.GetObject();
        }

        [CanBeNull]
        private ProjectileBase CreateProjectile(ProjectileEffects projectileEffects)
        {
            ProjectileBase projectileObject = null;

            // With no projectile component nothing is instantiated and null is returned, even if a
            // particle component exists.
            if (projectileEffects.Projectile != null) {
                projectileObject = UnityEngine.Object.Instantiate(projectileEffects.Projectile
                    , new Vector3(100, 100, 100), Quaternion.identity);
                // A null instance here is thrown as an exception rather than returned.
                if (projectileObject == null) {
                    throw new Exception("ProjectileBase Instantiate Fail");
                }
                projectileObject.transform.SetParent(_parent);
            }

            // Each new projectile gets its own particle system instance, parented next to it
            // rather than under it; the IsParticlesInited check skips projectiles that already
            // have one.
            if (projectileEffects.ProjectileParticles != null && projectileObject != null && !projectileObject.IsParticlesInited) {
                var particle = UnityEngine.Object.Instantiate(projectileEffects.ProjectileParticles
                    , new Vector3(200, 200, 200),
                    Quaternion.identity);
                particle.transform.SetParent(_parent);
                projectileObject.SetParticles(particle);
            }
            return projectileObject;
        }
    }
}
