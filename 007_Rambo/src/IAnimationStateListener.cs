/*
 * Animator listener told when an animation starts and when it completes.
 */
namespace Rambo;

public interface IAnimationStateListener : IAnimatorListener
{
    void AnimationStarted();

    void AnimationCompleted();
}
