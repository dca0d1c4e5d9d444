/*
 * List item with a show animation: it is prepared, played with a finish callback and a percent,
 * reset or stopped.
 */
using Elravan.Gui;
using System;

namespace Rambo.Gui
{
    public interface IListAnimatedItem
    {
        void PrepareToShowAnimation();
        void ResetAnimationState();
        void PlayShowAnimation(Action onFinish, float percent);
        void StopAnimation();
    }
}
