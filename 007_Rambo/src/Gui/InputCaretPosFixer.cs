/*
 * Pins the InputField caret at a position computed on selection. That position is the text
 * component's local position plus an upward offset scaled by screen height over the canvas
 * reference height, raised to 1.6. LateUpdate then reapplies the position whenever the caret has
 * moved off it.
 */
using Rambo.Gui.Canvases;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rambo.Gui
{
    [RequireComponent(typeof(InputField))]
    public class InputCaretPosFixer : MonoBehaviour, ISelectHandler
    {
        [SerializeField] private float _fixOffset;
        private RectTransform _caretTransform;
        private RectTransform _textTransform;
        private Vector3 _caretFixedPosition;

        public void OnSelect(BaseEventData eventData)
        {
            var inputField = gameObject.GetComponent<InputField>();
            if (inputField != null)
            {
                _textTransform = _textTransform ?? (RectTransform) inputField.textComponent.transform;
                _caretTransform = _caretTransform
                    ?? (RectTransform) transform.Find(gameObject.name + " Input Caret");

                var canvasScaler = FindObjectOfType<StaticCanvas>().GetComponent<CanvasScaler>();
                if (_textTransform != null)
                {
                    // Example: a screen height of 1536 over a reference height of 768 gives a
                    // ratio of 2, and 2^1.6 ≈ 3.03, so an offset of 10 lifts the caret about 30
                    // units. This needs a StaticCanvas with a CanvasScaler in the scene.
                    _caretFixedPosition = _textTransform.localPosition
                                          + Vector3.up *_fixOffset* Mathf.Pow(Screen.height / canvasScaler.referenceResolution.y, 1.6f);
                }
            }
        }

        private void LateUpdate()
        {
            if (_caretTransform != null && _caretTransform.localPosition != _caretFixedPosition)
            {
                _caretTransform.anchoredPosition = _caretFixedPosition;
            }
        }
    }
}
