/*
 * Unit view that starts a parachute animation on Start. Once the landing clip's length has passed,
 * it detaches the parachute to the scene root so the parachute stops following the unit. When the
 * parachute animation reports it is done, the parachute object is destroyed.
 */
using Rambo.Battle.Fx;
using Rambo.Battle.Visualization;
using System.Collections;
using UnityEngine;

namespace Rambo.Battle.View
{
    public class ParatrooperView : UnitView
    {
        [SerializeField]
        private Animation _landingAnimation;
        [SerializeField]
        private EffectMeshAnimator _parachuteAnimator;

        private void Start()
        {
            StartCoroutine(OnLanded(_landingAnimation.clip.length));
            _parachuteAnimator.OnDone += OnParachuteAnimationDone;
            _parachuteAnimator.BeginAnimation();
        }

        private IEnumerator OnLanded(float delay)
        {
            yield return new WaitForSeconds(delay);
            if (_parachuteAnimator != null && _parachuteAnimator.gameObject != null)
            {
                _parachuteAnimator.transform.SetParent(null);
            }
        }

        private void OnParachuteAnimationDone()
        {
            // It unsubscribes before destroying, and nulling the field makes the landing coroutine
            // skip detaching if the parachute is already gone.
            _parachuteAnimator.OnDone -= OnParachuteAnimationDone;
            Destroy(_parachuteAnimator.gameObject);
            _parachuteAnimator = null;
        }
    }
}
