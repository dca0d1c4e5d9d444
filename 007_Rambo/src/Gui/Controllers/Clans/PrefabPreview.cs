using Rambo.Common;
using UnityEngine;

namespace Rambo.Gui.Controllers.Clans
{
    /// <summary>
    /// The model of a prefab (the clan carrier) shown in a dialog's image area, turned by the
    /// given rotation; a spinner shows while it loads.
    /// </summary>
    public class PrefabPreview : MonoBehaviour
    {
        [SerializeField]
        private PreviewRenderer _rendererPrefab;

        [SerializeField]
        private RectTransform _imageRect;

        [SerializeField]
        private Vector3 _rotation;

        [SerializeField]
        private bool _rotatable;

        [SerializeField]
        private GameObject _spinner;

        private PreviewRenderer _renderer;
        private bool _visible = true;

        /// <summary>
        /// Replaces the model shown before.
        /// </summary>
        public void SetPrefab(string prefabId)
        {
            DestroyRenderer();
            // Made with no parent, so the 3D model stays out of the GUI hierarchy.
            _renderer = _rendererPrefab.gameObject.InstantiateInParent<PreviewRenderer>((Transform)null, false);
            _renderer.Init(prefabId, _imageRect, _rotation, _rotatable, _spinner.SetActive, model => SetVisible(_visible));
        }

        /// <summary>
        /// The model shows only once loaded, while the dialog is shown.
        /// </summary>
        public void SetVisible(bool visible)
        {
            _visible = visible;
            if (_renderer != null)
                _renderer.Show(visible && _renderer.IsLoaded);
        }

        private void DestroyRenderer()
        {
            if (_renderer != null)
            {
                Destroy(_renderer.gameObject);
                _renderer = null;
            }
        }

        private void OnDestroy()
        {
            DestroyRenderer();
        }
    }
}
