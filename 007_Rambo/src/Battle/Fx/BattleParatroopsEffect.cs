/*
 * Location effect that shows itself on start and, when an Animation is assigned, stops and hides
 * itself after one length of that animation's clip. Without an animation it stays active until
 * stopped.
 */
using System.Collections;
using UnityEngine;

namespace Rambo.Battle.Fx
{
    class BattleParatroopsEffect : LocationEffect
    {
        [SerializeField] private Animation _animation;

        public override void StartEffect() {
            base.StartEffect();

            gameObject.SetActive(true);

            if(_animation != null) {
                StartCoroutine(WaitAndRemove(_animation.clip.length));
            }
        }

        public override void StopEffect() {
            base.StopEffect();
            gameObject.SetActive(false);
        }

        IEnumerator WaitAndRemove(float delay) {
            yield return new WaitForSeconds(delay);
            StopEffect();
        }
    }
}
