/*
 * Drives the loading screen. When awakened it sizes the background and picks its image. Each
 * LateUpdate then mirrors a progress provider into a fill bar and a status label, and rotates
 * tips. LateUpdate does nothing until SetProgressProvider is called. Tips come from one of two
 * serialized lists, chosen by the first-session preference, and are picked again once localization
 * finishes loading. Disposal clears the first-session flag and raises Closed.
 */
using System;
using System.Collections.Generic;
using Elravan.EditorShared;
using Elravan.Locale;
using Rambo.Common;
using Rambo.Initialization;
using Rambo.Services.ModelServices.Events;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/ScreenLoading")]
    public class ScreenLoading : GuiController
    {
        public event Action Closed;

        [SerializeField] private RectTransform _background;

        [SerializeField] private Image _backgroundImage;
        [SerializeField] private SpritesMap _bgSprites;
        [SerializeField] private Image _progressBar;
        [SerializeField] private Text _loadingText;
        [SerializeField] private Text _infoText;

        [SerializeField] private List<string> _infoTextsList;
        [SerializeField] private List<string> _firstSessionInfoTextsList;

        [SerializeField] private float _infoTextDuration = 7f;

        private IProgressProvider _progressProvider;
        private int _maxTaskWeight;

        private float _startAt;

        private float _lastInfoTextTime;
        private bool _isFirstSession;
        private SimpleDialog _errorDialog;

        private const string _loadingLabel = "loading_label";

        private float _queueProgress;
        private float _queueProgressNormalized;
        private float _progressNext;

        void Awake()
        {
            // On screens narrower than 3:2 the background is widened. Example at 1024x768: the
            // aspect is 1.333, deviceSize is 768 and maxSize is 1024, so the width is
            // 960/768*1024*1.5/1.333 = 1440. At 1920x1080 the aspect is 1.78, so the width is left
            // as set.
            const float maxAspect = 1.5f;
            var deviceAspect = Screen.width > Screen.height ? (float)Screen.width / (float)Screen.height : (float)Screen.height / (float)Screen.width;
            var deviceSize = Screen.width < Screen.height ? Screen.width : Screen.height;
            var maxSize = Screen.width > Screen.height ? Screen.width : Screen.height;
            if (deviceAspect < maxAspect)
            {
                _background.sizeDelta = new Vector2((960f / deviceSize * maxSize) * maxAspect / deviceAspect, _background.sizeDelta.y);
            }

            // The label stays empty until the locale holds the key. LateUpdate repeats this check
            // every frame in which the provider gives no text.
            _loadingText.text = Elravan.Locale.Locale.ContainsKey(_loadingLabel) ? _loadingLabel.Localize() : string.Empty;
            _isFirstSession = Preferences.IsFirstSession;

            DeviceSafeAreaProvider.ResizeRectBySafeArea(_backgroundImage.rectTransform, false);
            // Falls back to the "default" sprite when the stored loading screen id has no sprite
            // in the map.
            _backgroundImage.sprite = _bgSprites.GetSprite(Preferences.LoadingScreenId)
                                      ?? _bgSprites.GetSprite("default");

            InitCurInfoText();
        }

        public override void OnCreate()
        {
            // Every other controller is closed so only this screen survives. The subscription
            // picks a tip again once locale keys exist, because a tip chosen before then shows as
            // empty.
            _guiManager.CloseAllExcept(new List<Type> { typeof(ScreenLoading) }, true);
            this.Use<Services.ModelServices.Events.IEventDispatcher>().Subscribe<LocaleInitedEvent>(this, OnLocaleLoaded);
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            StopAllCoroutines();

            if (_errorDialog != null)
            {
                _errorDialog.Close();
            }

            // Cleared here so the next loading screen draws from the regular tip list.
            Preferences.IsFirstSession = false;
            if (Closed != null)
            {
                Closed();
            }
        }

        public void SetProgressProvider(IProgressProvider progressProvider, bool keepProgress=false)
        {
            // With keepProgress the bar starts where the previous provider left it. Either way,
            // the next LateUpdate overwrites the fill from the new provider.
            _startAt = keepProgress ? _progressBar.fillAmount : 0f;

            _progressProvider = progressProvider;
            _progressBar.fillAmount = _startAt;
        }

        private void LateUpdate()
        {
            if (_progressProvider == null)
            {
                return;
            }

            // Fill is the provider's ratio clamped to 1. For example, 30 of 120 gives 0.25, and
            // any overshoot past the total still shows a full bar.
            _progressBar.fillAmount = Math.Min(_progressProvider.CurrentProgress / _progressProvider.TotalVolume, 1f);

            var description = _progressProvider.LoadingText;
            if (!string.IsNullOrEmpty(description))
            {
                _loadingText.text = description;
            }
            else
            {
                _loadingText.text = Elravan.Locale.Locale.ContainsKey(_loadingLabel) ? _loadingLabel.Localize() : string.Empty;
            }

            // Tips rotate every _infoTextDuration seconds, which is 7 by default.
            if (Time.time - _lastInfoTextTime > _infoTextDuration)
            {
                InitCurInfoText();
            }
        }

        public void OnLocaleLoaded(LocaleInitedEvent evt)
        {
            InitCurInfoText();
        }

        private void InitCurInfoText()
        {
            _lastInfoTextTime = Time.time;

            List<string> infoTextList;
            if (_isFirstSession)
            {
                infoTextList = _firstSessionInfoTextsList;
            }
            else
            {
                infoTextList = _infoTextsList;
            }

            // Each shown tip is removed from its list, so no tip repeats while the screen lives.
            // Once the list is empty, the last tip stays on screen. Range's upper bound is
            // exclusive for ints, so the index always falls inside the list.
            if (infoTextList.Count > 0)
            {
                var indexOfInfoText = UnityEngine.Random.Range(0, infoTextList.Count);
                _infoText.text = Elravan.Locale.Locale.ContainsKey(infoTextList[indexOfInfoText]) ? infoTextList[indexOfInfoText].Localize() : string.Empty;
                infoTextList.RemoveAt(indexOfInfoText);
            }
        }
    }
}
