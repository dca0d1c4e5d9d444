using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Fx.Libraries
{
    /// <summary>
    /// Moves a map item to its new place over a short time, as after a swap; the owner commits the
    /// place once it is finished.
    /// </summary>
    public class SwapTransition : MonoBehaviour
    {
        private const float Duration = 0.3f;

        private Vector3 _from;
        private Vector3 _to;
        private float _startTime;
        private bool _running;

        public bool IsFinished { get; private set; }

        /// <summary>
        /// The coordinates are the map's: x and y on the ground.
        /// </summary>
        public void Launch(IMapItemView view, Vector2 coords)
        {
            _from = transform.position;
            _to = new Vector3(coords.x, _from.y, coords.y);
            _startTime = Time.time;
            _running = true;
            IsFinished = false;
        }

        private void Update()
        {
            if (!_running)
            {
                return;
            }

            var t = Mathf.Clamp01((Time.time - _startTime) / Duration);
            transform.position = Vector3.Lerp(_from, _to, t);
            if (t >= 1f)
            {
                _running = false;
                IsFinished = true;
            }
        }

        public void Finish()
        {
            transform.position = _to;
            _running = false;
            IsFinished = true;
        }

        /// <summary>
        /// Stops where it is.
        /// </summary>
        public void Cancel()
        {
            _running = false;
        }
    }
}
