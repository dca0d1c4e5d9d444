/*
 * Time-based napalm effect that, once started, shows and plays its mesh animation and hides itself
 * when the animation reports done. StopEffect is overridden empty, so a stop call does not end it
 * early.
 */
using UnityEngine;
using Rambo.Battle.Visualization;

namespace Rambo.Battle.Fx
{
    public class BattleNapalmEffect : BattleTimeEffect
    {
        [SerializeField] 
        private EffectMeshAnimator _animator;

        protected override string DefId {
            get { return "napalm"; }
        }

        protected override void OnEffectStarted() {
            base.OnEffectStarted();

            if(_animator != null) {
                _animator.gameObject.SetActive(true);
                _animator.OnDone += OnAnimationDone;

                _animator.BeginAnimation();
            }
        }

        public override void StopEffect() {
            // ignore
        }

        void OnAnimationDone() {
            // Unsubscribing keeps a later start from adding a second handler.
            _animator.OnDone -= OnAnimationDone;

            _animator.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
