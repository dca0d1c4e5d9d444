/*
 * Drives a dialog with an achievements tab, a skins tab and square social-platform buttons. Awake
 * builds the platform-to-button map and the click listeners. Init must then be called: it
 * subscribes to login, logout, reward and new-skin events, reads the current platforms, grays out
 * buttons for platforms not logged in, selects the starting tab and fills both badge counters.
 * Login and logout events re-run the button refresh, and reward or new-skin events recompute both
 * counters. OnDispose removes each subscription that Init added.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Social;
using Rambo.Social.SocialButtonClickHandlers;
using Rambo.Utils.GuiEffect;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Log;
using Elravan.Social;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/AchievementsDialog")]
    public class AchievementsDialog : GuiController
    {
        [Header("Social buttons")]
        [SerializeField] private Button _gcSquareButton;
        [SerializeField] private Button _ggsSquareButton;
        [SerializeField] private Button _appleSquareButton;

        [Space]
        [SerializeField] private Text _title;
        [SerializeField] private DialogTabsManager _tabsManager;
        [SerializeField] private AchievementsList _achievementsList;
        [SerializeField] private SkinsList _skinsList;
        [SerializeField] private StretchCounter _achievementCounter;
        [SerializeField] private StretchCounter _newSkinsCounter;

        /// <summary>
        /// Platforms the buttons are filtered by. It stays null until Init, so any button refresh
        /// before then only logs and returns.
        /// </summary>
        private HashSet<SocialPlatform> _socialPlatforms;
        /// <summary>
        /// Google login state recorded when the Google achievements UI is opened, and read again in
        /// that UI's completion callback.
        /// </summary>
        private bool? _googleLoginState;
        private ISocialManager _socialManager;
        private Dictionary<SocialPlatform, Button> _socialButtonsMap;
        /// <summary>
        /// Starts as Undefined so the first tab selection always builds its list.
        /// </summary>
        private DialogTab _selectedTab = DialogTab.Undefined;

        public enum DialogTab
        {
            /// <summary>
            /// These values are cast to int and passed to SelectTab, so they act as tab indexes.
            /// </summary>
            Undefined = -1,
            Achievements = 0,
            Skins = 1
        }

        private void Awake()
        {
            _socialButtonsMap = new Dictionary<SocialPlatform, Button>
            {
                {SocialPlatform.Google, _ggsSquareButton},
                {SocialPlatform.GameCenter, _gcSquareButton},
                {SocialPlatform.Apple, _appleSquareButton}
            };

            _gcSquareButton.onClick.AddListener(OnGCSquareButtonClicked);
            _ggsSquareButton.onClick.AddListener(OnGGSSquareButtonClicked);
            _appleSquareButton.onClick.AddListener(OnAppleSquareButtonClicked);

            // When called from Awake this usually returns early with a logged message, because
            // _socialPlatforms is only set in Init. InitSocialButtons repeats the refresh later.
            TryUpdateSocialButtons();
        }

        public void Init(DialogTab tabToShow = DialogTab.Achievements)
        {
            _socialManager = SocialManager.Instance;
            // Each handler is removed before it is added, so calling Init more than once still
            // leaves a single subscription per event.
            _socialManager.LoggedIn -= OnLoginStateChanged;
            _socialManager.LoggedIn += OnLoginStateChanged;
            _socialManager.LoggedOut -= OnLoginStateChanged;
            _socialManager.LoggedOut += OnLoginStateChanged;
            _dataCenter.Achievements.RewardReadyCountChanged -= OnAchievementCountChanged;
            _dataCenter.Achievements.RewardReadyCountChanged += OnAchievementCountChanged;

            _logic.Data.self.baseSkin.newAvailableSkinsChanged -= OnNewAvailableSkinsChanged;
            _logic.Data.self.baseSkin.newAvailableSkinsChanged += OnNewAvailableSkinsChanged;

            _socialPlatforms = SocialManager.CurrentSocialPlatforms;
            InitSocialButtons();

            _tabsManager.SelectTab((int)tabToShow);

            UpdateCounters();
        }

        /// <summary>
        /// The event arguments are ignored; both counters are recomputed from current data.
        /// </summary>
        private void OnAchievementCountChanged(string kind, int count)
        {
            UpdateCounters();
        }

        private void OnNewAvailableSkinsChanged([CanBeNull] string[] skins)
        {
            UpdateCounters();
        }

        private void UpdateCounters()
        {
            var achievementCounter = _dataCenter.Achievements.GetTotalReadyRewards();
            _achievementCounter.SetValue(achievementCounter);

            // A null list of new skins counts as zero.
            var newSkinsCounter = _logic.Data.self.baseSkin.newAvailableSkins?.Length ?? 0;
            _newSkinsCounter.SetValue(newSkinsCounter);
        }

        [EventHandler]
        private void OnAchievementsClicked()
        {
            // Re-selecting the active tab does nothing, so the list is not rebuilt and keeps its
            // scroll position.
            if (_selectedTab == DialogTab.Achievements)
            {
                return;
            }

            _selectedTab = DialogTab.Achievements;

            _title.text = "achievements_dialog_title_base".Localize().ToUpperInvariant();
            _skinsList.gameObject.SetActive(false);
            _achievementsList.gameObject.SetActive(true);
            // Init on the list destroys the previous items and rebuilds them, so the list is
            // rebuilt every time the user switches back to this tab.
            _achievementsList.Init(_dataCenter, _guiManager);
        }

        [EventHandler]
        private void OnSkinsClicked()
        {
            if (_selectedTab == DialogTab.Skins)
            {
                return;
            }
            
            _selectedTab = DialogTab.Skins;

            _title.text = "skins_dialog_title".Localize().ToUpperInvariant();
            _achievementsList.gameObject.SetActive(false);
            _skinsList.gameObject.SetActive(true);
            // Opening this tab rebuilds the skin list. SkinsList.Init also sends the command that
            // clears the new-skin list.
            _skinsList.Init(_logic, _guiManager, _dataCenter);
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            SocialManager.Instance.LoggedIn -= OnLoginStateChanged;
            SocialManager.Instance.LoggedOut -= OnLoginStateChanged;
            _dataCenter.Achievements.RewardReadyCountChanged -= OnAchievementCountChanged;
            _logic.Data.self.baseSkin.newAvailableSkinsChanged -= OnNewAvailableSkinsChanged;
        }

        private void OnLoginStateChanged(SocialPlatform platform)
        {
            // Events for platforms not shown in this dialog are ignored.
            if (!_socialPlatforms.Contains(platform)) return;
            InitSocialButtons();
        }

        /// <summary>
        /// Visibility is refreshed first. Then each button whose platform is in the current set
        /// gets the gray or the normal look. Platforms with no mapped button are skipped.
        /// </summary>
        private void InitSocialButtons()
        {
            TryUpdateSocialButtons();
            foreach (var socialPlatform in _socialPlatforms)
            {
                if (_socialButtonsMap.TryGetValue(socialPlatform, out var button))
                {
                    InitSocialButton(ref button, socialPlatform);
                }
            }
        }

        private void TryUpdateSocialButtons()
        {
            if (_socialButtonsMap == null)
            {
                Tracer.Log("_socialButtonsMap not defined yet", TagType.Exception);
                return;
            }

            if (_socialPlatforms == null)
            {
                Tracer.Log("_currentSocialPlatforms not defined yet", TagType.Exception);
                return;
            }

            foreach (var kvp in _socialButtonsMap)
            {
                // A button is visible only when its platform is in the current set. For example,
                // with only GameCenter in the set, the Google and Apple buttons are hidden.
                kvp.Value.gameObject.SetActive(_socialPlatforms.Contains(kvp.Key));
            }
        }

        private void InitSocialButton(ref Button button, SocialPlatform platform)
        {
            // Buttons for platforms that are not logged in are grayed out but stay clickable,
            // since the click handlers decide what to do from the login state.
            if (!_socialManager.IsLoggedIn(platform))
            {
                GuiEffect.GrayEffect(button.gameObject, this);
            }
            else
            {
                GuiEffect.Reset(button.gameObject, this);
            }
        }

        private void OnGCSquareButtonClicked()
        {
            // When GameCenter is not logged in, the click does nothing.
            if (SocialManager.Instance.IsLoggedIn(SocialPlatform.GameCenter))
            {
                SocialManager.Instance.ShowAchievementsUi(SocialPlatform.GameCenter);
            }
        }

        private void OnGGSSquareButtonClicked()
        {
            // When Google is not logged in, the click starts an interactive login instead of
            // opening the UI. The resulting LoggedIn event then refreshes the buttons.
            if (!SocialManager.Instance.IsLoggedIn(SocialPlatform.Google))
            {
                SocialManager.Instance.Login(SocialPlatform.Google, interactive: true);
            }
            else
            {
                // The check above was true in this branch, so the stored state is true unless it
                // changes before the callback runs.
                _googleLoginState = SocialManager.Instance.IsLoggedIn(SocialPlatform.Google);
                SocialManager.Instance.ShowAchievementsUi(
                    SocialPlatform.Google,
                    onCompletion: () =>
                    {
                        // Only when the stored state is true does completion mark Google
                        // auto-login as cancelled and redraw the buttons.
                        if (!_googleLoginState.GetValueOrDefault(false)) return;

                        SocialManager.Instance
                            .SetAutoLoginCancelled(SocialPlatform.Google, true);
                        InitSocialButtons();
                    });
            }
        }

        private void OnAppleSquareButtonClicked()
        {
            Tracer.Log("OnAppleButtonClicked");
            var loggedInApple = _socialManager.IsLoggedIn(SocialPlatform.Apple);
            Tracer.Log("OnAppleButtonClicked, loggedInApple: " + loggedInApple);

            // When Apple is logged in, the click shows an OK dialog whose callback logs out. When
            // it is not, SimpleLoginHandler takes over the login.
            if (loggedInApple)
            {
                var dialog = _guiManager.ShowDialog<SimpleDialog>(false);
                dialog.InitOkDialog("logout_title".Localize(), "apple_logout_path_notification".Localize(),
                    "ok_button".Localize(), false);
                dialog.OnOkCallback += () => { SocialManager.Instance.Logout(SocialPlatform.Apple, true); };
            }
            else
            {
                var handler = new SimpleLoginHandler(
                    _guiManager,
                    SocialPlatform.Apple);
                handler.Handle();
            }
        }
    }
}
