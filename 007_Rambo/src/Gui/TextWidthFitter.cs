/*
 * Keeps a LayoutElement's minimum width equal to the text's preferred width plus padding, capped
 * at a maximum, and updates it whenever the Text marks its layout dirty.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(LayoutElement))]
    public class TextWidthFitter : MonoBehaviour
    {
        [SerializeField]
        Text _text;
        [SerializeField]
        float _padding;
        [SerializeField]
        float _maxWidth = 1920;

        LayoutElement _layoutElement;

        void OnEnable()
        {
            if (_layoutElement == null)
                _layoutElement = GetComponent<LayoutElement>();
            OnTextLayoutChange();
            _text.RegisterDirtyLayoutCallback(OnTextLayoutChange);
        }

        void OnDisable()
        {
            _text.UnregisterDirtyLayoutCallback(OnTextLayoutChange);
        }

        void OnTextLayoutChange()
        {
            // For example, a preferredWidth of 2000 with a padding of 20 is capped to the default
            // 1920.
            _layoutElement.minWidth = Mathf.Min(_text.preferredWidth + _padding, _maxWidth);
        }
    }
}
