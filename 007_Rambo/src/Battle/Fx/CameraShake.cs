using UnityEngine;

namespace Rambo.Battle.Fx
{
    /// <summary>
    /// Shakes the camera it sits on for a moment, fading out, then puts it back where it was.
    /// </summary>
    public class CameraShake : MonoBehaviour
    {
        [SerializeField]
        private float _duration = 0.5f;
        [SerializeField]
        private float _magnitude = 0.3f;

        private Vector3 _restPosition;
        private float _timeLeft;

        /// <summary>
        /// A shake begun during another starts over from the first one's rest position.
        /// </summary>
        public void BeginShake()
        {
            if (_timeLeft <= 0f)
                _restPosition = transform.localPosition;
            _timeLeft = _duration;
        }

        private void LateUpdate()
        {
            if (_timeLeft <= 0f)
                return;

            _timeLeft -= Time.deltaTime;
            if (_timeLeft <= 0f)
            {
                transform.localPosition = _restPosition;
                return;
            }

            var strength = _magnitude * _timeLeft / _duration;
            transform.localPosition = _restPosition + new Vector3(
                Random.Range(-strength, strength),
                Random.Range(-strength, strength),
                0f);
        }
    }
}
