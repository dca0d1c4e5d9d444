/*
 * Presents several AttackVisualizers as one, forwarding shots to the one whose ProjectileType
 * matches the type last set. Init still initializes all of them with the same effect manager.
 */
using System.Linq;
using Elravan.Log;
using UnityEngine;

namespace Rambo.Battle
{
    public class MultitypeAttackVisualizer : IAttackVisualizer
    {
        private AttackVisualizer[] _attackVisualizers;
        private LocationProjectileType _attackType;

        private AttackVisualizer _currentVisualizer;

        public MultitypeAttackVisualizer(AttackVisualizer[] visualizers)
        {
            _attackVisualizers = visualizers;
        }

        public LocationProjectileType ProjectileType
        {
            get { return _attackType; }
            // Re-selects the visualizer on every assignment. A type that no visualizer handles
            // leaves none selected.
            set
            {
                _attackType = value;
                _currentVisualizer = _attackVisualizers.FirstOrDefault(vis => vis.ProjectileType == _attackType);
            }
        }

        /// <summary>
        /// With no visualizer selected, it logs an error and falls back to the first visualizer's
        /// position.
        /// </summary>
        public Vector3 EffectPos
        {
             get
             {
                 if (_currentVisualizer != null)
                     return _currentVisualizer.EffectPos;
                 
                 Tracer.LogError("Concrete visualizer isn't defined", TagType.Battle);
                 return _attackVisualizers.First().EffectPos;
             }
        }

        public void Init(LocationEffectManager effectManager)
        {
            foreach (var attackVisualizer in _attackVisualizers)
                attackVisualizer.Init(effectManager);
        }

        /// <summary>
        /// With no visualizer selected, the shot is not shown and only an error is logged. The
        /// Vector3 overload behaves the same way.
        /// </summary>
        public void VisualizeShot(GameObject target, int hitDelay, LocationEffectDamageType damageType)
        {
            if (_currentVisualizer != null)
                _currentVisualizer.VisualizeShot(target, hitDelay, damageType);
            else
                Tracer.LogError("Concrete visualizer isn't defined", TagType.Battle);
        }

        public void VisualizeShot(Vector3 targetPoint, int hitDelay, LocationEffectDamageType damageType)
        {
            if (_currentVisualizer != null)
                _currentVisualizer.VisualizeShot(targetPoint, hitDelay, damageType);
            else
                Tracer.LogError("Concrete visualizer isn't defined", TagType.Battle);
        }
    }
}
