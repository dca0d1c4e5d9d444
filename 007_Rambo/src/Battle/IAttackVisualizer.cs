/*
 * Contract for drawing an attack: it is initialized with a LocationEffectManager, then shows shots
 * at a target object or point after a hit delay.
 */
using UnityEngine;
using Elravan.Utils;

namespace Rambo.Battle
{
    public interface IAttackVisualizer
    {
        void Init(LocationEffectManager effectManager);
		void VisualizeShot(GameObject target, int hitDelay, LocationEffectDamageType damageType);
		void VisualizeShot(Vector3 targetPoint, int hitDelay, LocationEffectDamageType damageType);
        Vector3 EffectPos { get; }
        LocationProjectileType ProjectileType { get; } 
    }
}
