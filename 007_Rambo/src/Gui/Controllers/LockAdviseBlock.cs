/*
 * Shows a localized "not available" message with an optional go-to button, and hides it again.
 * ShowNotAvailable activates the block, shows the button only when a callback is given, and stores
 * that callback for GotoNotAvailable.
 */
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Rambo.Tutorial;
using System;

namespace Rambo.Gui.Controllers
{
    public class LockAdviseBlock : MonoBehaviour
    {
        [SerializeField] private Text           _notAvailableLabel;
        [SerializeField] private SpecialButton  _notAvailableButton;

        private Action _notAvailableGotoAction;

        private void HideNotAvailable()
        {
            gameObject.SetActive(false);
            _notAvailableGotoAction = null;
        }

        public void ShowNotAvailable(string label, Action onGotoButtonClicked = null)
        {
            gameObject.SetActive(true);
            // Clearing listeners first keeps repeated calls from stacking several click handlers.
            _notAvailableButton.onClick.RemoveAllListeners();
            _notAvailableButton.onClick.AddListener(GotoNotAvailable);
            _notAvailableButton.gameObject.SetActive(onGotoButtonClicked != null);
            _notAvailableLabel.text = label.Localize();
            _notAvailableGotoAction = onGotoButtonClicked;
        }

        public void GotoNotAvailable()
        {
            // Without a stored callback, a click does nothing.
            if (_notAvailableGotoAction != null)
                _notAvailableGotoAction();
        }
    }
}
