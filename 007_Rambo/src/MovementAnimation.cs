using System;
using System.Collections;
using UnityEngine;

namespace Rambo
{
    /// <summary>
    /// Moves a point from one position to another over a time, on a coroutine of its owner, and
    /// hands each step to a setter (a camera's look point, a scroll content's position). With
    /// acceleration the motion eases in and out. OnComplete fires when the target is reached, not
    /// when the animation is stopped.
    /// </summary>
    public class MovementAnimation : IDisposable
    {
        private readonly MonoBehaviour _owner;
        private Coroutine _coroutine;

        public event Action OnComplete;

        public MovementAnimation(MonoBehaviour owner)
        {
            _owner = owner;
        }

        public bool IsActive
        {
            get { return _coroutine != null; }
        }

        /// <summary>
        /// A running animation is stopped first; a time of zero or less moves at once.
        /// </summary>
        public void MoveAnimated(Vector3 from, Vector3 to, float time, Action<Vector3> setter, bool withAcceleration = false)
        {
            StopAnimation();
            _coroutine = _owner.StartCoroutine(Move(from, to, time, setter, withAcceleration));
        }

        public void StopAnimation()
        {
            if (_coroutine == null)
                return;

            if (_owner != null)
                _owner.StopCoroutine(_coroutine);
            _coroutine = null;
        }

        public void Dispose()
        {
            StopAnimation();
            OnComplete = null;
        }

        private IEnumerator Move(Vector3 from, Vector3 to, float time, Action<Vector3> setter, bool withAcceleration)
        {
            float elapsed = 0f;
            while (elapsed < time)
            {
                float k = Mathf.Clamp01(elapsed / time);
                if (withAcceleration)
                    k = k * k * (3f - 2f * k);
                setter(Vector3.Lerp(from, to, k));
                yield return null;
                elapsed += Time.deltaTime;
            }

            setter(to);
            _coroutine = null;
            if (OnComplete != null)
                OnComplete();
        }
    }
}
