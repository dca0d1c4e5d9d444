/*
 * Title-and-text tooltip whose background height follows the layout's preferred height plus
 * padding. Init hides an empty title and resets the fade. Fade-in starts only after one Update has
 * passed since Init, giving the layout a frame to size itself, and quality level 0 skips the fade.
 */
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements.Tooltips
{
    public class SimpleTooltip : Tooltip
    {
        [SerializeField] private float _padding;
        [SerializeField] private Text _title;
        [SerializeField] private Text _label;
        [SerializeField] private RectTransform _back;
        [SerializeField] private VerticalLayoutGroup _layout;

        private bool _layoutInited = false;

        public virtual void Init(LocalizedString title, LocalizedString text)
        {
            _layoutInited = false;
            gameObject.SetActive(false);
            if (_title != null)
            {
                _title.gameObject.SetActive(!string.IsNullOrEmpty(title));
                _title.text = title;
            }
            _label.text = text;
            Show();
            _fading = AnimationState.None;
        }

        protected override void Update()
        {
            // Resizes only on a real difference. Example: preferred height 120 plus padding 20
            // gives a back height of 140.
            if (Mathf.Abs(_back.sizeDelta.y - _layout.preferredHeight - _padding) > float.Epsilon)
            {
                _back.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _layout.preferredHeight + _padding);
                
            }

            // _layoutInited is false during the first Update after Init, so the fade starts on the
            // second.
            if (_layoutInited && _fading == AnimationState.None)
            {
                if (QualitySettings.GetQualityLevel() != 0)
                {
                    _fading = AnimationState.FadeIn;
                }
                else
                {
                    _fading = AnimationState.None;
                }
            }
            base.Update();
            _layoutInited = true;
        }
    }
}
