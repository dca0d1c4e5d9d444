/*
 * Drives the settings dialog. It covers sound and music toggles, a chat-recolor toggle gated by a
 * feature, version and user id, social account buttons, a language picker, and terms, privacy and
 * support links. Awake builds the platform-to-button map and OnCreate wires the button callbacks,
 * but Init supplies the current platform set. TryUpdateSocialButtons is called from all three and
 * returns early until both the map and the set exist. Init subscribes to login, logout, auth-save
 * and GUI-top events. OnDispose removes them, releases the dispatcher subscription made in
 * OnContainerSet and destroys the spawned language items. Most actions first hide the user-data
 * popup.
 */
namespace Rambo.Gui.Controllers
{
    using System;
    using System.Collections.Generic;
    using Assets.Scripts.Rambo.Audio;
    using Elravan.Audio;
    using Elravan.Locale;
    using Elravan.Social;
    using Rambo.Gui.Controllers.Elements;
    using Rambo.Models;
    using Rambo.Services.ModelServices.Events;
    using Rambo.Social;
    using Rambo.Social.SocialButtonClickHandlers;
    using Rambo.Statistic.Events;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Controller class of the Gui/OptionsDialog GUI.
    /// </summary>
    [Rambo.Resource("Gui/OptionsDialog")]
    public class OptionsDialog : GuiController, IEventSubscriber
    {
        [SerializeField] private LanguageItem _languageItemPrefab;
        [SerializeField] private Text         _versionText;
        [SerializeField] private Text         _facebookStatusText;
        [SerializeField] private Text         _curLanguageText;
        [SerializeField] private Text         _userIdText;
        [SerializeField] FacebookButton _facebookButton;
        [SerializeField] SocialButton   _gcButton;
        [SerializeField] SocialButton   _ggsButton;
        [SerializeField] SocialButton   _appleButton;
        [SerializeField] private Image     _languageImage;
        [SerializeField] private Toggle    _soundToggle;
        [SerializeField] private Toggle    _musicToggle;
        [SerializeField] Toggle _recolorToggle;
        [SerializeField] GameObject        _recolorToggleLock;
        [SerializeField] private UserDataPopup _userDataPopup;
        
        [SerializeField] private RectTransform _mainBlock; 
        [SerializeField] private RectTransform _languageBlock; 

        [SerializeField] private int     _languagesInRow;
        [SerializeField] private Vector2 _languageStartPos;
        [SerializeField] private Vector2 _languageOffset;

        [SerializeField] Button _closeButton;

        /// <summary>
        /// Platforms available on this device; null until Init assigns it.
        /// </summary>
        HashSet<SocialPlatform> _currentSocialPlatforms;
        /// <summary>
        /// Covers Google, Game Center and Apple; Facebook has its own button and status text.
        /// </summary>
        Dictionary<SocialPlatform, SocialButton> _socialButtonsMap;
        /// <summary>
        /// Items spawned by InitLanguageBlock; OnDispose unsubscribes and destroys them.
        /// </summary>
        List<LanguageItem> _languageItems;

        private void Awake()
        {
            this._socialButtonsMap = new Dictionary<SocialPlatform, SocialButton>
            {
                { SocialPlatform.Google, this._ggsButton },
                { SocialPlatform.GameCenter, this._gcButton },
                { SocialPlatform.Apple, this._appleButton }
            };

            // Usually returns early here, because the platform set is only assigned in Init.
            this.TryUpdateSocialButtons();
        }

        public override void OnCreate()
        {
            base.OnCreate();
            
            _closeButton.onClick.AddListener(Close);

            this._gcButton.SetCallback(this.OnGCButtonClicked);
            this._ggsButton.SetCallback(this.OnGGSButtonClicked);
            this._appleButton.SetCallback(this.OnAppleButtonClicked);

            this.TryUpdateSocialButtons();
        }

        void TryUpdateSocialButtons()
        {
            if (this._socialButtonsMap == null)
            {
                Elravan.Log.Tracer.Log("_socialButtonsMap not defined yet", Elravan.Log.TagType.Gui);
                return;
            }

            if (this._currentSocialPlatforms == null)
            {
                Elravan.Log.Tracer.Log("_currentSocialPlatforms not defined yet", Elravan.Log.TagType.Gui);
                return;
            }

            foreach (var pair in _socialButtonsMap)
            {
                // A button is visible only if its platform is in the current set; for example,
                // {Google, Apple} hides the Game Center button.
                pair.Value.gameObject.SetActive(this._currentSocialPlatforms.Contains(pair.Key));
            }
        }

        public void Init()
        {
            // These handlers re-read link status whenever login state or saved auth data changes;
            // OnDispose removes them.
            SocialManager.Instance.LoggedIn += OnLoginChanged;
            SocialManager.Instance.LoggedOut += OnLoginChanged;
            _authManager.AuthDataSaved += InitSocialButtons;

            // A toggle shows on when its audio tag is not muted.
            _soundToggle.isOn = !AudioSystem.Instance.IsMuteByTags(AudioTags.Sound);
            _musicToggle.isOn = !AudioSystem.Instance.IsMuteByTags(AudioTags.Music);
            InitRecolorToggle();

            // Shows the app version followed by the defs version in parentheses.
            _versionText.text = $"{Configuration.Config.Instance.Version} ({Configuration.Config.Instance.DefsVersion})";
            _userIdText.text = _logic.Data.self.userId;
            // Has to be set before InitSocialButtons below, which iterates this set.
            _currentSocialPlatforms = SocialManager.CurrentSocialPlatforms;

            _userDataPopup.Init(_dataCenter, _logic, _guiManager,Close);
            _languageBlock.gameObject.SetActive(false);
            _mainBlock.gameObject.SetActive(true);
            _facebookButton.InitConnected(_logic, new SimpleLoginHandler(_guiManager, SocialPlatform.Facebook, _userDataPopup.Hide));

            InitSocialButtons();
            InitLanguageBlock();

            // The flag sprite is looked up as "Icon" plus the current locale name and assigned
            // when the asset arrives.
            var resource = Elravan.Resources.ResourceStorage.Instance.Get<Sprite>(@"Icon" + Locale.Current.Name);
            resource.GetAsset(icon => { _languageImage.sprite = icon;});

            _curLanguageText.text = Locale.Current.Native;
            _guiManager.TopChanged += OnGuiTopChanged;

            this.TryUpdateSocialButtons();
        }

        void InitRecolorToggle()
        {
            // Removing listeners first lets this run again on feature changes without stacking
            // handlers. The toggle stays hidden when the feature is unavailable.
            _recolorToggle.onValueChanged.RemoveAllListeners();
            _recolorToggle.gameObject.SetActive(false);

            var model = _dataCenter.CustomColorsModel;

            if (!model.IsAvailable)
            {
                return;
            }

            // isOn is set before the listener is attached, so restoring the saved state does not
            // fire OnRecolorToggleChanged.
            _recolorToggle.isOn = _dataCenter.CustomColorsModel.RecolorChatMessage;

            var isActive = model.IsActive;
            // When the feature is available but not active, the checkmark is hidden and the lock
            // icon shown.
            _recolorToggle.graphic.gameObject.SetActive(isActive);
            _recolorToggleLock.SetActive(!isActive);
            _recolorToggle.gameObject.SetActive(true);

            _recolorToggle.onValueChanged.AddListener(OnRecolorToggleChanged);
        }

        void OnRecolorToggleChanged(bool toggleValue)
        {
            // Without an active feature, the toggle opens the subscription window instead of
            // saving the state.
            if (!_dataCenter.CustomColorsModel.IsActive)
            {
                _guiManager.ShowDialog<Rambo.Gui.Controllers.SubscriptionWindow.SubscriptionWindowView>().IsModal = true;
                return;
            }

            _dataCenter.CustomColorsModel.SetRecolorChatMessageState(toggleValue);
        }

        /// <summary>
        /// Frees allocated resources while its destructing process.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();

            // Releases the event subscription made in OnContainerSet.
            this.Use<IEventDispatcher>().Release(this);

            _facebookButton.Dispose();
            SocialManager.Instance.LoggedIn -= OnLoginChanged;
            SocialManager.Instance.LoggedOut -= OnLoginChanged;
            _authManager.AuthDataSaved -= InitSocialButtons;

            if (_languageItems != null)
            {
                foreach (var item in _languageItems)
                {
                    // Each item's handler is removed before its object is destroyed.
                    item.OnSelectLanguage -= OnSelectLanguage;
                    Destroy(item.gameObject);
                }
                _languageItems.Clear();
                _languageItems = null;
            }

            _userDataPopup.Dispose();
            _guiManager.TopChanged -= OnGuiTopChanged;
        }

        public void SendLogs()
        {
            _guiManager.ShowDialog<SupportRequestDialog>().IsModal = true;
        }

        protected override void OnClose()
        {
            // The popup is hidden before the base close runs.
            _userDataPopup.Hide();
            base.OnClose();
        }

        public void OnSoundChange()
        {
            // Sound uses DisablePlaying as its base status and music uses None. When the toggle is
            // off, Mute is OR-ed in, so sound off becomes DisablePlaying | Mute and sound on
            // becomes DisablePlaying alone.
            Mute(AudioTags.Sound, !_soundToggle.isOn, MuteStatus.DisablePlaying);
        }

        public void OnMusicChange()
        {
            Mute(AudioTags.Music, !_musicToggle.isOn, MuteStatus.None);
        }

        private void Mute(AudioTags tags, bool mute, MuteStatus defaultStatus)
        {
            _userDataPopup.Hide();

            var status = defaultStatus;
            if (mute)
            {
                status |= MuteStatus.Mute;
            }

            AudioSystem.Instance.MuteSoundByTags(tags, status);
        }

        public void OnFaqButton()
        {
          // The FAQ button takes the same path as the support button.
          OnSupportButton();
        }
        
        public void OnTermsButton()
        {
            _userDataPopup.Hide();
            Application.OpenURL(Configuration.Config.Instance.TermsUrl);
        }

        public void OnPolicyButton()
        {
            _userDataPopup.Hide();
            Application.OpenURL(Configuration.Config.Instance.PrivacyUrl);
        }

        public void OnGetUserIdButton()
        {
            _userDataPopup.Toggle();
        }

        public void OnLanguageButton()
        {
            _userDataPopup.Hide();
            _languageBlock.gameObject.SetActive(true);
            _mainBlock.gameObject.SetActive(false);
        }

        private void OnGGSButtonClicked()
        {
            _userDataPopup.Hide();

            // When logged in, a login handler takes over; otherwise a Google login starts.
            var loggedIn = SocialManager.Instance.IsLoggedIn(SocialPlatform.Google);
            if (loggedIn)
            {
                new SimpleLoginHandler(_guiManager, SocialPlatform.Google).Handle();
            }
            else
            {
                SocialManager.Instance.Login(SocialPlatform.Google, true);
            }

        }

        private void OnGCButtonClicked()
        {
            _userDataPopup.Hide();

            // Game Center acts only when logged in, by opening its achievements UI; otherwise the
            // click does nothing.
            var loggedIn = SocialManager.Instance.IsLoggedIn(SocialPlatform.GameCenter);
            if (loggedIn)
            {
                SocialManager.Instance.ShowAchievementsUi(SocialPlatform.GameCenter, null);
            }
        }

        private void OnAppleButtonClicked()
        {
            // When logged in, an OK dialog explains the logout, and Apple logout runs only after
            // OK. Otherwise a login handler that hides the popup runs.
            var loggedIn = SocialManager.Instance.IsLoggedIn(SocialPlatform.Apple);
            if (loggedIn)
            {
                var dlg = _guiManager.ShowDialog<SimpleDialog>(false, false);
                dlg.InitOkDialog(
                    Elravan.Locale.LocalizedStringExtensions.Localize("logout_title"),
                    Elravan.Locale.LocalizedStringExtensions.Localize("apple_logout_path_notification"),
                    Elravan.Locale.LocalizedStringExtensions.Localize("ok_button"),
                    false
                );
                dlg.OnOkCallback += () =>
                {
                    SocialManager.Instance.Logout(SocialPlatform.Apple, true);

                };
            }
            else
            {
                var handler = new SimpleLoginHandler(_guiManager, SocialPlatform.Apple, _userDataPopup.Hide);
                handler.Handle();
            }

        }

        public void OnCopyIdButton()
        {
            _userDataPopup.Hide();
            // Copies the same user id shown in _userIdText.
            _deviceInfo.CopyToClipboard(_logic.Data.self.userId);
        }

        public void OnBackButton()
        {
            // Returns from the language list to the main block.
            this._languageBlock.gameObject.SetActive(false);
            this._mainBlock.gameObject.SetActive(true);
        }

        private void OnLoginChanged(SocialPlatform platform)
        {
            this.InitSocialButtons();
        }

        private void InitSocialButtons()
        {
            // Also runs on auth saves and login changes. Platforms in the set without a mapped
            // button, such as Facebook, only log a warning.
            foreach (var platform in _currentSocialPlatforms)
            {
                if (_socialButtonsMap.TryGetValue(platform, out var button))
                {
                    button.Initialize(platform);
                    UpdateLinkedStatus(ref button, platform);
                }
                else
                {
                    Elravan.Log.Tracer.LogWarning("SocialButton not found for platform: " + platform, Elravan.Log.TagType.Gui);
                }

            }

            // Facebook's status is refreshed separately, since it has no entry in the map.
            UpdateFBLinkedStatus();
        }

      private void UpdateFBLinkedStatus()
      {
          var isFbLinked = _authManager.AuthData.HasLink(SocialPlatform.Facebook);
          
          _facebookStatusText.text = isFbLinked ? "progress_linked".Localize() : "progress_not_linked".Localize();
      }

        private void UpdateLinkedStatus(ref SocialButton socialButton, SocialPlatform platform)
        {
            string localizedKey = null;
            // The linked or not-linked key is chosen only for platforms the auth manager reports
            // as linkable.
            if (_authManager.IsLinkable(platform))
            {
                var isLinked = _authManager.AuthData.HasLink(platform);
                localizedKey = isLinked ? "progress_linked" : "progress_not_linked";
            }

            socialButton.SetStatus(localizedKey.Localize());
        }

        private void InitLanguageBlock()
        {
            _languageItems = new List<LanguageItem>();

            // One item per supported locale, parented under the language scroll content; the
            // current locale's item is marked selected.
            foreach (var l in Locale.Supported)
            {
                var item =
                    _languageItemPrefab.gameObject.InstantiateInParent<LanguageItem>(_languageBlock.GetComponent<ScrollRect>().content);
                item.Init(l, l.Name == Locale.Current.Name);
                item.OnSelectLanguage += OnSelectLanguage;
                _languageItems.Add(item);
            }
        }

        private void OnSelectLanguage(LocaleInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            // A different locale needs confirmation and an app reload; picking the current locale
            // just returns to the main block.
            if (info.Name != Locale.Current.Name)
            {
                var optionsDlg = this;
                var dlg = _guiManager.ShowDialog<SimpleDialog>();
                dlg.IsModal = true;
                dlg.InitYesNoDialog(
                    "change_language_label".Localize(),
                    "change_language_question".Localize(),
                    "reload_button_label".Localize(),
                    "cancel_button".Localize());
                dlg.OnYesCallback += () =>
                {
                    // Animations are turned off before closing, so both dialogs close at once
                    // ahead of the reload.
                    dlg.DisableAnimation();
                    optionsDlg.DisableAnimation();
                    optionsDlg.Close();
                    // The chosen locale shortcut is stored in preferences before the reload. The
                    // reload reason is built while Locale.Current still names the old locale.
                    Rambo.Utils.Preferences.Locale = info.Shortcut;
                    GameStateManager.ReloadApp($"change language from {Locale.Current.Name} to {info.Name}");
                };
            }
            else
            {
                OnBackButton();
            }
        }

        public void OnSupportButton()
        {
            _userDataPopup.Hide();
            // The statistics event is sent with hero data only if it could be created; the FAQ
            // page opens either way.
            if (Rambo.Statistic.StatisticSystem.TryCreateEvent<TapSupportButtonEvent>(out var eventReport))
            {
                HeroDataFiller.SetHeroesData(eventReport, _logic);
                Rambo.Statistic.StatisticSystem.SendEvent(eventReport);
            }
            
            // The FAQ URL is a format string filled with the current locale's ZenDesk code.
            Application.OpenURL(string.Format(_logic.Defs.links.faqUrl, Locale.Current.ZenDeskLocale));
        }

        private void OnActivatedFeaturesChanged(ActivatedFeaturesChanged parameters)
        {
            // Rebuilds the recolor toggle when the set of activated features changes.
            InitRecolorToggle();
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();

            // Subscribes here, where the container is available; OnDispose releases it.
            this.Use<IEventDispatcher>().Subscribe<ActivatedFeaturesChanged>(this, OnActivatedFeaturesChanged);
        }

        private void OnGuiTopChanged(IGuiView gui)
        {
            // Hides the popup whenever another GUI becomes the top one.
            _userDataPopup.Hide();
        }
    }
}
