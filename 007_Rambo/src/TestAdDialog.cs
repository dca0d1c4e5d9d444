using System;
using Rambo.Gui;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo
{
    /// <summary>
    /// The development video ad: watching it to the end rewards, closing ends it either way.
    /// </summary>
    [Resource("Gui/TestAdDialog")]
    public class TestAdDialog : GuiController
    {
        [SerializeField] private Button _watchButton;
        [SerializeField] private Button _closeButton;

        /// <summary>
        /// Told whether the reward still has to check that the ad was watched.
        /// </summary>
        public event Action<bool> OnAdWatchedEvent;
        public event Action OnCloseEvent;

        protected override void Start()
        {
            base.Start();
            _watchButton.onClick.AddListener(OnWatchClicked);
            _closeButton.onClick.AddListener(OnCloseClicked);
        }

        private void OnWatchClicked()
        {
            if (OnAdWatchedEvent != null)
                OnAdWatchedEvent(true);
            OnCloseClicked();
        }

        private void OnCloseClicked()
        {
            if (OnCloseEvent != null)
                OnCloseEvent();
            Close();
        }
    }
}
