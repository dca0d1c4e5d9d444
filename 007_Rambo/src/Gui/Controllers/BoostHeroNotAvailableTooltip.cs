using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// The tooltip of a boost dialog button that cannot be used yet: why, and optionally a button
    /// that leads to where the missing thing can be got.
    /// </summary>
    public class BoostHeroNotAvailableTooltip : HelpTooltipContentBase
    {
        [SerializeField] private Text _text = null;
        [SerializeField] private Button _button = null;
        [SerializeField] private Text _buttonText = null;

        /// <summary>
        /// Without an action the button is hidden; without a button text it keeps its own.
        /// </summary>
        public void Init(string text, Action onButtonClick = null, string buttonText = null)
        {
            _text.text = text;

            _button.onClick.RemoveAllListeners();
            _button.gameObject.SetActive(onButtonClick != null);
            if (onButtonClick == null)
                return;

            _button.onClick.AddListener(() => onButtonClick());
            if (buttonText != null)
                _buttonText.text = buttonText;
        }
    }
}
