using System;
using Elravan.Common.Resources;
using Elravan.Resources;
using UnityEngine;

namespace Rambo.Common
{
    /// <summary>
    /// Shows the model of a map item or a hero in a dialog: the prefab is loaded from the resource
    /// storage and put under the renderer's own model root, turned by the given rotation. A
    /// rotatable model turns while it is dragged.
    /// </summary>
    public class PreviewRenderer : MonoBehaviour
    {
        private const float RotationSpeed = 0.5f;
        private const string IdleState = "idle";

        [SerializeField] private Transform _modelRoot = null;

        private IResource<GameObject> _resource;
        private GameObject _model;
        private RectTransform _imageRect;
        private bool _rotatable;
        private Vector3? _lastPointer;

        public bool IsLoaded
        {
            get { return _model != null; }
        }

        /// <summary>
        /// setLoading is told true while the prefab loads and false once it is there; onLoaded gets
        /// the model. The preview stays hidden until Show.
        /// </summary>
        public void Init(string prefabId, RectTransform imageRect, Vector3 rotation, bool rotatable,
            Action<bool> setLoading, Action<GameObject> onLoaded)
        {
            _imageRect = imageRect;
            _rotatable = rotatable;
            var root = ModelRoot;
            root.localEulerAngles = rotation;
            Show(false);

            if (setLoading != null)
                setLoading(true);

            _resource = ResourceStorage.Instance.Get<GameObject>(prefabId);
            _resource.GetAsset(prefab =>
            {
                if (this == null)
                    return;

                _model = Instantiate(prefab, root, false);
                if (setLoading != null)
                    setLoading(false);
                if (onLoaded != null)
                    onLoaded(_model);
            });
        }

        public void Show(bool show = true)
        {
            gameObject.SetActive(show);
        }

        /// <summary>
        /// Plays the idle animation of a model that has one.
        /// </summary>
        public void TryShowIdleAnimation()
        {
            if (_model == null)
                return;

            var animator = _model.GetComponentInChildren<Animator>();
            if (animator != null)
                animator.Play(IdleState);
        }

        private Transform ModelRoot
        {
            get { return _modelRoot != null ? _modelRoot : transform; }
        }

        private void Update()
        {
            if (!_rotatable || _model == null)
                return;

            if (!UnityEngine.Input.GetMouseButton(0))
            {
                _lastPointer = null;
                return;
            }

            var pointer = UnityEngine.Input.mousePosition;
            if (_lastPointer.HasValue)
                ModelRoot.Rotate(0f, (_lastPointer.Value.x - pointer.x) * RotationSpeed, 0f, Space.World);
            _lastPointer = pointer;
        }

        private void OnDestroy()
        {
            if (_resource != null)
            {
                _resource.Dispose();
                _resource = null;
            }
        }
    }
}
