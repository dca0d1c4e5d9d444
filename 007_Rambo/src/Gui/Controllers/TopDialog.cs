/*
 * Drives the leaderboard dialog. Static entry points open it, Init wires services, social-login
 * events and child blocks and then selects a tab, and each tab handler below chooses which of
 * three content blocks is visible (player rating, tournament or clans rating) and refills it. The
 * player rating block serves both the world or regional top and the friends top. The world and
 * regional lists load asynchronously through one-shot events, while the friends top is read
 * directly. A login or logout on any platform grays or resets the square buttons again and
 * reselects the current tab. Init must run before any tab handler, since it sets _contents,
 * _currentSocialPlatforms and _socialManager, and OnDispose undoes its subscriptions and destroys
 * the blocks.
 */
using Rambo.Gui;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.TopDialogElements;
using Rambo.Fx.Chest;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Social.SocialButtonClickHandlers;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.defData;
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Elravan.Auth;
using Elravan.Locale;
using Elravan.Common;
using Elravan.Log;
using Elravan.Social;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Services;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Social;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/Tops/TopDialog")]
	public class TopDialog : GuiController
	{
		/// <summary>
		/// These indices are compared with _tabsManager.SelectedTab, while Show and the start-up
		/// path open tab 0 through Init's default.
		/// </summary>
		const int _topTabIndex = 1;
		const int _friendsTabIndex = 2;
		const int _clansTopIndex = 3;

		[SerializeField, UsedImplicitly]
		FacebookButton _facebookButtonMain = null;
		[SerializeField]
		FacebookButton _inviteButtonNoFriends = null;

		[Header("Social buttons")]
		[SerializeField] 
		private UnityEngine.UI.Button _facebookSquareButton;
		[SerializeField] 
		private UnityEngine.UI.Button _ggsSquareButton;
		[SerializeField]
		private UnityEngine.UI.Button _gcSquareButton;
		[SerializeField]
		private UnityEngine.UI.Button _appleSquareButton;
		/// <summary>
		/// Filled from SocialManager.CurrentSocialPlatforms in Init. Until then it is null, which
		/// makes TryUpdateSocialButtons return early.
		/// </summary>
		HashSet<SocialPlatform> _currentSocialPlatforms;
		[Space]
		[SerializeField] RatingList _ratingBlock = null;
		[SerializeField] DialogTabsManager _tabsManager = null;
		[SerializeField] Text _label = null;
		[SerializeField] GameObject _timerObject = null;
		[SerializeField] Text _facebookText = null;
		[SerializeField] Text _inviteToGetRewardsText = null;
		[SerializeField] public TopButton _globalTop;
		[SerializeField] public TopButton _regionalTop;
		/// <summary>
		/// Null while a non-top tab is shown, true for the regional list and false for the global
		/// list. The top-loaded handlers use it to drop responses for a list no longer chosen.
		/// </summary>
		bool?                            _regionalTopSelected;
		[SerializeField] TopDialogTournament _tournament;
		[SerializeField] GameObject      _inviteFriendsBlock = null;
		[SerializeField] ClansRatingList _clansRatingBlock = null;
		[SerializeField] ButtonHelpTooltip _helpTooltip;
		/// <summary>
		/// Facebook is not in this map, so TryUpdateSocialButtons never hides its square button,
		/// and InitSocialButtons grays it separately.
		/// </summary>
		Dictionary<SocialPlatform, Button> _socialButtonsMap;

		/// <summary>
		/// The three blocks that ShowContent toggles and OnDispose destroys. It is null before Init
		/// and after disposal.
		/// </summary>
		GameObject[] _contents;

		ISocialManager _socialManager;


        #region UI

		void Awake()
		{
			// Listeners are attached once here for the object's life. Awake runs before Init, so
			// the final TryUpdateSocialButtons call normally stops at the null
			// _currentSocialPlatforms guard.
			_socialButtonsMap = new Dictionary<SocialPlatform, UnityEngine.UI.Button>() {
				{ SocialPlatform.Google, _ggsSquareButton },
				{ SocialPlatform.GameCenter, _gcSquareButton },
				{ SocialPlatform.Apple, _appleSquareButton }
			};

			_facebookSquareButton.onClick.AddListener(OnFacebookSquareButtonClicked);
			_gcSquareButton.onClick.AddListener(OnGCSquareButtonClicked);
			_ggsSquareButton.onClick.AddListener(OnGGSSquareButtonClicked);
			_appleSquareButton.onClick.AddListener(OnAppleSquareButtonClicked);
			TryUpdateSocialButtons();
		}

		public override void OnCreate()
		{
			base.OnCreate();			
			TryUpdateSocialButtons();
		}

		
		void TryUpdateSocialButtons()
		{
			// Both guards cover calls from Awake or OnCreate that come before Init. For example,
			// if only Google is in the current set, the Game Center and Apple buttons are hidden.
			if (_socialButtonsMap == null) {
				Tracer.Log("_socialButtonsMap not defined yet");
				return;
			}

			if (_currentSocialPlatforms == null) {
				Tracer.Log("_currentSocialPlatforms not defined yet");
				return;
			}
			
			foreach (var pair in _socialButtonsMap) {
				pair.Value.gameObject.SetActive(_currentSocialPlatforms.Contains(pair.Key));
			}			
		}
		
		public static void Show(IDataCenter dataCenter, IGuiManager guiManager)
		{
			// Init runs from the CheckTournamentEnd callback, so the dialog is set up only after
			// the tournament end check completes.
			dataCenter.Tournament.CheckTournamentEnd(() =>
			{
				guiManager.ShowDialog<TopDialog>().Init();
			});
		}

		public static void TryShowTournamentDialogAtStart(IDataCenter dataCenter, IGuiManager guiManager)
		{
			// Nothing opens while a tutorial is active. Otherwise the dialog opens only if the
			// check leaves the tournament in the Ended state.
			if (dataCenter.Tutorial != null && dataCenter.Tutorial.IsTutorActive) {
				return;
			}
			
			dataCenter.Tournament.CheckTournamentEnd(() =>
			{
				if (dataCenter.Tournament.State == TournamentModel.TournamentState.Ended) {
					guiManager.ShowDialog<TopDialog>().Init();
				}
			});
		}

		public static void ShowClansTop(IGuiManager guiManager)
		{
			var channelWindow = guiManager.ShowDialog<TopDialog>();
			channelWindow.Init(_clansTopIndex);
		}

		public void Init(int tabToShow = 0)
		{
			_socialManager = SocialManager.Instance;

			_contents = new[] {
				_ratingBlock.gameObject,
				_tournament.gameObject,
				_clansRatingBlock.gameObject,
			};

			_tournament.Init(_dataCenter, _logic, _guiManager, _playersTopService);

			_currentSocialPlatforms = SocialManager.CurrentSocialPlatforms;
			
			_facebookButtonMain.InitInvite(_logic, new FacebookInviteHandler(_logic, _authManager, _guiManager));
			_inviteButtonNoFriends.InitInvite(_logic, new FacebookInviteHandler(_logic, _authManager, _guiManager));

			// Removing each handler before adding it keeps a single subscription if Init runs more
			// than once on the same dialog.
			_socialManager.LoggedIn -= OnLoginStateChanged;
			_socialManager.LoggedIn += OnLoginStateChanged;

			_socialManager.LoggedOut -= OnLoginStateChanged;
			_socialManager.LoggedOut += OnLoginStateChanged;

			_playerInfoManager.FriendsLoaded -= OnFriendsLoaded;
			_playerInfoManager.FriendsLoaded += OnFriendsLoaded;

			_inviteToGetRewardsText.text = "top_invite_to_get_rewards".Localize("application_name".Localize());

			var regionId = _logic.Data.self.player.region;
			
			// The region code "ZZ" is shown as "N/A" in the regional button label.
			if (regionId == "ZZ") {
				regionId = "N/A";
			}

			_regionalTop.SetText("top_regional_button".Localize(regionId));

			InitSocialButtons();

			_tabsManager.SelectTab(tabToShow);
		}

		protected override void OnDispose()
		{
			base.OnDispose();

			// The top-loaded handlers are also removed here because a request sent from
			// OnTopSwitch may still be waiting for its response.
			_clansRatingBlock.Dispose();
			_ratingBlock.Dispose();

			_facebookButtonMain.Dispose();
			_inviteButtonNoFriends.Dispose();
			_tournament.Dispose();

			_socialManager.LoggedIn -= OnLoginStateChanged;
			_socialManager.LoggedOut -= OnLoginStateChanged;

			_playerInfoManager.FriendsLoaded -= OnFriendsLoaded;
			_playerInfoManager.GlobalTopLoaded -= OnGlobalTopLoaded;
			_playerInfoManager.RegionalTopLoaded -= OnRegionalTopLoaded;

			foreach (var content in _contents) {
				Destroy(content);
			}

			_contents = null;
		}

		public void OnHelpButton()
		{
			Tracer.Log("Help!");
		}

		public void OnFacebookButton()
		{
			// The local is true when Facebook is not logged in, and the button then starts a
			// login. Once logged in, the same button invites friends instead.
			var facebookIsAvailable = !_socialManager.IsLoggedIn(SocialPlatform.Facebook);

			if (facebookIsAvailable) {
				_socialManager.Login(SocialPlatform.Facebook, true);
				return;
			}

			_socialManager.InviteFriends(SocialPlatform.Facebook);
		}

		void OnGCSquareButtonClicked()
		{
			// Nothing happens unless Game Center is logged in, in which case the achievements UI
			// opens.
			var gcIsAvailable = _socialManager.IsLoggedIn(SocialPlatform.GameCenter);

			if (gcIsAvailable) {
				_socialManager.ShowAchievementsUi(SocialPlatform.GameCenter, null);
			}
		}

		void OnGGSSquareButtonClicked()
		{
			var ggsAvailable = _socialManager.IsLoggedIn(SocialPlatform.Google);

			// A click logs in to Google when not yet logged in, and otherwise passes to
			// SimpleLoginHandler.
			if (!ggsAvailable) {
			    _socialManager.Login(SocialPlatform.Google, true);
				return;
			}

			var handler = new SimpleLoginHandler(_guiManager, SocialPlatform.Google);
			handler.Handle();
		}
		
		void OnAppleSquareButtonClicked()
		{
			HandleAppleLoginLogout();
		}
		
		void OnFacebookSquareButtonClicked()
		{
		    var handler = new SimpleLoginHandler(_guiManager, SocialPlatform.Facebook);
		    handler.Handle();
		}

		/// <summary>
		/// Кнопка привязки Apple big
		/// </summary>
		public void OnAppleButtonClicked() {
             HandleAppleLoginLogout();
		}

		void HandleAppleLoginLogout()
		{
			Tracer.Log("OnAppleButtonClicked");
			var loggedInApple = _socialManager.IsLoggedIn(SocialPlatform.Apple);
			
			Tracer.Log($"OnAppleButtonClicked, loggedInApple: {loggedInApple}");

			// Если уже залогинены - то диалог с предложением отвязать с разъяснением что может произойти
			if (loggedInApple)
			{
				// The logout call sits in the OK callback, so it runs only after the player
				// confirms the notice.
				var dlg = _guiManager.ShowDialog<SimpleDialog>();
				dlg.InitOkDialog("logout_title".Localize(),"apple_logout_path_notification".Localize(), "ok_button".Localize());
					dlg.OnOkCallback +=()=>
					{
						Elravan.Social.SocialManager.Instance.Logout(SocialPlatform.Apple, true);
					};
				return;
			}

			// Если не залогинен - запускаем процесс привязки
			var handler = new SimpleLoginHandler(_guiManager, SocialPlatform.Apple);
			handler.Handle();
		}

		#endregion

		public void OnTopSwitch(bool regional)
		{
			// Deselects the other button: regional clears _globalTop and global clears
			// _regionalTop.
			var button = regional ? _globalTop : _regionalTop;
			button.Selected = false;
			_regionalTopSelected = regional;

			// Connected is passed as true for world and regional tops. The topTab flag shows the
			// global and regional switch and hides the Facebook invite button and text.
			SetupView(true, true);

			// Each handler is attached before its request is sent and detaches itself on its first
			// call, so only the first response after this switch is applied.
			if (regional) {
				_playerInfoManager.RegionalTopLoaded -= OnRegionalTopLoaded;
				_playerInfoManager.RegionalTopLoaded += OnRegionalTopLoaded;

				_playerInfoManager.GetRegionalTop();
			}
			else {
				_playerInfoManager.GlobalTopLoaded -= OnGlobalTopLoaded;
				_playerInfoManager.GlobalTopLoaded += OnGlobalTopLoaded;

				_playerInfoManager.GetGlobalTop();
			}
		}

		void InitSocialButtons()
		{
			TryUpdateSocialButtons();
			// Facebook's square button is updated on every call. Other buttons are updated only
			// for platforms that are both in the current set and in _socialButtonsMap.
			InitSocialButton(ref _facebookSquareButton, SocialPlatform.Facebook);

			foreach (var platform in _currentSocialPlatforms) {
				Button button;
				if (_socialButtonsMap.TryGetValue(platform, out button)) {
					InitSocialButton(ref button, platform);
				}
			}
		}

		void InitSocialButton(ref Button button, SocialPlatform platform)
		{
			// Grays the button when its platform is not logged in and clears the effect otherwise,
			// so repeated calls follow login changes.
			var active = _socialManager.IsLoggedIn(platform);

			if (!active) {
				GuiEffect.GrayEffect(button.gameObject, this);
			}
			else {
				GuiEffect.Reset(button.gameObject, this);
			}
		}

		void OnFriendsLoaded()
		{
			// Friends data that arrives while another tab is shown is ignored, and InitFriendsTab
			// reads it again when the friends tab opens.
			var isFriendsTab = _tabsManager.SelectedTab == _friendsTabIndex;
			if (!isFriendsTab) {
				return;
			}

			InitFriendsTab();
		}

		void OnLoginStateChanged(SocialPlatform platform)
		{
			// Unity's overloaded null check is true once the object is destroyed, so a login event
			// reaching a destroyed dialog is logged and dropped.
			if (gameObject == null) {
				Tracer.LogError("Attempt refresh top dialog when game object is not available.");
				return;
			}

			InitSocialButtons();

			_tabsManager.SelectTab(_tabsManager.SelectedTab);
		}

		void ShowContent(GameObject target)
		{
			foreach (var content in _contents) {
				// When target is one of _contents, exactly that block stays active, and any other
				// target hides all three.
				content.SetActive(content == target);
			}
		}

		void SetupContent(GameObject content, string label = null, string helpText = null)
		{
			// A null label leaves the title empty, and otherwise the label is localized and
			// upper-cased. The help tooltip falls back to the leaderboard text when no help key is
			// given.
			ClearBlocks();

			_timerObject.SetActive(false);

			_label.text = label == null ? string.Empty : label.Localize().ToUpper();
			_helpTooltip.SetText((helpText ?? "leaderboard_tooltip_text").Localize());

			ShowContent(content);
		}

		[EventHandler]
		void OnTournamentClicked()
		{
			// Clearing the selection marks that no world or regional list is shown.
			// SetupView(false, false) hides the switch buttons and the Facebook invite controls.
			_regionalTopSelected = null;
			SetupView(false, false);
			SetupContent(_tournament.gameObject, "top_tournament_label");
			_tournament.Show();
		}

		[EventHandler]
		void OnTopClicked()
		{
			_globalTop.Selected = true;
			// The label is picked from the previous _regionalTopSelected value, before
			// OnTopSwitch(false) sets it to false and requests the global list.
			SetupContent(_ratingBlock.gameObject, _regionalTopSelected == true ? "top_region_label" : "top_world_label");
			OnTopSwitch(false);
		}

		[EventHandler]
		void OnFriendsClicked()
		{
			_regionalTopSelected = null;
			SetupContent(_ratingBlock.gameObject, "top_friends_label");
			InitFriendsTab();
		}

		[EventHandler]
		void OnClansClicked()
		{
			_regionalTopSelected = null;
			
			SetupView(false, false);
			SetupContent(_clansRatingBlock.gameObject, "top_clans_label");

			// The clans block is refilled each time this tab opens, after ClearBlocks inside
			// SetupContent has disposed it.
			_clansRatingBlock.Init(_logic.Data.self.clanId, _logic.Data.self.player.region,
				_logic.Defs.clan, null, true, _dataCenter, _guiManager);
		}

		void ClearBlocks()
		{
			_clansRatingBlock.Dispose();
		}

		void InitFriendsTab()
		{
			// Counts as connected when Facebook or Google is logged in, or when Game Center and
			// Apple are both logged in.
			var connected = _socialManager.IsLoggedIn(SocialPlatform.Facebook) ||
			                (_socialManager.IsLoggedIn(SocialPlatform.GameCenter) && _socialManager.IsLoggedIn(SocialPlatform.Apple)) ||
			                _socialManager.IsLoggedIn(SocialPlatform.Google);
			
			SetupView(connected, false);
			var data = _playerInfoManager.GetFriendsTop();

			// When connected but no friends top is available, the invite block replaces the list
			// and the Facebook button and text are hidden. Otherwise the list is filled with
			// whatever GetFriendsTop returned.
			var showInviteFriends = connected && data == null;
			if (showInviteFriends) {
				_ratingBlock.gameObject.SetActive(false);
				_inviteFriendsBlock.SetActive(true);
				_facebookButtonMain.gameObject.SetActive(false);
				_facebookText.gameObject.SetActive(false);
			}
			else {
				_ratingBlock.InitRatingList(data);
			}
		}

		void SetupView(bool connected, bool topTab)
		{
			// Every call restores the list view and hides the invite block again, which undoes the
			// swap made by InitFriendsTab.
			_ratingBlock.gameObject.SetActive(true);
			_inviteFriendsBlock.SetActive(false);

			// Maps each platform the rating block may offer to the same handler its square button
			// uses. Facebook is always present, while Google, Game Center and Apple are added only
			// when they are in _currentSocialPlatforms.
			var adaptedPlatforms = new Dictionary<SocialPlatform, Action> { { SocialPlatform.Facebook, OnFacebookButton } };
			Action<SocialPlatform, Action> adaptedPlatform = (sp, callback) =>
			{
				if (_currentSocialPlatforms.Contains(sp)) {
					adaptedPlatforms[sp] = callback;
				}
			};
			
			adaptedPlatform(SocialPlatform.Google, OnGGSSquareButtonClicked);
			adaptedPlatform(SocialPlatform.GameCenter, OnGCSquareButtonClicked);
			adaptedPlatform(SocialPlatform.Apple, OnAppleSquareButtonClicked);
			
			
			_ratingBlock.Init(_logic, _authManager, _guiManager,  _socialManager, adaptedPlatforms);
			_ratingBlock.SetConnected(connected);
			_facebookButtonMain.gameObject.SetActive(connected && !topTab);
			_facebookText.gameObject.SetActive(connected && !topTab);

			_globalTop.gameObject.SetActive(topTab);
			_regionalTop.gameObject.SetActive(topTab);

			InitFacebookStatus();
		}

		protected override void OnClose()
		{
			_ratingBlock.DisposeFrameElements();
			ClearBlocks();

			base.OnClose();
		}

		void OnGlobalTopLoaded(List<PlayerGameData> globalTop)
		{
			// Detaching first makes this handler one-shot. The list is applied only while the top
			// tab is selected, the regional list has not been chosen meanwhile and the rating
			// block still exists.
			_playerInfoManager.GlobalTopLoaded -= OnGlobalTopLoaded;

			if (_tabsManager.SelectedTab != _topTabIndex || _regionalTopSelected == true || _ratingBlock == null) {
				return;
			}

			_ratingBlock.InitRatingList(globalTop, true);
		}

		void OnRegionalTopLoaded(List<PlayerGameData> regionalTop)
		{
			_playerInfoManager.RegionalTopLoaded -= OnRegionalTopLoaded;

			// Mirrors the global handler, dropping the response if the global list (false) was
			// chosen meanwhile. A null selection still passes this check.
			if (_tabsManager.SelectedTab != _topTabIndex || _regionalTopSelected == false || _ratingBlock == null) {
				return;
			}

			_ratingBlock.InitRatingList(regionalTop, true);
		}

		void InitFacebookStatus()
		{
			// The text asks the player to invite when Facebook is logged in and to connect
			// otherwise.
			_facebookText.text = (_socialManager.IsLoggedIn(SocialPlatform.Facebook) ? "invite_facebook_reason" : "connect_facebook_reason").Localize();
		}
	}
}
