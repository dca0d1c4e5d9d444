using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// One of the rewards the subscription dialog shows: its icon and the counts text ("1-3"). A
    /// hero part is clickable (it opens the hero's info) and marks a hero only the subscription
    /// gives.
    /// </summary>
    public class SubscriptionRewardElement : MonoBehaviour
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _counts;
        [SerializeField] private GameObject _uniqueMark;
        [SerializeField] private Button _button;

        private Action _onClick;

        public void Init(string iconId, bool clickable = false, bool unique = false, string counts = null,
            Action onClick = null)
        {
            _icon.SetLoadableSprite(iconId);

            var hasCounts = !string.IsNullOrEmpty(counts);
            _counts.gameObject.SetActive(hasCounts);
            _counts.text = hasCounts ? counts : null;

            if (_uniqueMark != null)
                _uniqueMark.SetActive(unique);

            _onClick = onClick;
            if (_button != null)
            {
                _button.interactable = clickable;
                _button.onClick.RemoveListener(OnClick);
                if (clickable)
                    _button.onClick.AddListener(OnClick);
            }
        }

        private void OnClick()
        {
            if (_onClick != null)
                _onClick();
        }

        private void OnDestroy()
        {
            if (_button != null)
                _button.onClick.RemoveListener(OnClick);
            _onClick = null;
        }
    }
}
