/*
 * Defense item whose shot lands on the surface of the current target's collider. It casts a ray
 * from the attack visualizer's effect point toward the collider's bounds center, then fires the
 * base shot at the hit point. If the ray misses, nothing fires; if the collider or visualizer is
 * missing, it only logs a warning.
 */
using Elravan.Log;
using UnityEngine;

namespace Rambo.Battle.View
{
    public class LaserGun : DefenseMapItem
    {
        [SerializeField]
        private int _hitDelay = 50;
        [SerializeField]
        private LocationEffectDamageType _type = LocationEffectDamageType.Unit;

        public override void MakeShot(Vector3 pos, LocationEffectDamageType type, int hitDelay)
        {
            if (_targetCollider != null && _attackVisualizer != null)
            {
                RaycastHit outHit;
                var dir = _targetCollider.bounds.center - _attackVisualizer.EffectPos;
                dir = dir.normalized;
                var ray = new Ray(_attackVisualizer.EffectPos, dir);
                if (_targetCollider.Raycast(ray, out outHit, Mathf.Infinity))
                {
                    // The type and delay passed in by the caller are replaced here by this
                    // component's serialized values.
                    base.MakeShot(outHit.point, _type, _hitDelay);
                }
            }
            else
            {
                Tracer.LogWarning("Can't find target collider on BeginAttack for object : " + this.gameObject.name);
            }
        }
    }
}
