using System;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Rambo.Audio
{
    /// <summary>
    /// The options dialog's popup with the player's id; its copy button is the dialog's own
    /// (OnCopyIdButton), which hides the popup.
    /// </summary>
    public class UserDataPopup : MonoBehaviour
    {
        [SerializeField] private GameObject _panel;
        [SerializeField] private Text _userIdText;

        /// <summary>
        /// Takes what the options dialog hands its parts; the popup shows the player's id only.
        /// </summary>
        public void Init(IDataCenter dataCenter, ISharedLogic logic, IGuiManager guiManager, Action closeDialog)
        {
            _userIdText.text = logic.Data.self.userId;
            Hide();
        }

        public void Hide()
        {
            _panel.SetActive(false);
        }

        public void Toggle()
        {
            _panel.SetActive(!_panel.activeSelf);
        }

        public void Dispose()
        {
            Hide();
        }
    }
}
