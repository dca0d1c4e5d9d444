/*
 * Short touch effect that shows for two seconds and can display a boost radius ring sized from the
 * first Init argument.
 */
using evtedor.battle;
using System.Collections;
using UnityEngine;
using haxe.root;

namespace Rambo.Battle.Fx
{
    class BattleTouchEffect : LocationEffect
    {
        private const float _effectDuration = 2f; // эффект по умолчанию длится 2с

        [SerializeField]
        private Transform _boostEffect = null!;

        public override void Init(State state, Array args, IFxDataProvider fxDataProvider)
        {
            base.Init(state, args, fxDataProvider);
            float? boostRadius = null;
            if (args != null && args.length > 0)
            {
                // Only a boxed float yields a radius; any other argument type gives null through
                // the as cast and hides the ring.
                boostRadius = args[0] as float?;
            }
            SetBoostRadius(boostRadius);
        }

        public override void StartEffect()
        {
            base.StartEffect();
            gameObject.SetActive(true);
            StartCoroutine(OnEffectOver(_effectDuration));
        }

        public override void StopEffect()
        {
            base.StopEffect();
            gameObject.SetActive(false);
        }

        private void SetBoostRadius(float? radius)
        {
            if (_boostEffect == null)
            {
                return; // просто отключим показ бустрадиуса
            }

            // A missing or non-positive radius hides the ring.
            if (radius == null || (radius != null && radius <= 0))
            {
                _boostEffect.gameObject.SetActive(false);
                return;
            }
            else
            {
                _boostEffect.gameObject.SetActive(true);
                // The ring is scaled to the diameter, so radius 3 gives scale 6 on every axis.
                _boostEffect.transform.localScale = (2 * Vector3.one) * (float)radius;
            }
        }

        IEnumerator OnEffectOver(float delay)
        {
            yield return new WaitForSeconds(delay);
            StopEffect();
        }
    }
}
