/*
 * Plays shot effects for an attack and asks the location effect manager to show projectiles from
 * the configured shoot points to a target. In Parallel mode every shoot point fires on each call.
 * In Sequential mode one point fires per call, and a cursor moves round-robin through the array. A
 * target object is aimed at with a ray from each point toward its collider's bounds centre, while
 * a target point is used as given. Init has to run first so that the effect manager is set.
 */
using Rambo.Battle.Fx;
using Elravan.Log;
using System;
using UnityEngine;

namespace Rambo.Battle
{
    public class AttackVisualizer : MonoBehaviour, IAttackVisualizer
    {
        private enum ShootPointsType
        {
            Parallel,
            Sequential
        }


        /// <summary>
        /// One muzzle: the position projectiles start from, plus an optional effect started when
        /// that point fires.
        /// </summary>
        [Serializable]
        private class ShootPoint
        {
            [SerializeField]
            public GameObject _effectPoint;

            [SerializeField]
            public BattleEffectMesh _shotEffect;
        }


        [SerializeField]
        protected LocationProjectileType _attackType = LocationProjectileType.SimpleBullet;

        [SerializeField]
        private ShootPointsType _pointsType = ShootPointsType.Parallel;

        [SerializeField]
        private ShootPoint[] _shootPoints;

        private LocationEffectManager _effectManager;
        /// <summary>
        /// Index of the next point to fire in Sequential mode, shared by both public VisualizeShot
        /// overloads. With three points, successive calls use 0, 1, 2, then 0 again.
        /// </summary>
        private int _curShootPoint = 0;


        public Vector3 EffectPos {
            // With no shoot points configured, the position falls back to this object's own
            // transform.
            get { return _shootPoints.Length > 0 ? _shootPoints[0]._effectPoint.transform.position : transform.position; }
        }
        public LocationProjectileType ProjectileType { get { return _attackType; } }


        public void Init(LocationEffectManager effectManager)
        {
            _effectManager = effectManager;

            // Each configured shot effect is initialised with null arguments, and points without
            // one are skipped.
            foreach (ShootPoint point in _shootPoints) {
                if (point._shotEffect != null) {
                    point._shotEffect.Init(null, null, null);
                }
            }
        }

        public void VisualizeShot(GameObject target, int hitDelay, LocationEffectDamageType damageType)
        {
            // A null target throws, while a missing effect manager only logs an error and draws
            // nothing.
            if (target == null) {
                throw new ArgumentException();
            }
            if (_effectManager == null)
            {
                Tracer.LogError("Call AttackVisualizer.VisualizeShot before AttackVisualizer.Init", TagType.Battle);
                return;
            }

            if (_pointsType == ShootPointsType.Parallel) {
                this.VisualizeParallelShot(target, hitDelay, damageType);
            }
            else if (_pointsType == ShootPointsType.Sequential) {
                VisualizeShot(target,hitDelay, damageType, _shootPoints[_curShootPoint]._shotEffect, _shootPoints[_curShootPoint]._effectPoint);
                _curShootPoint++;
                if (_curShootPoint >= _shootPoints.Length) {
                    _curShootPoint = 0;
                }
            }
        }

        private void VisualizeShot(GameObject target, int hitDelay, LocationEffectDamageType damageType, LocationEffect shootEffect, GameObject effectPoint)
        {
            if (shootEffect != null) {
                shootEffect.StartEffect();
            }

            var targetCollider = target.GetComponent<Collider>();
            if (targetCollider != null)
            {
                // Aims at the centre of the collider's bounds. Collider.Raycast tests only this
                // collider, so other objects in the way do not stop the ray.
                var diff = targetCollider.bounds.center - effectPoint.transform.position;
                var direction = diff.normalized;
                var shootRay = new Ray(effectPoint.transform.position, direction);

                RaycastHit hit;

                // If the ray misses the collider, no projectile is shown, although the muzzle
                // effect has already started.
                if (targetCollider.Raycast(shootRay, out hit, float.PositiveInfinity))
                {
                    _effectManager.ApplyProjectileAttackEffects(effectPoint.transform.position, hit.point, 
                        hitDelay, _attackType, damageType);
                }
            }
            else
            {
                Tracer.LogWarning("Can't find collider on attack target object : " + target.name, TagType.Battle);
            }
        }

        private void VisualizeParallelShot(GameObject target, int hitDelay, LocationEffectDamageType damageType)
        {
            // All muzzle effects start before the collider check, so they play even when the
            // target has no collider.
            foreach (ShootPoint point in _shootPoints) {
                if (point._shotEffect != null) {
                    point._shotEffect.StartEffect();
                }
            }

            var targetCollider = target.GetComponent<Collider>();
            if (targetCollider != null)
            {
                // Each point casts its own ray and gets its own projectile, so a target hit from
                // three points gets three projectiles.
                RaycastHit hit;
                foreach (ShootPoint point in _shootPoints) {

                    var diff = targetCollider.bounds.center - point._effectPoint.transform.position;
                    var direction = diff.normalized;
                    var shootRay = new Ray(point._effectPoint.transform.position, direction);
                    if (targetCollider.Raycast(shootRay, out hit, float.PositiveInfinity))
                    {

                        _effectManager.ApplyProjectileAttackEffects(point._effectPoint.transform.position, hit.point, hitDelay,
                            _attackType, damageType);
                    }
                }
            }
            else
            {
                Tracer.LogWarning("Can't find collider on attack target object : " + target.name, TagType.Battle);
            }
        }

        /// <summary>
        /// Aims at a fixed world position, so no collider or raycast is involved, and each fired
        /// point sends a projectile straight to it.
        /// </summary>
        public void VisualizeShot(Vector3 targetPoint, int hitDelay, LocationEffectDamageType damageType)
        {
            if (_pointsType == ShootPointsType.Parallel) {
                VisualizeParallelShot(targetPoint, hitDelay, damageType);
                return;
            }
            if (_pointsType == ShootPointsType.Sequential) {
                VisualizeShot(targetPoint, hitDelay, damageType, _shootPoints[_curShootPoint]._shotEffect, _shootPoints[_curShootPoint]._effectPoint);
                _curShootPoint++;
                if (_curShootPoint >= _shootPoints.Length) {
                    _curShootPoint = 0;
                }
            }
        }

        private void VisualizeShot(Vector3 targetPoint, int hitDelay, LocationEffectDamageType damageType, LocationEffect shotEffect, GameObject effectPoint)
        {
            if (shotEffect != null) {
                shotEffect.StartEffect();
            }

            // The projectile starts at the point's position and ends exactly at targetPoint, with
            // the same delay, projectile type and damage type as the target-object overload.
            _effectManager.ApplyProjectileAttackEffects(effectPoint.transform.position, targetPoint, hitDelay,
                _attackType, damageType);
        }

        private void VisualizeParallelShot(Vector3 targetPoint, int hitDelay, LocationEffectDamageType damageType)
        {
            foreach (ShootPoint point in _shootPoints) {
                if (point._shotEffect != null) {
                    point._shotEffect.StartEffect();
                }
            }

            foreach (ShootPoint point in _shootPoints) {
                _effectManager.ApplyProjectileAttackEffects(point._effectPoint.transform.position, targetPoint, hitDelay,
                    _attackType, damageType);
            }
        }
    }
}
