/*
 * Shows an informers counter with an optional countdown, and opens the informers dialog when
 * clicked. Init must run before anything else. It stores the GUI manager, passes the time provider
 * to the countdown label, starts an asynchronous sprite load and registers the click handler. The
 * icon replaces the spinner once the sprite load finishes. Callers then drive the view through
 * SetEndTime or HideTimer and UpdateCounter, and Dispose releases the sprite resource handle.
 */
using JetBrains.Annotations;
using Elravan.Common;
using Elravan.Resources;
using Rambo.Gui;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using System;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Common.Resources;

namespace Assets.Scripts.Rambo.Gui.Controllers.Elements
{
    internal class InboxInformersIndicator : MonoBehaviour, IDisposable
    {
        #region Fields

        private const string _itemImageKey = "icon_informan";

        [SerializeField] private CountdownTillEndTimeLabel _progressBar;
        [SerializeField] private Text _informersCount;
        [SerializeField] private Image _itemImage;
        [SerializeField] private GameObject _spinner;
        [SerializeField] private Button _button;

        [SerializeField] private Color _baseOpenedColor;
        [SerializeField] private Color _baseLockedColor;

        private IResource<Sprite> _imageLoader;
        private IGuiManager _guiManager;
        #endregion

        #region Init

        public void Init([NotNull] TimeProvider timeProvider,[NotNull] IGuiManager guiManager)
        {
            _guiManager = guiManager;
            _progressBar.Init(timeProvider);

            // Releasing the handle from an earlier Init lets Init run again without holding two
            // resource handles for the same icon.
            if (_imageLoader != null)
            {
                _imageLoader.Dispose();
            }

            _imageLoader = ResourceStorage.Instance.Get<Sprite>(_itemImageKey);
            // OnImageLoaded fires later, so the spinner stays visible until the sprite arrives.
            _imageLoader.GetAsset(OnImageLoaded);

            _button.onClick.AddListener(OnClick);
        }

        private void OnClick()
        {
            _guiManager.ShowDialog<InformersView>();
        }

        private void OnImageLoaded(Sprite sprite)
        {
            _itemImage.sprite = sprite;
            _itemImage.gameObject.SetActive(true);
            _spinner.gameObject.SetActive(false);
        }
        #endregion

        public void HideTimer()
        {
            _progressBar.gameObject.SetActive(false);
        }

        public void SetEndTime(long endTime)
        {
            // The countdown is made visible again here because HideTimer may have switched it off
            // earlier.
            _progressBar.gameObject.SetActive(true);
            _progressBar.SetEndTime(endTime);
        }

        public void UpdateCounter(int progress, int count)
        {
            // The counter keeps the locked color until progress reaches count. For example, 2/5 is
            // shown locked, while 5/5 or 6/5 is shown opened.
            _informersCount.color = progress < count ? _baseLockedColor : _baseOpenedColor;
            _informersCount.text = $"{progress}/{count}";
        }

        public void Dispose()
        {
            // The null check lets Dispose run safely even if Init never ran.
            if (_imageLoader != null)
            {
                _imageLoader.Dispose();
            }
        }
    }
}
