/*
 * Unit view that either damages or buffs, as decided by the subclass's IsDamaging. Setting a
 * target first switches the shared multi-type visualizer to the damage or the buff projectile
 * type. A requested Fire animation is replaced by the subclass's damaging or buffing animation,
 * and every other animation passes through unchanged.
 */
using System;
using Rambo.Battle.Visualization;
using UnityEngine;

namespace Rambo.Battle.View
{
    public abstract class BufferView : UnitView
    {
        [SerializeField] protected LocationProjectileType _damageProjectileType;
        [SerializeField] protected LocationProjectileType _buffProjectileType;

        private MultitypeAttackVisualizer _multitypeAttackVisualizer;

        protected abstract bool IsDamaging { get; }
        protected abstract AnimationType DamagingAnimation { get; }
        protected abstract AnimationType BuffingAnimation { get; }

        public override void SetTarget(Transform target, bool movingTarget)
        {
            SwitchEffect();
            // The type is switched before the base sets the target, so the next shot already uses
            // it.
            base.SetTarget(target, movingTarget);
        }

        protected override IAttackVisualizer AttackVisualizer
        {
            get
            {
                if (_multitypeAttackVisualizer == null)
                    _multitypeAttackVisualizer = new MultitypeAttackVisualizer(GetComponents<AttackVisualizer>());
                return _multitypeAttackVisualizer;
            }
        }

        /// <summary>
        /// Goes through the property, so the visualizer is created if needed before its type is
        /// set.
        /// </summary>
        private void SwitchEffect()
        {
            ((MultitypeAttackVisualizer)AttackVisualizer).ProjectileType = IsDamaging ? _damageProjectileType : _buffProjectileType;
        }

        public override void SwitchAnimation(AnimationType animationType, Action<AnimationType> onPlayed = null)
        {
            var _animationType = animationType;
            if (_animationType == AnimationType.Fire)
                _animationType = IsDamaging ? DamagingAnimation : BuffingAnimation;
            base.SwitchAnimation(_animationType, onPlayed);
        }
    }
}
