using UnityEngine;

namespace Rambo.Common.GuideContent
{
    /// <summary>
    /// Lifts a map object while the player carries it to a new place and lets it bob there; the
    /// object sits back where it was when the component is destroyed.
    /// </summary>
    public class Levitation : MonoBehaviour
    {
        [SerializeField] private float _height = 1.5f;
        [SerializeField] private float _amplitude = 0.25f;

        /// <summary>
        /// Full bobs per second.
        /// </summary>
        [SerializeField] private float _frequency = 1f;

        private Vector3 _startPosition;
        private float _startTime;

        private void Awake()
        {
            _startPosition = transform.localPosition;
            _startTime = Time.time;
        }

        private void Update()
        {
            var phase = (Time.time - _startTime) * _frequency * 2f * Mathf.PI;
            transform.localPosition = _startPosition + Vector3.up * (_height + _amplitude * Mathf.Sin(phase));
        }

        private void OnDestroy()
        {
            transform.localPosition = _startPosition;
        }
    }
}
