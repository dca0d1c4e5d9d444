using System;
using UnityEngine;

namespace Elravan.Gui
{
    /// <summary>
    /// Raises OnBackButton when the device's back button (Escape) is pressed, unless processing
    /// is disabled.
    /// </summary>
    public class BackButtonListener : MonoBehaviour
    {
        public event Action OnBackButton;

        public bool DisableProcessing { get; set; }

        private void Update()
        {
            if (DisableProcessing || !Input.GetKeyUp(KeyCode.Escape))
                return;

            if (OnBackButton != null)
                OnBackButton();
        }
    }
}
