/*
 * Builds the scrollable content of a clan panel for a Unity view. It shows a clan info header,
 * then either a group of pending join requests (own clan, when the viewer may manage requests) or
 * a join/request form (another clan, when the player has no clan id), and then the ranked member
 * rows. Init always tears down earlier content and event handlers through CleanUp before
 * rebuilding, and the request events call Init again to rebuild everything. For the own clan,
 * member and role events run UpdateContent, which forces the member list to reload. Join and
 * withdraw go out as server commands, and their results come back through clanRequestIdChanged
 * handlers that unsubscribe themselves after one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Server;
using Rambo.Clan;
using Rambo.Clans.Data;
using Rambo.Common;
using Rambo.Extension;
using Rambo.Utils;
using Rambo.Models;
using static Rambo.Models.ClanInfoManager;
using Rambo.Server;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Social;
using lanvetor;
using lanvetor.rambo.clanData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
	public partial class ClanMembersContent : MonoBehaviour
	{
		public void Init(ClanDataBase clan, ISharedLogic logic, IDataCenter dataCenter, IGuiManager guiManager, IPlayerInfoManager playerInfoManager)
		{
			// CleanUp must run before the fields are reassigned, because it detaches handlers from
			// the previous _logic and _clan and then sets _logic to null.
			CleanUp();
			_logic = logic;
			_clan = clan;
			// Makes the first LoadMembers after each Init a forced refresh; ShowMembers clears the
			// flag again.
			_forceUpdateMembers = true;
			if (IsOwnClan)
			{
				// Only the own clan is watched. CleanUp unsubscribes in every case, which does
				// nothing when no subscription was made.
				_clan.members.ItemChanged += OnMemberChanged;
				foreach (KeyValuePair<string, ClanMember> pair in _clan.members)
				{
					pair.Value.roleChanged += OnClanMemberRoleChanged;
				}
			}
			else if (_logic.Data.self.clanId == null && _clan.members.ContainsKey(_logic.Data.self.userId))
			{
				// Reached when the local self record has no clan id but the viewed clan still
				// lists this user as a member, so the two disagree; a game-state batch is sent in
				// that case.
				GameStateManager.SendBatch(true);
			}
			_dataCenter = dataCenter;
			_guiManager = guiManager;
			_playerInfoManager = playerInfoManager;
			// Lets OnTopChanged close open role dropdowns when another view comes on top.
			_guiManager.TopChanged += OnTopChanged;
			InitClanInfo();
			// Either starts loading requester info, with the members loading afterwards, or loads
			// the members straight away.
			InitClanRequests();
			// Only one of the two events is subscribed, chosen by whether requests already exist.
			// CleanUp always removes the requestsChanged handler, so a change from null in between
			// leaves no handler behind.
			if (_logic.Clan != null)
			{
				if (_logic.Clan.requests != null)
				{
					_logic.Clan.requests.ItemChanged += Reinit;
				}
				else
				{
					_logic.Clan.requestsChanged += Reinit;
				}
			}
		}

		/// <summary>
		/// The two Reinit overloads match the signatures of the two request events. Each one
		/// rebuilds through Init, which removes and re-adds these same handlers.
		/// </summary>
		private void Reinit(string userId, ClanJoinRequest request)
		{
			Init(_clan, _logic, _dataCenter, _guiManager, _playerInfoManager);
		}

		private void Reinit(DispatchingDictionary<string, ClanJoinRequest, ClanJoinRequest> requests)
		{
			Init(_clan, _logic, _dataCenter, _guiManager, _playerInfoManager);
		}

		private ClanMemberRole Role
		{
			get
			{
				// When the user is not listed, member stays null and that null is passed to
				// Create.
				_clan.members.TryGetValue(OwnUserId, out ClanMember member);
				return ClanMemberRole.Create(member);
			}
		}

		private bool IsOwnClan
		{
			get { return _clan.id == _logic.Data.self.clanId; }
		}

		private string OwnUserId
		{
			get { return _logic.Data.self.userId; }
		}

		private void InitClanInfo()
		{
			// The header is created before any other content element.
			_clanInfo = _clanInfoPrefab.gameObject.InstantiateInParent<ClanInfoElement>(_scroller.content, false);
			_clanInfo.Init(_clan, _logic.Defs.clan, _dataCenter.ClanManager.GetLevel);
			// The action exists only when the clan has a map. When the viewed clan is the player's
			// current clan, it swaps in the live _logic.Clan object before travelling to the
			// carrier.
			Action action = null;
			if (_clan.map != null)
			{
				action = () =>
				{
					if (_logic.Clan != null && _clan.id == _logic.Clan.id)
					{
						_clan = _logic.Clan;
					}
					GameStateManager.GoToCarrier(_clan, null);
				};
			}

			if (IsOwnClan)
			{
				// For the own clan, the button is set only outside carrier state, and the restore
				// dialog is the fallback when there is no map. For other clans, the possibly null
				// action is passed on as is.
				if (!GameStateTools.IsCarrier(GameStateManager.GameState))
				{
					if (action == null)
					{
						action = () =>
						{
							_guiManager.ShowDialog<RestoreCarrierDialog>(true, true, null, null).Init();
						};
					}

					_clanInfo.SetButtonCallback(action);
				}
			}
			else
			{
				_clanInfo.SetButtonCallback(action);
			}
		}

		private void InitClanRequests()
		{
			if (IsOwnClan)
			{
				var clan = _clan as ClanData;
				var ownRole = Role;
				// Requester ids are collected only when the viewer's role can manage requests and
				// _clan is a ClanData with a requests table. Otherwise the value is null.
				var requestersUserIds = IsOwnClan && ownRole.CanManageRequests() && clan != null && clan.requests != null ? clan.requests.Select(item => item.Key).ToArray() : null;
				if (requestersUserIds != null && requestersUserIds.Length > 0)
				{
					// The group stays hidden until OnRequestersLoaded fills it. The members load
					// only from that callback.
					_requestsGroup = _clanRequestsGroupPrefab.gameObject.InstantiateInParent<ClanRequestsGroupElement>(_scroller.content, false);
					_requestsGroup.gameObject.SetActive(false);
					_infoRequest = new PlayerInfoRequest<PlayerInfoResult>(requestersUserIds);
					_infoRequest.Complete += OnRequestersLoaded;
					_infoRequest.Error += OnRequestersError;
					_infoRequest.Start();
				}
				else
				{
					// Here IsOwnClan is true, so the argument is just _forceUpdateMembers.
					LoadMembers(!IsOwnClan || _forceUpdateMembers);
				}
			}
			else
			{
				// The form appears only while the player's clan id is null or empty.
				if (string.IsNullOrEmpty(_logic.Data.self.clanId))
				{
					var isRequestSent = IsRequestSent;
					var unavailableJoinReason = GetUnavailableJoinReason();
					_requestForm = _clanRequestFormPrefab.gameObject.InstantiateInParent<ClanRequestFormElement>(_scroller.content, false);
					_requestForm.Init(_clan.open, isRequestSent, unavailableJoinReason);
					if (isRequestSent)
					{
						// A request to this clan is already pending, so the button withdraws it
						// instead.
						_requestForm.InitButton(s => OnRequestWithdrawed(null), "clan_cancel_request", "cancel");
					}
					else if (_logic.Data.self.clanId != null && _logic.Data.self.clanId != _clan.id)
					{
						_requestForm.InitButton(s => _guiManager.ShowDialog<SimpleDialog>().InitOkDialog("error_title".Localize(), "clan_another_already_joined".Localize(), "close_button".Localize()), _clan.open ? "clan_join" : "clan_send_request", "disabled");
					}
					else
					{
						// When a join requirement fails, the button gets no action.
						Action<string> requestAction = null;
						if (String.IsNullOrEmpty(unavailableJoinReason))
						{
							requestAction = OnClanJoinClicked;
						}

						_requestForm.InitButton(requestAction, _clan.open ? "clan_join" : "clan_send_request");
					}
				}

				// For another clan, !IsOwnClan makes this always a forced update.
				LoadMembers(!IsOwnClan || _forceUpdateMembers);
			}
		}

		/// <summary>
		/// Checks level, then rating, then free places, and returns the localization key of the
		/// first check that fails. Null means the player may join. For example, a level of 5
		/// against a minLevel of 10 returns the low-level key even if the rating is also too low.
		/// With maxMembers 30 and 30 members, it returns the max-members key.
		/// </summary>
		private string GetUnavailableJoinReason()
		{
			if (_logic.Queries.GetLevel(_logic.Data.self.player.exp.Value) < _clan.minLevel)
			{
				return "clan_join_unavailable_low_level";
			}

			if (_logic.Data.self.player.rating.Value < _clan.minRating)
			{
				return "clan_join_unavailable_low_rating";
			}

			if (_clan.members.Count >= _logic.Defs.clan.maxMembers)
			{
				return "clan_join_unavailable_max_members";
			}

			return null;
		}

		private bool IsRequestSent
		{
			get { return _logic.Data.self.clanRequestId == _clan.id; }
		}

		private void LoadMembers(bool forceUpdate)
		{
			// The queue is kept so CleanUp can stop it. The factory adds the role, skip-wars state
			// and skipHeadhunting, with null read as false, by looking up each loaded user id in
			// _clan.members. ShowMembers receives the finished list.
			_taskQueue = _playerInfoManager.GetClanMemberTop<ClanMember, ClanMemberData>(_clan.id, _clan.members, forceUpdate,
				(data, clanMember) => new ClanMemberData(data, ClanMemberRole.Create(clanMember), _clan.members[data.UserId].skipWarsState, _clan.members[data.UserId].skipHeadhunting ?? false),
				ShowMembers);
		}

		private void ClearContent()
		{
			// Walks the children from last to first. Unity's Destroy takes effect later, so the
			// child count stays stable during the loop.
			for (int childIndex = _scroller.content.childCount - 1; childIndex >= 0; childIndex--)
			{
				var child = _scroller.content.GetChild(childIndex);
				if (child != null && child.gameObject != null)
				{
					Destroy(child.gameObject);
				}
			}

			_members.Clear();
			// The requests group was a child of the content and is gone now, so the null reference
			// keeps UpdateContent from using it.
			_requestsGroup = null;
		}

		/// <summary>
		/// Checks run in this order: no dock, deserter cooldown, a join cooldown for this clan, a
		/// pending request to another clan, and finally the join itself.
		/// </summary>
		private void OnClanJoinClicked(string message)
		{
			if (!_dataCenter.ClanManager.HasDock())
			{
				// Closes the clan dialog and, if a "dock" slot exists, centres the camera on the
				// first one and highlights it.
				Action returnHomeAction = () =>
				{
					_guiManager.TryGet<ClanInfoDialog>(d => d.Close());
					var dockSlots = _dataCenter.MapModel.GetSlotsWithType("dock");
					if (dockSlots.Count > 0)
					{
						var dockSlot = dockSlots[0];
						var position = _dataCenter.LocationView.LevelLocation.GetSlotPosition(dockSlot.Id).position;
						CameraManager.Instance.SetLookPoint(position);
						var slot = _dataCenter.MapView.GetSlot("dock");
						slot.Highlight(true);
						slot.SwitchState(false);
					}
				};
				if (GameStateTools.IsCarrier(GameStateManager.GameState))
				{
					// In carrier state, the player is sent home first and the action runs as the
					// callback once that is done.
					GameStateManager.ReturnHome(returnHomeAction);
				}
				else
				{
					returnHomeAction();
				}
			}
			else if (_logic.Queries.IsDeserter(_logic.TimeProvider.GetTime()))
			{
				_guiManager.ShowDialog<SimpleDialog>().InitOkDialog("error_title".Localize(), "clan_deserter_rejoin_cooldown_message".Localize(), "ok_button".Localize());
			}
			else if (_logic.Data.self.clanJoinCooldowns != null && _logic.Data.self.clanJoinCooldowns.ContainsKey(_clan.id))
			{
				var cooldown = _logic.Data.self.clanJoinCooldowns[_clan.id];
				// A cooldown whose time is null or already past counts as expired and falls
				// through to the same checks as having no cooldown.
				if (cooldown.time != null && _logic.TimeProvider.GetTime() < cooldown.time)
				{
					_guiManager.ShowDialog<SimpleDialog>().InitOkDialog("error_title".Localize(), "clan_rejoin_cooldown_message".Localize(), "ok_button".Localize());
				}
				else if (!string.IsNullOrEmpty(_logic.Data.self.clanRequestId) && _logic.Data.self.clanRequestId != _clan.id)
				{
					var dialog = _guiManager.ShowDialog<SimpleDialog>();
					dialog.InitYesNoDialog("clan_request_title".Localize(), "clan_second_resuest_confirm".Localize(), "yes_button".Localize(), "no_button".Localize());
					// On yes, the old request is withdrawn first, and the join is sent only from
					// the withdraw task's Complete callback.
					dialog.OnYesCallback += () => OnRequestWithdrawed(() => OnClanJoinConfirmed(message));
				}
				else
				{
					OnClanJoinConfirmed(message);
				}
			}
			else
			{
				if (!string.IsNullOrEmpty(_logic.Data.self.clanRequestId) && _logic.Data.self.clanRequestId != _clan.id)
				{
					var dialog = _guiManager.ShowDialog<SimpleDialog>();
					dialog.InitYesNoDialog("clan_request_title".Localize(), "clan_second_resuest_confirm".Localize(), "yes_button".Localize(), "no_button".Localize());
					dialog.OnYesCallback += () => OnRequestWithdrawed(() => OnClanJoinConfirmed(message));
				}
				else
				{
					OnClanJoinConfirmed(message);
				}
			}
		}

		private void OnClanJoinConfirmed(string message)
		{
			// Removing before adding keeps a single subscription when the player clicks more than
			// once.
			_logic.Data.self.clanRequestIdChanged -= OnClanRequestIdChangedWhileJoining;
			_logic.Data.self.clanRequestIdChanged += OnClanRequestIdChangedWhileJoining;
			var task = _logic.ServerCommands.JoinClan(_clan.id, message, null);
			task.Error += OnClanCommandError;
		}

		private void OnClanRequestIdChangedWhileJoining(string requestId)
		{
			// One-shot handler: it detaches itself on the first change of the request id.
			_logic.Data.self.clanRequestIdChanged -= OnClanRequestIdChangedWhileJoining;
			// For an open clan, a non-empty request id after joining triggers a fresh fetch of the
			// clan info, which reinitializes the open ClanInfoDialog. _getClanInfo keeps the fetch
			// so it can be cancelled.
			if (_clan.open && !string.IsNullOrEmpty(requestId))
			{
				_getClanInfo = _dataCenter.ClanManager.GetClanInfo(_clan.id, false, info =>
				{
					_guiManager.TryGet<ClanInfoDialog>(d => d.Init(info.clanData, null, 0));
				}, true);
			}

			if (_requestForm != null)
			{
				_requestForm.Init(_clan.open, IsRequestSent);
				// Puts the form into the cancel-request state.
				_requestForm.InitButton(s => OnRequestWithdrawed(null), "clan_cancel_request", "cancel");
			}
		}

		private void OnClanRequestIdChangedWhileWithdrawing(string requestId)
		{
			_logic.Data.self.clanRequestIdChanged -= OnClanRequestIdChangedWhileWithdrawing;
			if (_requestForm != null)
			{
				var unavailableJoinReason = GetUnavailableJoinReason();
				_requestForm.Init(_clan.open, IsRequestSent, unavailableJoinReason);
				// Join stays clickable only while GetUnavailableJoinReason returns null or empty.
				_requestForm.InitButton(String.IsNullOrEmpty(unavailableJoinReason) ? (Action<string>) OnClanJoinClicked : null, "clan_send_request");
			}
		}

		private void OnRequestWithdrawed(Action doneCallback)
		{
			_logic.Data.self.clanRequestIdChanged -= OnClanRequestIdChangedWhileWithdrawing;
			_logic.Data.self.clanRequestIdChanged += OnClanRequestIdChangedWhileWithdrawing;
			var task = _logic.ServerCommands.WithdrawClanRequest(null);
			if (doneCallback != null)
			{
				task.Complete += processingTask =>
				{
					doneCallback();
				};
			}
			task.Error += OnClanCommandError;
		}

		private void OnMemberChanged(string userId, ClanMember member)
		{
			UpdateContent();
		}

		private void OnClanMemberRoleChanged(string role)
		{
			UpdateContent();
		}

		/// <summary>
		/// Refreshes the header and the capacity flag, then forces a member reload. For example,
		/// with 29 of 30 places filled, requests can be accepted; with 30 of 30, they cannot.
		/// </summary>
		private void UpdateContent()
		{
			_clanInfo.Init(_clan, _logic.Defs.clan, _dataCenter.ClanManager.GetLevel);
			if (_requestsGroup != null)
			{
				_requestsGroup.CanAcceptRequests = _clan.members.Count < _logic.Defs.clan.maxMembers;
			}

			_forceUpdateMembers = true;
			LoadMembers(true);
		}

		private System.Collections.IEnumerator OnFrameEnded(RectTransform scrollerTransform, float requestsGroupPosition)
		{
			// Waiting for the end of the frame lets the layout settle so the sizeDelta values are
			// current. Unrestricted movement lets Update place the content outside the normal
			// bounds.
			yield return new WaitForEndOfFrame();
			_scroller.movementType = ScrollRect.MovementType.Unrestricted;
			// With a scroller height of 800, a content height of 600 and a requestsGroupPosition
			// of 100, offset = max(0, 800-600-100) = 100 and the target is -100-100 = -200.
			float offset = Mathf.Max(0f, scrollerTransform.sizeDelta.y - (_scroller.content.transform as RectTransform).sizeDelta.y - requestsGroupPosition);
			_targetScrollPosition = -offset - requestsGroupPosition;
		}

		void Update()
		{
			if (_targetScrollPosition != null)
			{
				RectTransform contentTransform = (RectTransform) _scroller.content.transform;
				// Adds _forceScrollStep to y on each frame until y is within one step of the
				// target, then snaps to it and restores elastic movement. With y 100 and target
				// 130: 115, then 130 (the distance of 15 is not below 15), then a snap at distance
				// 0.
				if (Mathf.Abs(contentTransform.anchoredPosition.y - _targetScrollPosition.Value) < _forceScrollStep)
				{
					contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, _targetScrollPosition.Value);
					_targetScrollPosition = null;
					_scroller.movementType = ScrollRect.MovementType.Elastic;
				}
				else
				{
					contentTransform.anchoredPosition = new Vector2(contentTransform.anchoredPosition.x, contentTransform.anchoredPosition.y + _forceScrollStep);
				}
			}
		}

		/// <summary>
		/// The requesters' player info arrived: the requests group is filled and shown, then the
		/// members load.
		/// </summary>
		private void OnRequestersLoaded(HttpRequest task)
		{
			// The infos are read before the request reference is dropped.
			var playerInfos = _infoRequest.PlayerInfos;
			_infoRequest = null;
			// InitClanRequests starts this request only when _clan is a ClanData with requests.
			var clan = (ClanData)_clan;
			var requesters = new Dictionary<string, ClanRequesterData>();
			foreach (var pair in playerInfos)
			{
				ClanJoinRequest joinRequest;
				clan.requests.TryGetValue(pair.Key, out joinRequest);
				// The message is null when no join request matches the user id.
				requesters[pair.Key] = new ClanRequesterData(new PlayerGameData(pair.Key, pair.Value), joinRequest != null ? joinRequest.message : null);
			}

			_requestsGroup.Init(requesters, _dataCenter.ClanManager, OnVisitMember);
			_requestsGroup.CanAcceptRequests = _clan.members.Count < _logic.Defs.clan.maxMembers;
			_requestsGroup.gameObject.SetActive(true);
			LoadMembers(!IsOwnClan || _forceUpdateMembers);
		}

		private void OnRequestersError(HttpRequest task)
		{
			_infoRequest = null;
		}

		private void OnTopChanged(IGuiView guiView)
		{
			foreach (ClanMemberElement memberElement in _members)
			{
				memberElement.HideRoleDropdownList();
			}
		}

		private void ShowMembers(
			List<ClanMemberData> members)
		{
			// The member load can finish after OnDestroy or Dispose, and then nothing is built.
			if (_destroyed)
			{
				return;
			}

			_forceUpdateMembers = false;

			foreach (ClanMemberElement memberElement in _members)
			{
				if (memberElement != null && memberElement.gameObject != null)
				{
					Destroy(memberElement.gameObject);
				}
			}
			_members.Clear();

			// Sorts in descending order by CompareTo, so Place 0 goes to the highest-ranked
			// member.
			members.Sort((m1, m2) => -m1.CompareTo(m2));
			for (int place = 0; place < members.Count; place++)
			{
				members[place].Place = place;
			}

			for (int i = 0; i < members.Count; i++)
			{
				ClanMemberData member = members[i];
				ClanMemberElement memberElement = _clanMemberPrefab.gameObject.InstantiateInParent<ClanMemberElement>(_scroller.content, false);
				memberElement.SetEnvironment(_dataCenter, _guiManager, _logic);
				memberElement.SetUserRole(member.Role);
				memberElement.SetUserSkipWarsState(member.SkipClanWarsState);
				memberElement.SetUserSkipHeadHuntState(member.SkipHeadhunting);
				memberElement.SetCallBacks(UpdateContent, CloseParentDialog);

				memberElement.SetPlaceVisible(false);
				memberElement.SetDonateLevelVisible(true);
				// The role dropdown is offered only for members whose role the viewer's own role
				// CanRemove.
				if (Role.CanRemove(member.Role))
				{
					memberElement.SetCanChangeRoles(member.Role, OnMemberRoleChanged);
				}
				// The second argument is true only for the last row.
				memberElement.Init(member, i >= members.Count - 1);
				_members.Add(memberElement);
			}
		}

		private void OnMemberRoleChanged(string userId, ClanMemberRole newRole)
		{
			_clan.members.TryGetValue(userId, out ClanMember existingMember);
			var oldRole = ClanMemberRole.Create(existingMember);
			// Ignores users not in the clan and selections that keep the same role.
			if (_clan.members.ContainsKey(userId) && oldRole != newRole)
			{
				int maxInLimitGroup;
				// Limits apply only to groups listed in maxRoles. The count covers every member
				// whose role falls in the new role's group, and a move within the same group is
				// never blocked. For example, with a maximum of 2 and 2 members already in the
				// group, promoting a third member is refused.
				if (_logic.Defs.clan.maxRoles.TryGetValue(newRole.LimitGroupId, out maxInLimitGroup))
				{
					var currentInLimitGroup = _clan.members.Values.Count(member => newRole.GetLimitGroup.Contains(member.role));
					if (currentInLimitGroup >= maxInLimitGroup && newRole.LimitGroupId != oldRole.LimitGroupId)
					{
						var dialog = _guiManager.ShowDialog<SimpleDialog>();
						var localizeKey = newRole.GetLimitGroup.Length > 1 ? "clan_change_role_limit_group_text" : "clan_change_role_text";
						dialog.InitOkDialog(
							"clan_change_role_title".Localize(),
							localizeKey.Localize(maxInLimitGroup, newRole.GetLimitGroup.First().Localize(), newRole.GetLimitGroup.Last().Localize()),
							"close_button".Localize());
						// Re-initializes the row from its stored data, which undoes the rejected
						// choice in the dropdown.
						ReinitMemberElement(userId);
						return;
					}
				}

				// After the first period of an active war, a member who has a carrier hero may not
				// get a role that cannot move their own carrier heroes.
				if (_clan.war != null && !_clan.war.IsFirstPeriod() && _clan.heroes != null && _clan.heroes.ContainsKey(userId) && !newRole.CanMoveCarrierHeroes(isOwnHero: true))
				{
					var dialog = _guiManager.ShowDialog<SimpleDialog>();
					dialog.InitOkDialog("clan_change_role_title".Localize(), "clan_change_role_unavailable_war".Localize(), "close_button".Localize());
					ReinitMemberElement(userId);
					return;
				}

				// The list is not changed here. For the own clan, a later roleChanged or
				// ItemChanged event runs UpdateContent.
				var task = _logic.ServerCommands.ChangeClanMemberRole(userId, newRole.ToString(), null);
				task.Error += OnClanCommandError;
			}
		}

		private static void OnVisitMember(string mapId, string userId)
		{
			GameStateManager.MapVisitPreview(mapId, userId);
		}

		private void ReinitMemberElement(string userId)
		{
			// Updates only the first row with that user id, keeping its last-row flag based on its
			// index.
			for (int i = 0; i < _members.Count; i++)
			{
				var member = _members[i];
				if (member.Data.PlayerData.UserId == userId)
				{
					member.Init(member.Data, i >= _members.Count - 1);
					break;
				}
			}
		}

		private void OnClanCommandError(IProcessingTask task)
		{
			var errorCode = task.Result.Message;

			// ClanRemoved closes the dialog. The three requirement errors refetch the clan info
			// and then close the dialog. Any other code is ignored.
			if (errorCode == "ClanRemoved")
			{
				CloseParentDialog();
			}
			else if (errorCode == "MinLevel" || errorCode == "MinRating" || errorCode == "MaxMembers")
			{
				_getClanInfo = _dataCenter.ClanManager.GetClanInfo(_clan.id, false, info =>
				{
					_guiManager.TryGet<ClanInfoDialog>(d => d.Close());
				}, true);
			}
		}

		private void CloseParentDialog()
		{
			_guiManager.TryGet<ClanInfoDialog>(d => d.Close());
		}

		private void OnDestroy()
		{
			CleanUp();
			_destroyed = true;
		}

		/// <summary>
		/// Releases the logo and member rows and cancels a pending clan info fetch. Event
		/// subscriptions are left to CleanUp.
		/// </summary>
		public void Dispose()
		{
			if (_clanInfo != null)
			{
				_clanInfo.DisposeClanLogo();
			}
			_members.ForEach(m =>
			{
				Destroy(m.gameObject);
			});
			_members.Clear();
			_destroyed = true;
			if (_getClanInfo != null)
			{
				_getClanInfo.Cancel();
				_getClanInfo = null;
			}
		}

		private void CleanUp()
		{
			// The pending fetch is cancelled and the child objects are cleared before the event
			// handlers are detached from the current _logic and _clan.
			if (_getClanInfo != null)
			{
				_getClanInfo.Cancel();
				_getClanInfo = null;
			}
			ClearContent();
			if (_infoRequest != null)
			{
				_infoRequest.Stop();
				_infoRequest = null;
			}
			if (_taskQueue != null)
			{
				_taskQueue.StopImmediately();
				_taskQueue = null;
			}
			if (_logic != null)
			{
				_logic.Data.self.clanRequestIdChanged -= OnClanRequestIdChangedWhileJoining;
				_logic.Data.self.clanRequestIdChanged -= OnClanRequestIdChangedWhileWithdrawing;
				if (_logic.Clan != null)
				{
					if (_logic.Clan.requests != null)
					{
						_logic.Clan.requests.ItemChanged -= Reinit;
					}
					_logic.Clan.requestsChanged -= Reinit;
				}
				_logic = null;
			}
			if (_clan != null)
			{
				_clan.members.ItemChanged -= OnMemberChanged;
				foreach (KeyValuePair<string, ClanMember> pair in _clan.members)
				{
					pair.Value.roleChanged -= OnClanMemberRoleChanged;
				}
			}
			if (_guiManager != null)
			{
				_guiManager.TopChanged -= OnTopChanged;
			}
		}

		public void FoldoutRequest()
		{
			// Does nothing when no request form was built.
			if (_requestForm == null)
			{
				return;
			}
			_requestForm.OnRequestsFoldoutClicked();
		}

		private ISharedLogic _logic;
		private IDataCenter _dataCenter;
		private IGuiManager _guiManager;
		/// <summary>
		/// Amount added to the content's anchored y on each frame while a target scroll position is
		/// set.
		/// </summary>
		private const int _forceScrollStep = 15;

		[SerializeField]
		private ClanMemberElement _clanMemberPrefab;
		[SerializeField]
		private ClanInfoElement _clanInfoPrefab;
		[SerializeField]
		private ClanRequestsGroupElement _clanRequestsGroupPrefab;
		[SerializeField]
		private ClanRequestFormElement _clanRequestFormPrefab;
		[SerializeField]
		private ScrollRect _scroller;
		/// <summary>
		/// Member rows in display order. ReinitMemberElement depends on this order for the last-row
		/// flag.
		/// </summary>
		private readonly List<ClanMemberElement> _members = new List<ClanMemberElement>();
		private ClanRequestFormElement _requestForm;
		private ClanRequestsGroupElement _requestsGroup;
		private PlayerInfoRequest<PlayerInfoResult> _infoRequest;

		private ClanDataBase _clan;
		private ClanInfoElement _clanInfo;
		/// <summary>
		/// Null when no forced scroll is running.
		/// </summary>
		private float? _targetScrollPosition;

		private IPlayerInfoManager _playerInfoManager;
		/// <summary>
		/// Pending member load, which CleanUp stops.
		/// </summary>
		private TaskQueue<IRatingTask> _taskQueue;
		/// <summary>
		/// Pending clan info fetch, which CleanUp and Dispose cancel.
		/// </summary>
		private ICancelable _getClanInfo;
		private bool _forceUpdateMembers;
		/// <summary>
		/// Set by OnDestroy and Dispose so a late ShowMembers call returns early.
		/// </summary>
		private bool _destroyed;
	}
}
