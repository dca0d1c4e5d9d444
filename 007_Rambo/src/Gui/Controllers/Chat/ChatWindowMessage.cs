/*
 * Renders one chat message row. Init fills the name, elapsed time, text and background from a
 * ChatMessage, takes the name colour from the sender's clan role, and builds the row's tooltip
 * actions. Templated messages that carry a war invitation expiry are highlighted for players who
 * can manage war, and a self-restarting coroutine re-checks them every few seconds. For other
 * players those rows are hidden. The row height is measured once, on the first OnRenderObject
 * after Init, and GetHeight reads that stored value; OnDestroy drops the invitation subscription
 * and stops coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Utils;
using Rambo.Chat;
using Rambo.Clan;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Data;
using static Rambo.Models.ClanInfoManager;
using ClanInfo = Rambo.Models.ClanInfoManager.ClanInfo;
using Rambo.Network;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using lanvetor;
using lanvetor.rambo.clanData;

namespace Rambo.Gui.Controllers.Chat
{
	public class ChatWindowMessage : MonoBehaviour
	{
		[SerializeField]
		private Text _name;

		[SerializeField]
		private Text _date;

		[SerializeField]
		private Text _text;

		[SerializeField]
		private Image _back;
		
		[SerializeField]
		private Sprite _defaultBack;
		
		[SerializeField]
		private Sprite _selectedBack;
		
		[SerializeField]
		private Sprite _systemBack;

		[SerializeField]
		private GameObject _titleBlock;

		[SerializeField]
		private GameObject _textBlock;

		[SerializeField]
		private LayoutElement _layoutElement;

		[SerializeField]
		private ButtonHelpTooltip _tooltip;

		[SerializeField]
		private ColorsMap _colorsMap;
		
		[SerializeField]
		private Material _glowingMaterial;

		/// <summary>
		/// Owning window, closed before a map visit and asked to rebuild its tab after blocking.
		/// </summary>
		private ChatWindow _chatWindow;

		private ChatMessage _chatMessage;

		private ISharedLogic _sharedLogic;

		private IGuiManager _guiManager;

		private IDataCenter _dataCenter;

		/// <summary>
		/// Set at the end of Init and cleared by OnRenderObject, so the height is measured once,
		/// after the content is in place.
		/// </summary>
		private bool _calculateSize;

		/// <summary>
		/// Clan id of the outstanding clan-info request, or null when there is none, so
		/// DisposeClanInfoRequest can cancel it.
		/// </summary>
		private string _clanInfoRequestClanId;

		private ChatChannel _activeChannel;

		/// <summary>
		/// Set only when the sender is listed in the player's clan; null makes GetNameColor fall
		/// back to the default colours.
		/// </summary>
		private ClanMemberRole? _role;
		
		/// <summary>
		/// -1 means the message carries no war invitation; otherwise it holds an expiry compared
		/// against TimeProvider.GetTime().
		/// </summary>
		private long _invitationExpireTime = -1;
		
		/// <summary>
		/// Seconds UpdateInvitation waits between checks.
		/// </summary>
		private int _updateInvitationMessageTick = 3;
		
		/// <summary>
		/// True while the invitation is highlighted; WarInvitationClicked acts only then.
		/// </summary>
		private bool _isWarInvitationAvailable;

		public void Init(ChatWindow chatWindow, ChatMessage chatMessage, ISharedLogic sharedLogic, IDataCenter dataCenter, IGuiManager guiManager)
		{
			_chatWindow = chatWindow;
			_chatMessage = chatMessage;
			_sharedLogic = sharedLogic;
			_dataCenter = dataCenter;
			_guiManager = guiManager;

			if (_sharedLogic.Clan != null && !string.IsNullOrEmpty(chatMessage.UserId)
				&& _sharedLogic.Clan.members.ContainsKey(chatMessage.UserId))
			{
				ClanMember member = _sharedLogic.Clan.members[chatMessage.UserId];
				_role = ClanMemberRole.Create(member);
			}

			// The reader's own role comes from the data centre, whether or not the sender belongs
			// to the clan.
			ClanMemberRole playerRole = ClanMemberRole.Create(_dataCenter.Data.self.clanRole);

			_name.text = _chatMessage.Name;
			// Shows the age of the message: for example, now 65000 minus a message time of 5000
			// passes 60000 ms to the formatter.
			_date.text = Converter.MsToFormatedStringShort(_sharedLogic.TimeProvider.GetTime() - _chatMessage.Time);
			_activeChannel = chatWindow.ActiveChannel;
			_name.color = GetNameColor();

			// System messages and the player's own messages get the system background, which
			// HighlightInvitation can later replace.
			if (chatMessage.System || chatMessage.UserId == _dataCenter.PlayerModel.PlayerId)
			{
				_back.sprite = _systemBack;
			}

			// Messages with args are templates: the text is expanded with rich text, the name is
			// looked up as a locale key, and only these messages can yield an invitation expiry.
			if (_chatMessage.args != null)
			{
				_text.text = _chatMessage.GetTextWithArgs();
				_text.supportRichText = true;
				_name.text = Locale.TryGet(_name.text);
				_name.supportRichText = true;
				_invitationExpireTime = chatMessage.GetWarInvitationExpireTime();
			}
			else
			{
				_text.text = _chatMessage.Text;
			}

			// The highlight needs three things: a role allowed to manage war, an expiry still in
			// the future (now 1000 against expiry 1500 gives -500 < 0) and a pending clan
			// invitation. The subscription made here is removed in OnDestroy.
			if (_invitationExpireTime != -1 && playerRole.CanManageWar()
			                                && _sharedLogic.TimeProvider.GetTime() - _invitationExpireTime < 0
			                                && _sharedLogic.Clan.warInvitation != null)
			{
				HighlightInvitation(true);
				StartCoroutine(UpdateInvitation());

				_sharedLogic.Clan.warInvitationChanged += OnInvitationChanged;
			}
			else if (_invitationExpireTime != -1 && !playerRole.CanManageWar())
			{
				gameObject.SetActive(false);
			}

			CreateButtons();
			_calculateSize = true;
		}

		/// <summary>
		/// Any change to the clan's invitation removes an active highlight; this handler never
		/// turns it back on.
		/// </summary>
		private void OnInvitationChanged(ClanWarInvitation invitation)
		{
			if (_isWarInvitationAvailable)
				HighlightInvitation(false);
		}
		
		/// <summary>
		/// Sprite, glowing material and the availability flag switch together. Turning the
		/// highlight off restores the default sprite, not the system sprite Init may have set.
		/// </summary>
		private void HighlightInvitation(bool enable)
		{
			_back.sprite = enable ? _systemBack : _defaultBack;
			_back.material = enable ? _glowingMaterial : null;
			_isWarInvitationAvailable = enable;
		}
		
		/// <summary>
		/// After one tick, the highlight ends if the invitation is gone or expired; otherwise a
		/// fresh copy of the coroutine starts, so each row runs a single chain until
		/// StopAllCoroutines in OnDestroy.
		/// </summary>
		private IEnumerator UpdateInvitation()
		{
			yield return new WaitForSeconds(_updateInvitationMessageTick);

			if (_sharedLogic.Clan.warInvitation == null ||
			    _sharedLogic.TimeProvider.GetTime() - _invitationExpireTime >= 0)
			{
				HighlightInvitation(false);
			}
			else
			{
				StartCoroutine(UpdateInvitation());
				_isWarInvitationAvailable = true;
			}
		}

		/// <summary>
		/// Two messages are treated as the same if they share time, sender id and text; name,
		/// channel and args are not compared.
		/// </summary>
		public bool IsEqual(ChatMessage msg)
		{
			return _chatMessage.Time == msg.Time && _chatMessage.UserId == msg.UserId && _chatMessage.Text == msg.Text;
		}

		/// <summary>
		/// Clan-channel messages from known members use the role colour; otherwise the player's own
		/// name and other names get separate map colours.
		/// </summary>
		private Color GetNameColor()
		{
			if (_activeChannel == ChatChannel.Clan && _role != null)
			{
				return _role.Value.Color;
			}

			return _colorsMap[_sharedLogic.Data.self.userId == _chatMessage.UserId ? "PlayerNameDefault" : "NameDefault"];
		}

		/// <summary>
		/// Acts only while the invitation is highlighted and the clan is not already at war. It
		/// routes to the location or own-carrier screen by game state, and does nothing in other
		/// states.
		/// </summary>
		public void WarInvitationClicked()
		{
			if (_isWarInvitationAvailable && _sharedLogic.Clan.war == null)
			{
				if (GameStateTools.IsLocation(GameStateManager.GameState))
					_guiManager.TryGet<ScreenMain>().OnClanWarPressed();
				
				if (GameStateTools.IsOurCarrier(GameStateManager.GameState))
					_guiManager.TryGet<ScreenCarrierMain>().OnChatClanWarInvitationClicked();
			}
		}
		
		/// <summary>
		/// Buttons are built only for other users' messages and depend on Chat.CurrentChannel, not
		/// the channel captured in Init. With no buttons, the tooltip is disabled.
		/// </summary>
		private void CreateButtons()
		{
			if (_sharedLogic.Data.self.userId != _chatMessage.UserId)
			{
				var tooltipButtons = new List<ButtonCallbackEntry>();

				if (!string.IsNullOrEmpty(_chatMessage.MapId))
				{
					tooltipButtons.Add(new ButtonCallbackEntry(Locale.TryGet("chat_button_visit"), OnVisit));
				}

				if (_dataCenter.Chat.CurrentChannel == ChatChannel.Country)
				{
					tooltipButtons.Add(new ButtonCallbackEntry(Locale.TryGet("chat_button_block"), OnBlock));

					if(_chatMessage.ClanId != null)
						tooltipButtons.Add(new ButtonCallbackEntry(Locale.TryGet("chat_button_view_clan"), OnViewClan));
					
					tooltipButtons.Add(new ButtonCallbackEntry(Locale.TryGet("chat_button_compain"), OnComplain));
				}

				if (_dataCenter.Chat.CurrentChannel == ChatChannel.Clan && _sharedLogic.Clan != null)
				{
					ClanMember playerMember;
					// playerMember stays null when the player is not listed in the members.
					_sharedLogic.Clan.members.TryGetValue(_sharedLogic.Data.self.userId, out playerMember);
					var playerRole = ClanMemberRole.Create(playerMember);

					if (!string.IsNullOrEmpty(_chatMessage.UserId))
					{
						ClanMember clanMember;
						_sharedLogic.Clan.members.TryGetValue(_chatMessage.UserId, out clanMember);
						var clanMemberRole = ClanMemberRole.Create(clanMember);

						// The remove action is offered only when the player's role outranks the
						// sender's role as judged by CanRemove.
						if (playerRole.CanRemove(clanMemberRole))
						{
							tooltipButtons.Add(new ButtonCallbackEntry(Locale.TryGet("clan_button_remove_member"), OnRemove));
						}
					}
				}

				if (tooltipButtons.Count > 0)
				{
					// The selected styling is applied when the tooltip opens and reverted when it
					// hides. Each Init adds another pair of handlers.
					_tooltip.OnTooltipCreated += (tooltip) =>
					{
						tooltip.GetTooltipBehaviour<HelpTooltipButton>().Init(_chatMessage.Name, tooltipButtons, true);
						_back.sprite = _selectedBack;
						_name.color = _colorsMap["NameSelected"];
						_text.color = Color.white;
						_date.color = _colorsMap["NameSelected"];
					};

					_tooltip.OnTooltipHide += (tooltip, _bool) =>
					{
						_back.sprite = _defaultBack;
						// The name colour is recomputed rather than reset to a fixed colour, so a
						// clan role colour comes back.
						_name.color = GetNameColor();
						_text.color = _colorsMap["TextDefault"];
						_date.color = _colorsMap["DateDefault"];
					};
					// Returning here keeps the tooltip enabled.
					return;
				}
			}

			_tooltip.enabled = false;
		}

		private void OnRenderObject()
		{
			if (_calculateSize)
			{
				// Height is the title's sizeDelta height plus the text block's rect height; for
				// example, 30 + 72 gives a minHeight of 102.
				_layoutElement.minHeight = (_titleBlock.transform as RectTransform).sizeDelta.y +
				                           (_textBlock.transform as RectTransform).rect.height;
				_calculateSize = false;
			}
		}

		/// <summary>
		/// Before the first measurement this returns whatever minHeight the layout element already
		/// had.
		/// </summary>
		public float GetHeight()
		{
			return _layoutElement.minHeight;
		}

		private void OnVisit()
		{
			_tooltip.Close();
			_chatWindow.Close();
			GameStateManager.MapVisitPreview(_chatMessage.MapId, _chatMessage.UserId);
		}

		private void OnDestroy()
		{
			// Same null guard as the subscription condition, so the event is detached whenever a
			// clan exists.
			if (_sharedLogic.Clan != null)
				_sharedLogic.Clan.warInvitationChanged -= OnInvitationChanged;

			StopAllCoroutines();
		}

		private void OnBlock()
		{
			// The tab is rebuilt after blocking so the change shows in the list.
			_dataCenter.Chat.BlockUser(_chatMessage);
			_chatWindow.UpdateTab();
		}

		private void DisposeClanInfoRequest()
		{
			if (_clanInfoRequestClanId != null)
			{
				_dataCenter.ClanManager.StopRequestClanInfo(_clanInfoRequestClanId);
				_clanInfoRequestClanId = null;
			}
		}

		/// <summary>
		/// Any earlier request is cancelled first, and the callback clears the id before handling
		/// the result, so at most one request stays tracked.
		/// </summary>
		private void OnViewClan()
		{
			DisposeClanInfoRequest();
			_clanInfoRequestClanId = _chatMessage.ClanId;

			_dataCenter.ClanManager.GetClanInfo(_clanInfoRequestClanId, false, delegate(ClanInfo info)
			                                                                {
				                                                                DisposeClanInfoRequest();
				                                                                OnClanInfoReceived(info.clanData);
			                                                                });
		}

		/// <summary>
		/// Null clan data shows an error dialog; otherwise the clan info dialog opens, and closing
		/// it reopens the chat window.
		/// </summary>
		private void OnClanInfoReceived(ClanDataBase clan)
		{
			if (clan != null)
			{
				var dialog = _guiManager.ShowDialog<ClanInfoDialog>(true, true);
				dialog.Init(clan, () =>
				{
					dialog.Close();
					_guiManager.ShowDialog<ChatWindow>().Init();
				}, 0);
			}
			else
			{
				var dialog = _guiManager.ShowDialog<SimpleDialog>();
				dialog.InitOkDialog("error_title", "clan_command_error_ClanRemoved", "close_button");
			}
		}

		private void OnComplain()
		{
			_dataCenter.Chat.Complain(_chatMessage, _dataCenter.Chat.CurrentChannel);
		}

		private void OnRemove()
		{
			_tooltip.Close();

			Action onRemove = () =>
			{
				// The chat window refreshes when the removal completes.
				_dataCenter.ClanManager.RemoveClanMember(_chatMessage.UserId);
			};

			SimpleDialog dlg = _guiManager.ShowDialog<SimpleDialog>();
			ClanWarMember _;
			// If the member is in the current war, the removal is bound to the warning dialog's No
			// callback; otherwise it is bound to the Yes callback of a plain confirmation.
			if (_sharedLogic.Clan.war != null && _sharedLogic.Clan.war.members.TryGetValue(_chatMessage.UserId, out _))
			{
				dlg.InitYesNoDialogWithArgs("clan_remove_member_warring_title", "clan_war_remove_member_warring_text",
					"cancel_button", "continue_button");
				dlg.OnNoCallback += onRemove;
			}
			else
			{
				dlg.InitYesNoDialog("clan_remove_member_warring_title", "clan_remove_member_warring_text", "yes_button", "no_button");
				dlg.OnYesCallback += onRemove;
			}
		}
	}
}
