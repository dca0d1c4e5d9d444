/*
 * UI effect that can be asked to skip its animation and that exposes its GameObject.
 */
namespace Rambo.Fx
{
    public interface IUiEffectController
    {
        bool SkipAnimation();
        UnityEngine.GameObject gameObject { get; }
    }
}
