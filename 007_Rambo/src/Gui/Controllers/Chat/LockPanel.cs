/*
 * Overlay panel with localized message and button text. Init stores the click action that
 * OnButtonClicked runs, and visibility is the game object's active state.
 */
using Elravan.Locale;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Chat
{
    public class LockPanel : MonoBehaviour
    {
        [SerializeField] Text _messageText;
        [SerializeField] Text _buttonText;
        
        private Action _onButtonClick;

        public bool IsVisible => gameObject.activeSelf;

        public void Init(string message, string buttonText, Action onButtonClick)
        {
            _messageText.text = (string) message.Localize();
            _buttonText.text = (string) buttonText.Localize();
            _onButtonClick = onButtonClick;
        }

        public void SetVisible(bool isVisible)
        {
            gameObject.SetActive(isVisible);
        }

        /// <summary>
        /// Does nothing until Init has supplied an action.
        /// </summary>
        public void OnButtonClicked()
        {
            _onButtonClick?.Invoke();
        }
    }
}
