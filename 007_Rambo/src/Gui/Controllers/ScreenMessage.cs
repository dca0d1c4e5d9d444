using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// The persistent message layer over all screens: alerts, warnings and messages show one at a
    /// time in the message panel, the connection indicator shows while a request waits, and a
    /// pinned text is read again from its provider every second until it is hidden.
    /// </summary>
    [Resource("Gui/ScreenMessage")]
    public class ScreenMessage : GuiController
    {
        private const float DefaultDelay = 3f;
        private const float PinnedTextUpdatePeriod = 1f;

        [SerializeField] private GameObject _messagePanel;
        [SerializeField] private Text _messageText;
        [SerializeField] private Color _alertColor = Color.red;
        [SerializeField] private Color _warningColor = Color.yellow;
        [SerializeField] private Color _messageColor = Color.white;
        [SerializeField] private GameObject _connectionIndicator;
        [SerializeField] private GameObject _pinnedPanel;
        [SerializeField] private Text _pinnedText;

        private readonly Queue<Message> _messages = new Queue<Message>();
        private Coroutine _showing;
        private Func<string> _pinnedTextProvider;
        private float _pinnedTextUpdateTime;

        public void ShowAlert(string text)
        {
            Show(text, _alertColor, DefaultDelay);
        }

        /// <summary>
        /// A negative delay shows the warning for the default time.
        /// </summary>
        public void ShowWarning(string text, float delay = -1)
        {
            Show(text, _warningColor, delay < 0 ? DefaultDelay : delay);
        }

        public void ShowMessage(string text)
        {
            Show(text, _messageColor, DefaultDelay);
        }

        public void ShowConnection(bool connecting)
        {
            _connectionIndicator.SetActive(connecting);
        }

        /// <summary>
        /// The provider is read at once and then every second; it may hide the pinned text itself.
        /// </summary>
        public void ShowPinnedTextUpdated(Func<string> text)
        {
            _pinnedTextProvider = text;
            _pinnedPanel.SetActive(true);
            UpdatePinnedText();
        }

        public void HidePinnedText()
        {
            _pinnedTextProvider = null;
            _pinnedPanel.SetActive(false);
        }

        private void Update()
        {
            if (_pinnedTextProvider != null && Time.unscaledTime >= _pinnedTextUpdateTime)
            {
                UpdatePinnedText();
            }
        }

        private void UpdatePinnedText()
        {
            var provider = _pinnedTextProvider;
            if (provider == null)
            {
                return;
            }

            _pinnedTextUpdateTime = Time.unscaledTime + PinnedTextUpdatePeriod;
            _pinnedText.text = provider();
        }

        private void Show(string text, Color color, float delay)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            _messages.Enqueue(new Message { Text = text, Color = color, Delay = delay });
            if (_showing == null)
            {
                _showing = StartCoroutine(ShowMessages());
            }
        }

        private IEnumerator ShowMessages()
        {
            while (_messages.Count > 0)
            {
                var message = _messages.Dequeue();
                _messageText.text = message.Text;
                _messageText.color = message.Color;
                _messagePanel.SetActive(true);

                yield return new WaitForSeconds(message.Delay);
            }

            _messagePanel.SetActive(false);
            _showing = null;
        }

        protected override void OnDispose()
        {
            _messages.Clear();
            _pinnedTextProvider = null;
            base.OnDispose();
        }

        private struct Message
        {
            public string Text;
            public Color Color;
            public float Delay;
        }
    }
}
