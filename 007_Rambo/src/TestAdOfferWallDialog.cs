/*
 * A Unity dialog loaded from the resource path in its attribute. Start wires the three buttons,
 * and each click raises one of three events for whoever subscribed. The reward and seconds fields
 * are parsed as integers, and the close button raises its event before the dialog closes itself.
 */
using System;
using Rambo.Gui;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo
{
    /// <summary>
    /// The development offerwall: an offer is completed at once, or after the given seconds, for
    /// the reward typed in.
    /// </summary>
    [Resource("Gui/TestAdOfferWallDialog")]
    public class TestAdOfferWallDialog : GuiController
    {
        /// <summary>
        /// Inspector-assigned references. Start uses the three buttons directly, so a missing one
        /// throws there.
        /// </summary>
        [SerializeField] private InputField _rewardInput;
        [SerializeField] private InputField _secondsInput;
        [SerializeField] private Button _completeNowButton;
        [SerializeField] private Button _completeWaitButton;
        [SerializeField] private Button _closeButton;

        public event Action OnAdCloseEvent;
        public event Action<int> OnOfferCompleteNowEvent;
        /// <summary>
        /// Told the reward and the seconds to wait.
        /// </summary>
        public event Action<int, int> OnOfferCompleteWaitEvent;

        protected override void Start()
        {
            base.Start();
            // Listeners are added after base.Start and are never removed; they last as long as the
            // buttons.
            _completeNowButton.onClick.AddListener(OnCompleteNowClicked);
            _completeWaitButton.onClick.AddListener(OnCompleteWaitClicked);
            _closeButton.onClick.AddListener(OnCloseClicked);
        }

        private static int Read(InputField field)
        {
            int value;
            // Text that isn't an int becomes 0. For example, "25" gives 25, while "", "abc" or
            // "1.5" give 0.
            return int.TryParse(field.text, out value) ? value : 0;
        }

        private void OnCompleteNowClicked()
        {
            // Raised only when someone subscribed. With no subscriber the click does nothing and
            // the dialog stays open.
            if (OnOfferCompleteNowEvent != null)
                OnOfferCompleteNowEvent(Read(_rewardInput));
        }

        private void OnCompleteWaitClicked()
        {
            if (OnOfferCompleteWaitEvent != null)
                OnOfferCompleteWaitEvent(Read(_rewardInput), Read(_secondsInput));
        }

        private void OnCloseClicked()
        {
            // The event runs while the dialog is still open. Close follows whether or not anyone
            // listened.
            if (OnAdCloseEvent != null)
                OnAdCloseEvent();
            Close();
        }
    }
}
