/*
 * Passes one listener MonoBehaviour to every StateMachineObserver behaviour on the attached
 * Animator. The listener is re-applied when the component is enabled and whenever a new listener
 * is set.
 */
using UnityEngine;

namespace Rambo
{

    [RequireComponent(typeof(Animator))]
    public class ObservableAnimator : MonoBehaviour
    {
        private Animator       _animator;
        private MonoBehaviour _listener;

        private Animator Animator
        {
            // Looks up the Animator on first use and caches it.
            get { return _animator != null ? _animator : (_animator = GetComponent<Animator>()); }
        }

        private void OnEnable()
        {
            ResetListener();
        }

        private void ResetListener()
        {
            foreach (var observer in Animator.GetBehaviours<StateMachineObserver>())
            {
                observer.SetListener(_listener);
            }
        }

        public void SetListener(MonoBehaviour listener)
        {
            _listener = listener;
            
            ResetListener();
        }
    }
}
