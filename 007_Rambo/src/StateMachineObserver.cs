using UnityEngine;

namespace Rambo
{
    /// <summary>
    /// A state machine behaviour that tells its listener when the animator enters the state
    /// (AnimationStarted) and leaves it (AnimationCompleted). ObservableAnimator hands the listener
    /// to it.
    /// </summary>
    public class StateMachineObserver : StateMachineBehaviour
    {
        private IAnimationStateListener _listener;

        public void SetListener(MonoBehaviour listener)
        {
            _listener = listener as IAnimationStateListener;
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (_listener != null)
                _listener.AnimationStarted();
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (_listener != null)
                _listener.AnimationCompleted();
        }
    }
}
