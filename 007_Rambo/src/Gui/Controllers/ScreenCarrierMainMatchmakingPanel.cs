/*
 * Drives the clan war matchmaking panel: it shows a label and up to two buttons, and turns clicks
 * into events for whoever owns the panel. Init stores the clan, time source, war def and shared
 * logic, and resolves the user's role from the clan members. It then subscribes to clan
 * matchmaking and invitation changes and to server command errors. Every one of these
 * notifications calls Reset, which rebuilds the button state and the one-shot click actions. The
 * button handlers check the role first and then run whichever action Reset prepared. Dispose must
 * be called to drop the subscriptions and the event listeners.
 */
using System;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Server;
using Rambo.Clan;
using Rambo.Clans.Data;
using Rambo.SharedLogic;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	public class ScreenCarrierMainMatchmakingPanel : MonoBehaviour, IDisposable
	{
		public event Action NotEnoughMembers;
		public event Action NotEnoughRole;
		public event Action StartMatchmakingClick;
		public event Action StopMatchmakingClick;

		[SerializeField]
		private Text _label;

		[SerializeField]
		private Button _yesButton;

		[SerializeField]
		private Text _yesButtonLabel;

		[SerializeField]
		private Button _noButton;

		[SerializeField]
		private Text _noButtonLabel;
		
		/// <summary>
		/// Click actions built by Reset. A null action means the button does nothing until the next
		/// Reset.
		/// </summary>
		private Action _yesAction;
		private Action _noAction;
		
		private ClanData _clan;
		private ClanMemberRole _role;
		private TimeProvider _timeProvider;
		
		private ClanWarDef _warDef;

		private ISharedLogic _sharedLogic;

		/// <summary>
		/// Init can be called more than once. Each handler is removed before it is added, so
		/// repeated calls never stack duplicate subscriptions.
		/// </summary>
		public void Init(ClanData clan, TimeProvider timeProvider, string userId, ClanWarDef warDef, ISharedLogic sharedLogic)
		{
			_clan = clan;
			_timeProvider = timeProvider;
			_warDef = warDef;
			_sharedLogic = sharedLogic;

			_clan.findingEnemyChanged -= OnFindingEnemyChanged;
			_clan.findingEnemyChanged += OnFindingEnemyChanged;

			_clan.warInvitationChanged -= OnClanWarInvitationChanged;
			_clan.warInvitationChanged += OnClanWarInvitationChanged;

			// Sent and received invitation changes share one handler, because both only need a
			// full Reset.
			_clan.sentWarInvitationChanged -= OnClanWarInvitationChanged;
			_clan.sentWarInvitationChanged += OnClanWarInvitationChanged;

			sharedLogic.ClanCommandError -= OnServerCommandError;
			sharedLogic.ClanCommandError += OnServerCommandError;
			
			ClanMember member = null;
			// If userId is not in the member map, member stays null and is passed to
			// ClanMemberRole.Create as is.
			_clan.members.TryGetValue(userId, out member);

			_role = ClanMemberRole.Create(member);
			
			Reset();
		}

		private void OnClanWarInvitationChanged(ClanWarInvitation a)
		{
			Reset();
		}

		private void OnFindingEnemyChanged(double? a)
		{
			Reset();
		}

		private void OnServerCommandError(IProcessingTask a)
		{
			Reset();
		}

		/// <summary>
		/// Picks one of three states from the current time. An unexpired received invitation shows
		/// Yes and No. A pending search, or an unexpired sent invitation, shows only Cancel.
		/// Otherwise only Start is shown.
		/// </summary>
		private void Reset()
		{
			_noAction = _yesAction = null;
			_label.text = "clan_war_title".Localize();

			var currentTime = _timeProvider.GetTime();

			if (_clan.warInvitation != null && currentTime < _clan.warInvitation.expireTime) {
				_yesButton.gameObject.SetActive(true);
				_yesAction = () => { InvokeOnce(StartMatchmakingClick, ref _yesAction); };
				_yesButtonLabel.text = "yes_button".Localize();

				_noButton.gameObject.SetActive(true);
				_noAction = () => { InvokeOnce(StopMatchmakingClick, ref _noAction); };
				_noButtonLabel.text = "no_button".Localize();
			} else if (_clan.findingEnemy != null && currentTime < _clan.findingEnemy ||
			           _clan.sentWarInvitation != null && currentTime < _clan.sentWarInvitation.expireTime) {
				_label.text = "clan_matchmaking_hint".Localize();
				_yesButton.gameObject.SetActive(false);
				_noButton.gameObject.SetActive(true);
				_noButtonLabel.text = "cancel_button".Localize();
				_noAction = () => { InvokeOnce(StopMatchmakingClick, ref _noAction); };
			} else {
				_noButton.gameObject.SetActive(false);
				_yesButton.gameObject.SetActive(true);
				_yesButtonLabel.text = "start_button".Localize();
				// Members are counted when Start is clicked, not when it is built. For example,
				// with minMembersCount 5, four Participate members and one SkipNext member pass
				// the check, while four raise NotEnoughMembers.
				_yesAction = () => {
					var activeMembersCount = _clan.members.Count(z => ClanMemberData.ParseSkipWarsState(z.Value.skipWarsState) == ClanMemberData.SkipWarsState.Participate || ClanMemberData.ParseSkipWarsState(z.Value.skipWarsState) == ClanMemberData.SkipWarsState.SkipNext);
					if (activeMembersCount >= _warDef.minMembersCount) {
						InvokeOnce(StartMatchmakingClick, ref _yesAction);
					} else {
						NotEnoughMembers?.Invoke();
					}
				};
			}

			UpdateButton(_yesButton.gameObject);
			UpdateButton(_noButton.gameObject);
		}

		/// <summary>
		/// Hidden buttons are skipped. A visible button is desaturated when there are too few
		/// participating members or the role cannot manage wars; otherwise its look is reset. This
		/// only changes the look, because clicks are still checked in the handlers.
		/// </summary>
		private void UpdateButton(GameObject button)
		{
			if (!button.activeSelf) {
				return;
			}
			
			var activeMembersCount = _clan.members.Count(z => ClanMemberData.ParseSkipWarsState(z.Value.skipWarsState) == ClanMemberData.SkipWarsState.Participate || ClanMemberData.ParseSkipWarsState(z.Value.skipWarsState) == ClanMemberData.SkipWarsState.SkipNext);
			if (activeMembersCount < _warDef.minMembersCount) {
				GuiEffect.Desaturate(button, this);
			} else if (_role.CanManageWar()) {
				GuiEffect.Reset(button, this);
			} else {
				GuiEffect.Desaturate(button, this);
			}
		}

		/// <summary>
		/// Raises the event and then clears the referenced action field, so a second click on the
		/// same button does nothing until Reset builds a new action.
		/// </summary>
		private void InvokeOnce(Action cb, ref Action link)
		{
			cb?.Invoke();
			link = null;
		}

		/// <summary>
		/// The role check runs before any state-specific action, so a member without war rights
		/// gets NotEnoughRole whichever state is showing.
		/// </summary>
		public void YesButtonClick()
		{
			if (!_role.CanManageWar()) {
				NotEnoughRole?.Invoke();
				return;
			}
			
			_yesAction?.Invoke();
		}

		public void NoButtonClick()
		{
			if (!_role.CanManageWar()) {
				NotEnoughRole?.Invoke();
				return;
			}
			
			_noAction?.Invoke();
		}

		public void Dispose()
		{
			_yesAction = null;
			_noAction = null;

			NotEnoughRole = null;
			NotEnoughMembers = null;
			StartMatchmakingClick = null;
			StopMatchmakingClick = null;

			// The null checks allow Dispose on a panel whose Init never ran.
			if (_sharedLogic != null) {
				_sharedLogic.ClanCommandError -= OnServerCommandError;
			}

			if (_clan != null) {
				_clan.findingEnemyChanged -= OnFindingEnemyChanged;
				_clan.warInvitationChanged -= OnClanWarInvitationChanged;
				_clan.sentWarInvitationChanged -= OnClanWarInvitationChanged;
			}
		}
	}
}
