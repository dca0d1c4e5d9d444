using UnityEngine;

namespace Rambo.Common
{
    /// <summary>
    /// The shadow projector of a game camera: only the active camera's projector renders, and it
    /// follows the camera's look point, its size growing with the zoom out.
    /// </summary>
    public class ShadowProjectorManager : MonoBehaviour
    {
        private static ShadowProjectorManager _active;

        [SerializeField]
        private Camera _projectorCamera;
        [SerializeField]
        private Vector3 _offset;
        [SerializeField]
        private float _minSize = 20f;
        [SerializeField]
        private float _maxSize = 60f;

        /// <summary>
        /// Switches the previous camera's projector off; at the lowest quality there are no
        /// projected shadows.
        /// </summary>
        public void SetActive()
        {
            if (_active != null && _active != this)
            {
                _active.SetProjectorEnabled(false);
            }

            _active = this;
            SetProjectorEnabled(QualitySettings.GetQualityLevel() > 0);
        }

        /// <summary>
        /// 0 at the closest zoom, 1 at the farthest.
        /// </summary>
        public void SetZoomFactor(float factor)
        {
            _projectorCamera.orthographicSize = Mathf.Lerp(_minSize, _maxSize, Mathf.Clamp01(factor));
        }

        public void SetLookPoint(Vector3 lookPoint)
        {
            _projectorCamera.transform.position = lookPoint + _offset;
        }

        private void SetProjectorEnabled(bool enabled)
        {
            _projectorCamera.gameObject.SetActive(enabled);
        }

        private void OnDestroy()
        {
            if (_active == this)
            {
                _active = null;
            }
        }
    }
}
