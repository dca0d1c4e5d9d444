/*
 * Smoke area effect that sizes its particles, particle density and range marker from the
 * provider's range, on top of the timed lifecycle of the base class.
 */
using UnityEngine;
using evtedor.battle;
using haxe.root;

namespace Rambo.Battle.Fx
{
    public class BattleSmokeEffect : BattleTimeEffect
    {
        [SerializeField]
        private MeshParticlesAnimator _smokeParticles;

        [SerializeField]
        private Transform _rangeEffect;

        // hardcode значение размера, на который рассчитан эффект
        [SerializeField]
        private float _baseEffectSize = 4.25f;
        [SerializeField]
        private float _minDensity;
        [SerializeField]
        private float _maxDensity = 1.0f;
     
        protected override string DefId
        {
            get
            {
                return "smoke";
            }
        }

        public override void Init(State state, Array args, IFxDataProvider fxDataProvider)
        {
            base.Init(state, args, fxDataProvider);
            // The range is divided by 100 to get the size, so a range of 425 gives 4.25.
            float size = (float)fxDataProvider.getRealRange() / 100;
            SetSize(size);
        }

        private void SetSize(float size)
        {
            SetSmokeScale(size);
            SetSmokeDensity(size);
            SetRangeScale(size);
        }

        private void SetSmokeScale(float size)
        {
            // Smoke grows half as fast as the size relative to _baseEffectSize. At size 8.5 with
            // base 4.25, scale is 1 and the particles get 1.5; a size equal to the base leaves
            // them at 1.
            float scale = (size - _baseEffectSize) / _baseEffectSize;

            var smokeScale = (1 + scale * 0.5f) * Vector3.one;
            _smokeParticles.transform.localScale = smokeScale;
        }

        private void SetSmokeDensity(float size)
        {
            // Density is size over base, clamped to the configured bounds, so size 8.5 gives 2,
            // which is cut to _maxDensity.
            float smokeDencity = size / _baseEffectSize;
            smokeDencity = Mathf.Clamp(smokeDencity, _minDensity, _maxDensity); 

            _smokeParticles.SetMaxSpawnPropertyValue(smokeDencity);
        }

        private void SetRangeScale(float size)
        {
            _rangeEffect.localScale = size * Vector3.one;
        }
    }
}
