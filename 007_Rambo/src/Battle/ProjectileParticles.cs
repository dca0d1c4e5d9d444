/*
 * Projectile shown as a single free-flying particle. Launch emits it on the attached
 * ProjectileParticleSystem with a velocity that carries it from start to end within the hit delay,
 * and a coroutine calls OnHit once that delay has passed.
 */
using System.Collections;
using Rambo.Battle.View;
using UnityEngine;

namespace Rambo.Battle
{
    public class ProjectileParticles : ProjectileBase
    {
        [SerializeField] private float _size = 0.17f;

        public override void Launch()
        {
            base.Launch();

            var dir = (_endPos - _startPos).normalized;
            // Distance over seconds: 10 units in 0.5 s gives 20 units per second.
            var speed = (_endPos - _startPos).magnitude / _hitDelay;
            if (_particleSystem != null)
            {
                _particleSystem.Emit(_startPos, dir * speed, _size, _hitDelay);
            }
            else
            {
                Elravan.Log.Tracer.LogError("ProjectileParticles on GameObject : " + name + " hasn't got particleSystem", Elravan.Log.TagType.Battle);
            }

            // Cancels the hit timer of an earlier launch so that only the latest one fires.
            StopAllCoroutines();
            StartCoroutine(OnHitDelayOver(_hitDelay));
        }

        private IEnumerator OnHitDelayOver(float hitDelay)
        {
            yield return new WaitForSeconds(hitDelay);
            OnHit();
        }
    }
}
