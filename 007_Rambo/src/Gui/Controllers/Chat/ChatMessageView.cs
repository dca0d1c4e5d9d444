/*
 * Displays one chat message as a reusable carousel row: its author, age, text, mention styling, an
 * optional battle replay button and a highlight for a clan war invitation. Init fills the row from
 * a ChatMessage, builds the author's context tooltip buttons, wires the drag listeners and flags
 * the height for recalculation on the next render. Clear resets the row's state so the carousel
 * can reuse it for another message. Horizontal drags on a user's message slide it sideways to
 * mention the author. All other drags are forwarded to the parent CarouselScroller.
 */
using System.Collections;
using System.Collections.Generic;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Server;
using Rambo.Battle.Initialization;
using Rambo.Chat;
using Rambo.Clan;
using Rambo.Extension;
using Rambo.Gui;
using Rambo.Gui.Carousel;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Data;
using static Rambo.Models.ClanInfoManager;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Chat
{
	[Resource("Gui/Chat/ChatMessageView")]
	public class ChatMessageView : GuiController, ICarouselItem<ChatMessage>
	{
		/// <summary>
		/// Not used by UpdateInvitation, which waits a literal three seconds.
		/// </summary>
		private const int _updateInvitationMessageTick = 3;

		private const float _leftRectBound = 0f;

		private const float _rightRectBound = 30f;

		private const string MentionFormat = "<color=#{0}><b>{1}</b></color>{2}";

		private ChatMessage _message;

		private bool _calculateSize;

		private string _clanInfoRequestClanId;

		private ClanMemberRole? _role;

		/// <summary>
		/// -1 means the message carries no war invitation; any other value is the expiry time,
		/// compared against TimeProvider.GetTime().
		/// </summary>
		private long _invitationExpireTime = -1;

		private bool _isWarInvitationAvailable;

		private ChatBattleReportData _battleReport;

		/// <summary>
		/// A mentioned user with this id gets the ClanMemberMentioned colour instead of
		/// UserMentioned when the current user is mentioned.
		/// </summary>
		private readonly string _clanMentionId = "0";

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
		private ButtonHelpTooltip _replayTooltip;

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

		[SerializeField]
		private EventTrigger _eventTrigger;

		[SerializeField]
		private RectTransform _messageRect;

		[SerializeField]
		private RectTransform _replayRect;

		[SerializeField]
		private HorizontalLayoutGroup _textContainer;

		/// <summary>
		/// Decided once per gesture in OnBeginDrag; OnDrag and OnEndDrag use it to choose between
		/// scrolling the list and sliding this row.
		/// </summary>
		private bool _verticalScrolling;

		private int? _battleStateVersion;

		private CarouselScroller _scroller;

		private BlockingOverlay _blockingOverlay;

		ChatMessage ICarouselItem<ChatMessage>.Data => _message;

		RectTransform ICarouselItem<ChatMessage>.Rect => transform as RectTransform;

		private void Awake()
		{
			// The version is read each time the tooltip opens. It comes from the report, or from
			// the message's extra state when the report has none, and OnReplayClicked checks it.
			_replayTooltip.OnTooltipCreated += delegate(HelpTooltipContentBase tooltip)
			{
				_battleStateVersion = _battleReport.Version ?? _message.GetExtraStateVersion();
				(tooltip as BattleReportInfoTooltipContent).Init(_battleReport, _logic, OnReplayClicked, GotoHeroPresentation, _battleStateVersion);
			};
		}

		private void GotoHeroPresentation(SquadHeroReportData hero)
		{
			_guiManager.TryGetOrCreate<ScreenHeroPresentation>().Init(hero);
		}

		private void CreateButtons()
		{
			// Messages written by the player get no action tooltip at all, because control falls
			// through to disabling it.
			if (_logic.Data.self.userId != _message.UserId)
			{
				List<ButtonCallbackEntry> tooltipButtons = new List<ButtonCallbackEntry>();
				if (!string.IsNullOrEmpty(_message.MapId))
				{
					tooltipButtons.Add(new ButtonCallbackEntry("chat_button_visit".Localize(), OnVisit));
				}
				// Block, view-clan and complain are offered only in the country channel; view-clan
				// also needs the author to have a clan id.
				if (_dataCenter.Chat.CurrentChannel == ChatChannel.Country)
				{
					tooltipButtons.Add(new ButtonCallbackEntry("chat_button_block".Localize(), OnBlock));
					if (_message.ClanId != null)
					{
						tooltipButtons.Add(new ButtonCallbackEntry("chat_button_view_clan".Localize(), OnViewClan));
					}
					tooltipButtons.Add(new ButtonCallbackEntry("chat_button_compain".Localize(), OnComplain));
				}
				// Remove is offered only when the viewer's clan role may remove the author's role.
				// An author missing from the members map passes null to ClanMemberRole.Create.
				if (_dataCenter.Chat.CurrentChannel == ChatChannel.Clan && _logic.Clan != null)
				{
					lanvetor.rambo.clanData.ClanMember selfMember = null;
					// If the member is not found, selfMember stays null and null is passed to
					// ClanMemberRole.Create.
					_logic.Clan.members.TryGetValue(_logic.Data.self.userId, out selfMember);
					ClanMemberRole selfRole = ClanMemberRole.Create(selfMember);
					if (!string.IsNullOrEmpty(_message.UserId))
					{
						lanvetor.rambo.clanData.ClanMember authorMember = null;
						_logic.Clan.members.TryGetValue(_message.UserId, out authorMember);
						ClanMemberRole authorRole = ClanMemberRole.Create(authorMember);
						if (selfRole.CanRemove(authorRole))
						{
							tooltipButtons.Add(new ButtonCallbackEntry("clan_button_remove_member".Localize(), OnRemove));
						}
					}
				}
				// The handlers highlight the row while the tooltip is open and restore the normal
				// colours when it hides; the mention markup is rebuilt in white, then in its usual
				// colour.
				if (tooltipButtons.Count > 0)
				{
					_tooltip.OnTooltipCreated += delegate(HelpTooltipContentBase tooltip)
					{
						(tooltip as HelpTooltipButton).Init(_message.Name, tooltipButtons, true);
						_back.sprite = _selectedBack;
						_name.color = _colorsMap["NameSelected"];
						_text.color = Color.white;
						_date.color = _colorsMap["NameSelected"];
						TrySetMentionText(isHighlight: true);
					};
					_tooltip.OnTooltipHide += delegate
					{
						_back.sprite = _defaultBack;
						_name.color = GetNameColor();
						_date.color = _colorsMap["DateDefault"];
						ResetTextColor();
					};
					return;
				}
			}
			// Reached for the player's own messages and when no button applies, so tapping the row
			// opens nothing.
			_tooltip.enabled = false;
		}

		/// <summary>
		/// Stops any clan info request still pending for this row and forgets its id, so at most
		/// one request is tracked.
		/// </summary>
		private void DisposeClanInfoRequest()
		{
			if (_clanInfoRequestClanId != null)
			{
				_dataCenter.ClanManager.StopRequestClanInfo(_clanInfoRequestClanId);
				_clanInfoRequestClanId = null;
			}
		}

		private Color GetNameColor()
		{
			// In the clan channel a known member role supplies the name colour. Otherwise the
			// player's own name and other names use different colour map entries.
			if (_dataCenter.Chat.CurrentChannel == ChatChannel.Clan && _role.HasValue)
			{
				return _role.Value.Color;
			}
			return _colorsMap[_logic.Data.self.userId == _message.UserId ? "PlayerNameDefault" : "NameDefault"];
		}

		private void HighlightInvitation(bool enable)
		{
			// Guards against the Image already being destroyed, since this also runs from Clear
			// and from the invitation coroutine.
			if (!(_back == null))
			{
				_back.sprite = (enable ? _systemBack : _defaultBack);
				_back.material = (enable ? _glowingMaterial : null);
				_isWarInvitationAvailable = enable;
			}
		}

		private void OnBlock()
		{
			// Hidden first: the block rebuilds the chat's posts, this one's view with them.
			_tooltip.Hide();
			_dataCenter.Chat.BlockUser(_message);
		}

		/// <summary>
		/// A null clan is treated as a removed clan and shows an error dialog instead of the info
		/// dialog.
		/// </summary>
		private void OnClanInfoReceived(lanvetor.rambo.clanData.ClanDataBase clan)
		{
			if (clan != null)
			{
				ClanInfoDialog dlg = _guiManager.ShowDialog<ClanInfoDialog>(true, true);
				dlg.Init(clan, delegate
				{
					dlg.Close();
					_guiManager.ShowDialog<ChatChannelSelectorView>();
				}, 0);
			}
			else
			{
				_guiManager.ShowDialog<SimpleDialog>().InitOkDialog("error_title".Localize(), "clan_command_error_ClanRemoved".Localize(), "close_button".Localize());
			}
		}

		private void OnComplain()
		{
			_dataCenter.Chat.Complain(_message, _dataCenter.Chat.CurrentChannel);
			Use<IGuiManager>().ShowWarning("user_complain_sended".Localize());
			_tooltip.Hide();
		}

		private void OnMention()
		{
			_dataCenter.Chat.MentionUser(_name.text, _message.UserId);
		}

		private void OnInvitationChanged(lanvetor.rambo.clanData.ClanWarInvitation invitation)
		{
			if (_isWarInvitationAvailable)
			{
				HighlightInvitation(enable: false);
			}
		}

		/// <summary>
		/// The two branches attach the removal to different dialog callbacks and pass their button
		/// labels in different orders. When editing either, keep the labels and the chosen callback
		/// together.
		/// </summary>
		private void OnRemove()
		{
			_tooltip.Close();
			System.Action action = delegate
			{
				_dataCenter.ClanManager.RemoveClanMember(_message.UserId);
			};
			SimpleDialog simpleDialog = _guiManager.ShowDialog<SimpleDialog>();
			lanvetor.rambo.clanData.ClanWarMember value;
			if (_logic.Clan.war != null && _logic.Clan.war.members.TryGetValue(_message.UserId, out value))
			{
				simpleDialog.InitYesNoDialog("clan_remove_member_warring_title".Localize(), "clan_war_remove_member_warring_text".Localize(), "cancel_button".Localize(), "continue_button".Localize());
				simpleDialog.OnNoCallback += action;
			}
			else
			{
				simpleDialog.InitYesNoDialog("clan_remove_member_warring_title".Localize(), "clan_remove_member_warring_text".Localize(), "yes_button".Localize(), "no_button".Localize());
				simpleDialog.OnYesCallback += action;
			}
		}

		/// <summary>
		/// The height is measured here, after layout has run for the new text, not in Init. The
		/// title block uses its sizeDelta, while the text block uses its laid-out rect height.
		/// </summary>
		private void OnRenderObject()
		{
			if (_calculateSize)
			{
				_calculateSize = false;
				_layoutElement.minHeight = (_titleBlock.transform as RectTransform).sizeDelta.y + (_textBlock.transform as RectTransform).rect.height;
			}
		}

		private void OnViewClan()
		{
			DisposeClanInfoRequest();
			_clanInfoRequestClanId = _message.ClanId;
			// The callback clears the tracked request before showing the result; calling
			// OnViewClan again first cancels the earlier request.
			_dataCenter.ClanManager.GetClanInfo(_clanInfoRequestClanId, false, delegate(ClanInfo info)
			{
				DisposeClanInfoRequest();
				OnClanInfoReceived(info.clanData);
			});
		}

		private void OnVisit()
		{
			_tooltip.Close();
			GameStateManager.MapVisitPreview(_message.MapId, _message.UserId);
		}

		/// <summary>
		/// Polls every three seconds by starting a fresh copy of itself. It stops and removes the
		/// highlight once the clan has no invitation or GetTime() minus the expiry is zero or more.
		/// </summary>
		private IEnumerator UpdateInvitation()
		{
			yield return new WaitForSeconds(3f);
			if (_logic.Clan.warInvitation == null || _logic.TimeProvider.GetTime() - _invitationExpireTime >= 0)
			{
				HighlightInvitation(enable: false);
				yield break;
			}
			StartCoroutine(UpdateInvitation());
			_isWarInvitationAvailable = true;
		}

		/// <summary>
		/// Undoes what Init subscribed: the clan's invitation event, the mention-read event and any
		/// running fade, slide or polling coroutines.
		/// </summary>
		protected override void OnDispose()
		{
			base.OnDispose();
			if (ContainsViewModel && _logic.Clan != null)
			{
				_logic.Clan.warInvitationChanged -= OnInvitationChanged;
			}
			_message.OnMentionRead -= ResetBackgroundColor;
			StopAllCoroutines();
		}

		/// <summary>
		/// Prepares the row for reuse. The drag triggers are cleared here because Init adds three
		/// new entries every time.
		/// </summary>
		public void Clear()
		{
			_battleStateVersion = null;
			_role = null;
			_tooltip.enabled = true;
			_eventTrigger.triggers.Clear();
			_message.OnMentionRead -= ResetBackgroundColor;
			ShowReplayButton(false);
			HighlightInvitation(enable: false);
		}

		public float GetHeight()
		{
			return _layoutElement.minHeight;
		}

		/// <summary>
		/// Must run before any other member that reads _message. The role is only set when the
		/// author is in the player's clan; Clear resets it to null.
		/// </summary>
		public void Init(ChatMessage data)
		{
			_message = data;
			if (_logic.Clan != null)
			{
				string userId = _message.UserId;
				if (!string.IsNullOrEmpty(userId) && _logic.Clan.members.ContainsKey(userId))
				{
					lanvetor.rambo.clanData.ClanMember member = _logic.Clan.members[_message.UserId];
					_role = ClanMemberRole.Create(member);
				}
			}
			string authorId = _message.UserId;
			string playerId = _logic.Data.self.userId;
			_name.text = (authorId == playerId) ? _dataCenter.PlayerModel.Name : _message.Name;
			// The date label shows how long ago the message was sent, not a calendar date.
			_date.text = Converter.MsToFormatedStringShort(_logic.TimeProvider.GetTime() - _message.Time);
			_name.color = GetNameColor();
			ResetTextColor();
			if (_message.System || _message.UserId == _dataCenter.PlayerModel.PlayerId)
			{
				_back.sprite = _systemBack;
			}
			// Messages with args are either battle reports, whose text is localized with the
			// aggressor and author names, or templated texts filled by GetTextWithArgs.
			if (_message.args != null)
			{
				_battleReport = _message.GetBattleReportData();
				ShowReplayButton(_battleReport != null);
				if (_battleReport != null)
				{
					_text.text = _message.Text.Localize(_battleReport.AggressorName, _message.Name);
				}
				else
				{
					_text.text = _message.GetTextWithArgs();
					_name.text = _name.text.Localize();
				}
				_name.supportRichText = true;
				_invitationExpireTime = _message.GetWarInvitationExpireTime();
			}
			else
			{
				_text.text = _message.Text;
				_invitationExpireTime = -1;
			}
			// The highlight needs all of these: an expiry that is set and still in the future, a
			// clan, and a current war invitation on that clan.
			if (_invitationExpireTime != -1 && _logic.TimeProvider.GetTime() - _invitationExpireTime < 0 && _logic.Clan != null && _logic.Clan.warInvitation != null)
			{
				HighlightInvitation(enable: true);
				StartCoroutine(UpdateInvitation());
				_logic.Clan.warInvitationChanged += OnInvitationChanged;
			}
			TrySetMentionText();
			// An unread mention of the current user starts grey and fades to white once the
			// message reports the mention as read.
			if (_message.isCurrUserMentioned && !_message.isMentionRead)
			{
				_back.color = Color.grey;
				_message.OnMentionRead += ResetBackgroundColor;
			}
			else
			{
				_back.color = Color.white;
			}
			AddTriggerListener(EventTriggerType.BeginDrag, OnBeginDrag);
			AddTriggerListener(EventTriggerType.Drag, OnDrag);
			AddTriggerListener(EventTriggerType.EndDrag, OnEndDrag);
			CreateButtons();
			// Consumed by the next OnRenderObject, which sets the layout height that GetHeight
			// returns.
			_calculateSize = true;
		}

		private void ResetBackgroundColor()
		{
			StartCoroutine(ChangeColor(0.5f));
		}

		private void ShowReplayButton(bool isReplayAvailable)
		{
			_replayRect.gameObject.SetActive(isReplayAvailable);
			_textContainer.childAlignment = (isReplayAvailable ? TextAnchor.MiddleLeft : TextAnchor.UpperLeft);
		}

		/// <summary>
		/// Color.Lerp clamps its factor, so the last frame, where timePass passes the duration,
		/// lands exactly on white.
		/// </summary>
		private IEnumerator ChangeColor(float colorDuration)
		{
			float timePass = 0f;
			while (timePass < colorDuration)
			{
				timePass += Time.deltaTime;
				_back.color = Color.Lerp(Color.grey, Color.white, timePass / colorDuration);
				yield return null;
			}
		}

		/// <summary>
		/// Casts each event to PointerEventData, so only pointer events are expected on this
		/// trigger.
		/// </summary>
		private void AddTriggerListener(EventTriggerType triggerType, System.Action<PointerEventData> handler)
		{
			EventTrigger.Entry entry = new EventTrigger.Entry
			{
				eventID = triggerType
			};
			entry.callback.AddListener(delegate(BaseEventData e)
			{
				handler((PointerEventData)e);
			});
			_eventTrigger.triggers.Add(entry);
		}

		private void TrySetMentionText(bool isHighlight = false)
		{
			if (_message.MentionedUser != null && _message.MentionedUser.UserId != null)
			{
				string mention = $"@{_message.MentionedUser.Name},";
				string colorHex;
				if (isHighlight)
				{
					colorHex = ColorUtility.ToHtmlStringRGBA(Color.white);
				}
				else if (_message.isCurrUserMentioned)
				{
					colorHex = ((!(_message.MentionedUser.UserId == _clanMentionId)) ? ColorUtility.ToHtmlStringRGBA(_colorsMap["UserMentioned"]) : ColorUtility.ToHtmlStringRGBA(_colorsMap["ClanMemberMentioned"]));
				}
				else
				{
					Color? color = GetColor(_message.MessageColorId);
					colorHex = ColorUtility.ToHtmlStringRGBA(color ?? _colorsMap["TextDefault"]);
				}
				_text.text = string.Format("<color=#{0}><b>{1}</b></color>{2}", colorHex, mention, _message.Text);
			}
		}

		/// <summary>
		/// Returns null for an empty id or an id missing from the defs colour table, and callers
		/// then fall back to TextDefault.
		/// </summary>
		private Color? GetColor(string colorId)
		{
			if (string.IsNullOrEmpty(colorId))
			{
				return null;
			}
			Dictionary<string, string> colors = _logic.Defs.colors;
			string value;
			if (!colors.TryGetValue(colorId, out value))
			{
				return null;
			}
			return value.ToColor();
		}

		private void ResetTextColor()
		{
			// Resets the plain text colour, then rebuilds the mention prefix, whose colour is set
			// separately inside the markup.
			Color? color = GetColor(_message.MessageColorId);
			_text.color = color ?? _colorsMap["TextDefault"];
			TrySetMentionText();
		}

		public void WarInvitationClicked()
		{
			// Acts only while an invitation is highlighted and the clan is not already at war,
			// then routes to the screen that matches the current game state.
			if (_isWarInvitationAvailable && !(_logic.Clan.war != null))
			{
				if (GameStateTools.IsLocation(GameStateManager.GameState))
				{
					_guiManager.TryGet<ScreenMain>().OnClanWarPressed();
				}
				if (GameStateTools.IsOurCarrier(GameStateManager.GameState))
				{
					_guiManager.TryGet<ScreenCarrierMain>().OnChatClanWarInvitationClicked();
				}
			}
		}

		private void OnBeginDrag(PointerEventData args)
		{
			// Example: a first delta of (2, 8) counts as vertical and goes to the scroller. A
			// delta of (8, 2) on a user's message slides the row instead and never contacts the
			// scroller.
			_verticalScrolling = Mathf.Abs(args.delta.y) > Mathf.Abs(args.delta.x);
			if (!_verticalScrolling && _message.UserId != null)
			{
				return;
			}
			_scroller = GetComponentInParent<CarouselScroller>();
			if (_scroller != null)
			{
				_scroller.OnBeginDrag(args);
			}
		}

		private void OnDrag(PointerEventData args)
		{
			if (_verticalScrolling || _message.UserId == null)
			{
				if (_scroller != null)
				{
					_scroller.OnDrag(args);
				}
			}
			else
			{
				// Only the left offset moves. Example: offset 25 plus a delta of 10 gives 35,
				// which is clamped to the 30 bound, while negatives clamp to 0.
				Vector2 offsetMin = _messageRect.offsetMin + new Vector2(args.delta.x, 0f);
				if (offsetMin.x < 0f)
				{
					offsetMin.x = 0f;
				}
				else if (offsetMin.x > 30f)
				{
					offsetMin.x = 30f;
				}
				_messageRect.offsetMin = offsetMin;
			}
		}

		private void OnEndDrag(PointerEventData args)
		{
			if (_verticalScrolling || _message.UserId == null)
			{
				if (_scroller != null)
				{
					_scroller.OnEndDrag(args);
				}
			}
			else
			{
				// Only a slide that reached the full 30 units mentions the author; the row springs
				// back either way.
				if (_messageRect.offsetMin.x == 30f)
				{
					OnMention();
				}
				StartCoroutine(ResetRect(0.2f));
			}
		}

		private IEnumerator ResetRect(float duration)
		{
			float timePass = 0f;
			while (timePass < duration)
			{
				timePass += Time.deltaTime;
				// Lerps from the current offset each frame with a rising factor, so it eases out.
				// Vector2.Lerp clamps the factor, so the final frame reaches zero.
				_messageRect.offsetMin = Vector2.Lerp(_messageRect.offsetMin, Vector2.zero, timePass / duration);
				yield return null;
			}
		}

		private void OnReplayClicked()
		{
			_replayTooltip.Hide();

			var currentBattleStateVersion = _battleStateVersion;
			// A missing version also counts as a mismatch. Example: a stored version of 5 against
			// a current 4 shows "replay_newer", while a null or older version shows
			// "replay_deprecated".
			if (currentBattleStateVersion != evtedor.battle.State.VERSION || !currentBattleStateVersion.HasValue)
			{
				string text;
				if (currentBattleStateVersion.HasValue && currentBattleStateVersion.Value > evtedor.battle.State.VERSION)
				{
					text = "replay_newer";
				}
				else
				{
					text = "replay_deprecated";
				}
				SimpleDialog simpleDialog = _guiManager.ShowDialog<SimpleDialog>();
				simpleDialog.InitOkDialog("error_title".Localize(), text.Localize(), "continue_button".Localize(), false);
			}
			else if ((_battleReport != null) && !string.IsNullOrEmpty(_battleReport.BattleId))
			{
				// The overlay stays up until OnReplayLoaded or OnError hides it.
				_blockingOverlay = BlockingOverlay.ShowConnecting(_guiManager);
				var request = new LoadReplayRequest(_battleReport.BattleId);
				request.Complete += OnReplayLoaded;
				request.Error += OnError;
				request.Start();
			}
			else
			{
				SimpleDialog simpleDialog = _guiManager.ShowDialog<SimpleDialog>();
				simpleDialog.InitOkDialog("clan_war_units_badreplay_title".Localize(), "clan_war_units_badreplay_text".Localize(), "ok_button".Localize());
			}
		}

		private void OnReplayLoaded(HttpRequest request)
		{
			// Both handlers are detached in both outcomes, so the request keeps no reference to
			// this row.
			request.Complete -= OnReplayLoaded;
			request.Error -= OnError;
			if (_blockingOverlay != null)
			{
				BlockingOverlay.Hide(_guiManager);
			}
			_blockingOverlay = null;

			IReplayDataProvider provider;
			// The helper shows its own dialog on failure, so the replay starts only when no error
			// comes back.
			var error = GuiManagerTools.DeserializeReplayOrShowDialog(_guiManager, request.ResponseBody, out provider);
			if (error == null)
			{
				GameStateManager.WatchReplay(_battleReport.AggressorName, provider);
			}
		}

		private void OnError(HttpRequest request)
		{
			request.Complete -= OnReplayLoaded;
			request.Error -= OnError;
			if (_blockingOverlay != null)
			{
				BlockingOverlay.Hide(_guiManager);
			}
			_blockingOverlay = null;

			// A failed download ends in the app reload dialog with the request's own error code
			// attached.
			GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.ReplayError, request.ErrorCode), true);
		}

		void ICarouselItem<ChatMessage>.Close()
		{
			Close();
		}
	}
}
