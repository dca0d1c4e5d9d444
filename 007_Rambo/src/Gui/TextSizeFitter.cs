/*
 * Sizes a LayoutElement and its RectTransform to the text's preferred size plus padding. It
 * recomputes whenever the Text marks its layout dirty, and also runs in edit mode. Only one axis
 * is fitted at a time.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(LayoutElement))]
    public class TextSizeFitter : MonoBehaviour
    {
        [SerializeField]
        Text _text;
        [SerializeField]
        Vector2 _padding;
        [SerializeField]
        bool _fitWidth;
        [SerializeField]
        bool _fitHeight;

        LayoutElement _layoutElement;

        void OnEnable()
        {
            // The LayoutElement is looked up on the first enable and cached.
            if (_layoutElement == null)
                _layoutElement = GetComponent<LayoutElement>();
            OnTextLayoutChange();
            // After the first pass, later text changes update the size through this callback until
            // OnDisable removes it.
            _text.RegisterDirtyLayoutCallback(OnTextLayoutChange);
        }

        void OnDisable()
        {
            _text.UnregisterDirtyLayoutCallback(OnTextLayoutChange);
        }

        void OnTextLayoutChange()
        {
            var trans = (RectTransform)_layoutElement.transform;
            // Width wins: if both flags are set, only the width is fitted. For example, a
            // preferredWidth of 120 with a padding.x of 10 gives a minWidth and sizeDelta.x of
            // 130.
            if (_fitWidth)
            {
                _layoutElement.minWidth = _text.preferredWidth + _padding.x;
                trans.sizeDelta = new Vector2(_layoutElement.minWidth, trans.sizeDelta.y);
            }
            else if (_fitHeight)
            {
                _layoutElement.minHeight = _text.preferredHeight + _padding.y;
                trans.sizeDelta = new Vector2(trans.sizeDelta.x, _layoutElement.minHeight);
            }
        }

        /// <summary>
        /// Lets callers recompute the size without waiting for a dirty-layout callback.
        /// </summary>
        public void ForceUpdate()
        {
            OnTextLayoutChange();
        }
    }
}
