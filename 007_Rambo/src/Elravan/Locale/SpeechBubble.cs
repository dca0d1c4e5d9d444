using System;
using Rambo.Gui.Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace Elravan.Locale
{
    /// <summary>
    /// The tutorial character's speech bubble: its text, turned to the side the character stands
    /// on, an optional icon, and an optional button that shows the unit the text is about.
    /// </summary>
    public class SpeechBubble : MonoBehaviour
    {
        [SerializeField] private Text _text;
        [SerializeField] private Image _icon;
        [SerializeField] private Button _unitViewButton;

        public void InitSpeechBubbleContent(LocalizedString text, TutorialNpc.NpcLocation position, string icon, Action onUnitView)
        {
            if (_text != null)
                _text.text = text;

            // The bubble's tail points at the character: mirrored for one on the right.
            var scale = transform.localScale;
            scale.x = Mathf.Abs(scale.x) * (position == TutorialNpc.NpcLocation.Right ? -1 : 1);
            transform.localScale = scale;
            if (_text != null)
            {
                var textScale = _text.transform.localScale;
                textScale.x = Mathf.Abs(textScale.x) * (position == TutorialNpc.NpcLocation.Right ? -1 : 1);
                _text.transform.localScale = textScale;
            }

            if (_icon != null)
            {
                _icon.gameObject.SetActive(!string.IsNullOrEmpty(icon));
                if (!string.IsNullOrEmpty(icon))
                    _icon.sprite = UnityEngine.Resources.Load<Sprite>(icon);
            }

            if (_unitViewButton != null)
            {
                _unitViewButton.gameObject.SetActive(onUnitView != null);
                _unitViewButton.onClick.RemoveAllListeners();
                if (onUnitView != null)
                    _unitViewButton.onClick.AddListener(() => onUnitView());
            }
        }
    }
}
