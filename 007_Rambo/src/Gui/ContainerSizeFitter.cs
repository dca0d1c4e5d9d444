/*
 * Resizes this object's RectTransform every frame, in edit mode too, to the preferred width or
 * height reported by a layout element on another object. OnEnable caches both components, and
 * Update does nothing if the content object has no layout element.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui
{
    [ExecuteInEditMode]
    public class ContainerSizeFitter : MonoBehaviour
    {
        [SerializeField] private GameObject _contentObj;
        [SerializeField] private bool _fitWidth;
        [SerializeField] private bool _fitHeight;

        private RectTransform _container;

        private ILayoutElement _content;

        private void OnEnable()
        {
            if (_container == null)
            {
                _container = GetComponent<RectTransform>();
            }

            _content = _contentObj.GetComponent(typeof(ILayoutElement)) as ILayoutElement;
        }

        private void Update()
        {
            // Only one axis is fitted at a time: if both flags are set, width fitting is switched
            // off for good and height wins.
            if (_fitHeight && _fitWidth)
            {
                _fitWidth = false;
            }

            if (_content == null)
            {
                return;
            }

            if (_fitWidth)
            {
                // The resize is skipped when the stored size already matches the preferred size.
                if (Mathf.Abs(_container.sizeDelta.x - _content.preferredWidth) > float.Epsilon)
                {
                    _container.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,
                                                      _content.preferredWidth);
                }
            }
            

            if (_fitHeight)
            {
                if (Mathf.Abs(_container.sizeDelta.y - _content.preferredHeight) > float.Epsilon)
                {
                    _container.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,
                                                      _content.preferredHeight);
                }
            }
        }
    }
}
