using UnityEngine;

namespace Rambo
{
    /// <summary>
    /// Hands a listener to the StateMachineObserver behaviours of an animator's state machine, so it
    /// hears when the observed states start and complete; a listener that is no
    /// IAnimationStateListener hears nothing.
    /// </summary>
    public static class AnimatorExtensions
    {
        public static void SetListener(this Animator animator, IAnimatorListener listener)
        {
            foreach (var observer in animator.GetBehaviours<StateMachineObserver>())
            {
                observer.SetListener(listener as MonoBehaviour);
            }
        }
    }
}
