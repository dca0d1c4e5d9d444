using System;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// The modal over a full-screen effect (a chest opening, a hero's new skill): it takes the taps
    /// for the effect, shows the effect's texts, the share buttons and the reward drum, and tells
    /// the effect when it is gone.
    /// </summary>
    [Resource("Gui/UiEffectModal")]
    public class UiEffectModal : GuiController
    {
        [SerializeField] private Button _clickArea;
        [SerializeField] private Text _text;
        [SerializeField] private Text _heroName;
        [SerializeField] private Text _heroPartsLabel;
        [SerializeField] private GameObject _shareButtons;
        [SerializeField] private GameObject _drum;
        [SerializeField] private GameObject[] _drumReels;

        private Action _onClick;
        private Action _onClosed;

        /// <summary>
        /// Raised once, when the modal is disposed.
        /// </summary>
        public event Action Disposed;

        public void Init(Action onClick, Action onClosed)
        {
            _onClick = onClick;
            _onClosed = onClosed;

            _clickArea.onClick.RemoveListener(OnClick);
            _clickArea.onClick.AddListener(OnClick);

            SetText(null);
            SetHeroName(null);
            SetHeroPartsLabel(null);
            ShowShareButtons(false);
            HideDrum();
        }

        /// <summary>
        /// The drum spins over the rewards until the reveal; it shows one reel a reward.
        /// </summary>
        public void InitDrum(string chestDefId, OpenChestResult[] result)
        {
            _drum.SetActive(true);

            if (_drumReels == null)
            {
                return;
            }

            for (int i = 0; i < _drumReels.Length; i++)
            {
                _drumReels[i].SetActive(result != null && i < result.Length);
            }
        }

        public void HideDrum()
        {
            _drum.SetActive(false);
        }

        public void SetText(string text)
        {
            SetLabel(_text, text);
        }

        public void SetHeroName(string heroName)
        {
            SetLabel(_heroName, heroName);
        }

        public void SetHeroPartsLabel(string text)
        {
            SetLabel(_heroPartsLabel, text);
        }

        public void ShowShareButtons(bool show)
        {
            _shareButtons.SetActive(show);
        }

        private static void SetLabel(Text label, string text)
        {
            label.gameObject.SetActive(!string.IsNullOrEmpty(text));
            label.text = text;
        }

        private void OnClick()
        {
            if (_onClick != null)
            {
                _onClick();
            }
        }

        protected override void OnDispose()
        {
            _clickArea.onClick.RemoveListener(OnClick);

            var onClosed = _onClosed;
            _onClick = null;
            _onClosed = null;
            if (onClosed != null)
            {
                onClosed();
            }

            base.OnDispose();

            if (Disposed != null)
            {
                Disposed();
                Disposed = null;
            }
        }
    }
}
