/*
 * Provides three invite dialogs. The info dialog shows the reward counters and opens the rewards
 * or the friends list dialog. Each child closes in one of two ways. Close also raises OnClosed,
 * which closes the parent. Back closes only the child and raises OnBack, which makes the parent
 * reload its counters. The list dialog rebuilds its items on every Facebook log in or log out. All
 * three dialogs set up an invite button and dispose it when they are disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.SharedLogic;
using Elravan.Social;
using Rambo.Common;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.NpcChain;
using Rambo.Server;
using Rambo.SharedLogic;
using Rambo.Social;
using Rambo.Social.SocialButtonClickHandlers;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/InviteInfoDialog")]
	public class InviteInfoDialog : GuiController
	{
		[SerializeField] private Text _friendListDesc = null;
		[SerializeField] private Counter _rewardsCounter = null;
		[SerializeField] private Counter _friendsCounter = null;
		[SerializeField] private FacebookButton _button = null;

		public void Init()
		{
			// Each dialog builds its own invite handler for its button.
			_button.InitInvite(_logic, new FacebookInviteHandler(_logic, _authManager, _guiManager));

			// The text shows the reward level counted from 1, e.g. rewardLevel 4 is shown as 5.
			_friendListDesc.text = Locale.TryGet("invite_info_friend_list_desc", _logic.Defs.invites.rewardLevel + 1);
			SetCounters();
		}

		protected override void OnDispose()
		{
			base.OnDispose();

			// The button is disposed after the base dispose.
			_button.Dispose();
		}

		private void SetCounters()
		{
			// The counters come from queries on every call, so calling this again after Back shows
			// fresh values.
			_rewardsCounter.SetValue(_logic.Queries.GetRegisterRewardCount());
			_friendsCounter.SetValue(_logic.Queries.GetLevelRewardCount());
		}

		public void RewardsClicked()
		{
			InviteRewardsDialog inviteRewardsDialog = _guiManager.ShowDialog<InviteRewardsDialog>();
			// Closing the child dialog also closes this one, while Back only refreshes the
			// counters.
			inviteRewardsDialog.OnClosed += Close;
			inviteRewardsDialog.OnBack += SetCounters;
			inviteRewardsDialog.Init();
		}

		public void FriendsClicked()
		{
			// Same wiring as RewardsClicked, for the friends list.
			InviteListDialog inviteRewardsDialog = _guiManager.ShowDialog<InviteListDialog>();
			inviteRewardsDialog.OnClosed += Close;
			inviteRewardsDialog.OnBack += SetCounters;
			inviteRewardsDialog.Init();
		}
	}

	[Resource("Gui/InviteListDialog")]
	public class InviteListDialog : GuiController
	{
		[SerializeField] private GameObject _scrollItemPrefab = null;
		[SerializeField] private Transform _scrollContentRoot = null;
		[SerializeField] private Text _counterDesc = null;
		[SerializeField] private Text _counter = null;
		[SerializeField] private Text _noConnectionDesc = null;
		[SerializeField] private FacebookButton _button = null;

		public event Action OnClosed;
		public event Action OnBack;

		public void Init()
		{
			// The invite button is set up whether or not the player is logged in.
			_button.InitInvite(_logic, new FacebookInviteHandler(_logic, _authManager, _guiManager));
			// Removing before adding keeps one subscription even if Init runs more than once.
			SocialManager.Instance.LoggedIn -= OnFbLoginStatusChanged;
			SocialManager.Instance.LoggedIn += OnFbLoginStatusChanged;
			SocialManager.Instance.LoggedOut -= OnFbLoginStatusChanged;
			SocialManager.Instance.LoggedOut += OnFbLoginStatusChanged;
			InitList();
		}

		private void InitList()
		{
			// Existing items are destroyed before the list is rebuilt, so a login change does not
			// duplicate rows.
			foreach (Transform child in _scrollContentRoot.transform)
			{
				Destroy(child.gameObject);
			}

			// Only a Facebook login shows the counters and the list. Otherwise the no connection
			// text replaces them.
			if (SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook))
			{
				int invitedCount = 0;

				DispatchingDictionary<string, int, int?> users = _logic.Data.self.invites.users;
				foreach (int value in users.Values)
				{
					// Counts only users in the Registered or Level state; the shown total is all
					// invited users.
					if (value == (int)InvitedObjectState.Registered || value == (int)InvitedObjectState.Level)
					{
						invitedCount++;
					}
				}

				_counterDesc.gameObject.SetActive(true);
				_counter.gameObject.SetActive(true);
				_noConnectionDesc.gameObject.SetActive(false);

				// Once the invited total reaches maxCount, the max reached text replaces the
				// counter.
				if (users.Count >= _logic.Defs.invites.maxCount)
				{
					_counterDesc.text = Locale.TryGet("invited_friends_level_max_reached_desc");
					_counter.gameObject.SetActive(false);
				}
				else
				{
					_counterDesc.text = Locale.TryGet("invited_friends_level_count_desc", _logic.Defs.invites.rewardLevel + 1);
					// Shows qualified users over all invited users; for example, 3 qualified out
					// of 7 invited gives 3/7.
					_counter.text = string.Format("{0}/{1}", invitedCount, users.Count);
				}

				List<PlayerGameData> inviteFriends = _playerInfoManager.GetFriendsTop();
				// This compares the count of qualified friends with maxCount, while the message
				// above compares all invited users.
				bool showAll = invitedCount >= _logic.Defs.invites.maxCount;
				foreach (string userId in _logic.Data.self.invites.users.Keys)
				{
					InvitedFriendItem item = _scrollItemPrefab.InstantiateInParent<InvitedFriendItem>(_scrollContentRoot, false);
					// A user missing from the friends top, or a null top, gives the item a null
					// friend.
					PlayerGameData inviteFriend = inviteFriends == null ? null : inviteFriends.FirstOrDefault(f => f.UserId == userId);
					// Each item gets the same showAll flag.
					item.Init(userId, inviteFriend, _logic, _playerInfoManager, _dataCenter, _guiManager, showAll);
				}

				// Called once, after every item has been created.
				InvitedFriendItem.LoadUserData();
			}
			else
			{
				_counterDesc.gameObject.SetActive(false);
				_counter.gameObject.SetActive(false);
				_noConnectionDesc.gameObject.SetActive(true);
			}
		}

		protected override void OnDispose()
		{
			base.OnDispose();

			_button.Dispose();
			SocialManager.Instance.LoggedIn -= OnFbLoginStatusChanged;
			SocialManager.Instance.LoggedOut -= OnFbLoginStatusChanged;
		}

		protected void OnFbLoginStatusChanged(SocialPlatform p)
		{
			// Log in and log out events for other platforms are ignored.
			if (p != SocialPlatform.Facebook)
				return;

			InitList();
		}

		public override void Close()
		{
			// Base close happens first, then OnClosed tells the parent to close as well.
			base.Close();

			if (OnClosed != null)
			{
				OnClosed.Invoke();
			}
		}

		public void Back()
		{
			// Back closes through the base method, so OnClosed is not raised and the parent stays
			// open.
			base.Close();

			if (OnBack != null)
			{
				OnBack.Invoke();
			}
		}
	}

	[Resource("Gui/InviteRewardsDialog")]
	public class InviteRewardsDialog : GuiController
	{
		[SerializeField] private RewardsInfoProgress _rewards = null;
		[SerializeField] private GameObject _rewardItemPrefab = null;
		[SerializeField] private Transform _scrollRoot = null;
		[SerializeField] private Text _counter = null;
		[SerializeField] private FacebookButton _button = null;

		public event Action OnClosed;
		public event Action OnBack;

		public void Init()
		{
			_button.InitInvite(_logic, new FacebookInviteHandler(_logic, _authManager, _guiManager));

			// Clamped so the progress never goes past the cap, e.g. 12 invites with maxCount 10
			// shows 10/10.
			int count = Mathf.Min(_logic.Data.self.invites.users.Count, _logic.Defs.invites.maxCount);

			// The denominator is always maxCount, even when fewer tiers exist.
			_counter.text = string.Format("{0}/{1}", count, _logic.Defs.invites.maxCount);

			InviteCountDef[] subitems = _logic.Defs.invites.byCount;
			// One progress milestone per reward tier, taken from the userCount each tier needs.
			List<int> chestLevels = new List<int>(subitems.Length);
			foreach (InviteCountDef item in subitems)
				chestLevels.Add(item.userCount);

			// The prefab's width is passed as the progress step size, with one tier per milestone.
			_rewards.Init(subitems.Length, chestLevels, _rewardItemPrefab.RectTransform().rect.width, 1);
			_rewards.SetValue(count);

			// Item i shows tier i; tiers keep their order in byCount.
			for (int i = 0; i < _logic.Defs.invites.byCount.Length; i++)
			{
				InviteRewardItem item = _rewardItemPrefab.InstantiateInParent<InviteRewardItem>(_scrollRoot, false);
				item.Init(_logic, _guiManager, _dataCenter, i);
			}
		}

		protected override void OnDispose()
		{
			base.OnDispose();

			_button.Dispose();
		}

		public override void Close()
		{
			base.Close();

			if (OnClosed != null)
			{
				OnClosed.Invoke();
			}
		}

		public void Back()
		{
			// As in the list dialog, OnClosed is skipped so only the parent's counters refresh.
			base.Close();

			if (OnBack != null)
			{
				OnBack.Invoke();
			}
		}
	}
}
