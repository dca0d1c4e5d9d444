/*
 * Shows one invited-friend tile in one of three states: a friend with avatar and level, a
 * claimable gift with a chest icon and an active button, or a claimed entry with a checkmark. An
 * item created without player data queues its user id in a shared static list and subscribes to a
 * static event. A caller then runs LoadUserData, which sends one batched request for all queued
 * ids, caches the results by user id and raises the event, so each waiting item redraws from the
 * cache. Clicking a claimable item sends a claim command and, on completion, queues a chest
 * opening and redraws the item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Elravan.Server;
using Elravan.Common;
using Elravan.Common.Resources;

using Rambo;
using Rambo.Server;
using Rambo.Social;

namespace Rambo.Gui.Controllers.Elements
{
	// ReSharper disable once InconsistentNaming
	public class InvitedFriendItem : MonoBehaviour
	{
		#region Statics
		/// <summary>
		/// Ids waiting for the next batch, shared by all items; a Contains check in Init keeps them
		/// unique.
		/// </summary>
		private static readonly List<string> _requestIds = new List<string>();
		/// <summary>
		/// Cache keyed by user id; later results for the same id replace earlier ones, and nothing
		/// removes entries.
		/// </summary>
		private static readonly Dictionary<string, PlayerGameData> _requestData = new Dictionary<string, PlayerGameData>();

		/// <summary>
		/// Raised after a batch completes, or at once when nothing is pending; each handler
		/// unsubscribes itself.
		/// </summary>
		private static event System.Action InfoLoaded;

		public static void LoadUserData()
		{
			// Copied because the list is cleared after the request starts.
			string[] ids = _requestIds.ToArray();

			// With no pending ids, subscribers still fire and either find their data already
			// cached or return.
			if (ids.Length == 0)
			{
				// Отдаём готовые из кэша
				if (InfoLoaded != null)
				{
					InfoLoaded();
				}

				return;
			}

			PlayerInfoRequest<PlayerInfoResult> request = new PlayerInfoRequest<PlayerInfoResult>(ids);

			request.Complete += OnRequestComplete;
			request.Error += OnRequestError;
			request.Start();

			// Ids added after this point go into the next batch.
			_requestIds.Clear();
		}

		private static void OnRequestComplete(HttpRequest request)
		{
			Dictionary<string, PlayerInfoResult> playerInfos = (request as PlayerInfoRequest<PlayerInfoResult>).PlayerInfos;
			foreach (KeyValuePair<string, PlayerInfoResult> pair in playerInfos)
			{
				PlayerGameData data = new PlayerGameData(pair.Key, pair.Value);
				_requestData[data.UserId] = data;
			}

			if (InfoLoaded != null)
			{
				InfoLoaded();
			}
		}

		private static void OnRequestError(HttpRequest request)
		{
			// On failure, the reload dialog gets a combined error code; the cache is untouched and
			// subscribers stay registered.
			GameStateManager.ReloadAppDialog(
				new Utils.ComplexErrorCode(Utils.GameErrorCode.InviteFriendError, request.ErrorCode),
				false
			);

		}

		#endregion

		/// <summary>
		/// Init compares these values with the integers stored per user in the invites data.
		/// </summary>
		public enum Type
		{
			Friend,
			Claimable,
			Claimed
		}

		#region Editor properties

#pragma warning disable 649
		[SerializeField]
		private Sprite _defaultAvatar;
		[SerializeField]
		private Text _bottomText;
		[SerializeField]
		private GameObject _levelObject;
		[SerializeField]
		private Text _levelText;
		[SerializeField]
		private Image _checkmark;
		[SerializeField]
		private Image _image;
		[SerializeField]
		private Image _itemBack;
		[SerializeField]
		private Image _imageBack;
		[SerializeField]
		private Button _button;

		[SerializeField]
		private Sprite _giftBack;
		[SerializeField]
		private Sprite _friendBack;
#pragma warning restore 649

		#endregion

		#region Private data

		private string                      _userId;
		private PlayerGameData              _data;
		private SharedLogic.ISharedLogic    _logic;
		private Social.IPlayerInfoManager   _playerInfoManager;
		private SpriteLoader                _iconLoader;

		private int                         _status;
		private Services.ModelServices.IDataCenter _dataCenter;
		private Services.ViewServices.IGuiManager _guiManager;
		private bool _forceClaimed;

		#endregion

		private void OnInfoLoaded()
		{
			// Unsubscribes first, so each registration runs once; if the id is not in the cache,
			// the item keeps its placeholder state.
			InfoLoaded -= OnInfoLoaded;

			if (!_requestData.ContainsKey(_userId))
				return;

			_data = _requestData[_userId];
			// Data is now non-null, so this Init call does not register again.
			Init(_userId, _data, _logic, _playerInfoManager, _dataCenter, _guiManager, _forceClaimed);
		}

		// ReSharper disable once ParameterTypeCanBeEnumerable.Global
		public void Init(string userId, PlayerGameData data, SharedLogic.ISharedLogic logic, Social.IPlayerInfoManager playerInfoManager, Services.ModelServices.IDataCenter dataCenter, Services.ViewServices.IGuiManager guiManager, bool forceClaimed)
		{
			_userId = userId;
			_data = data;
			_logic = logic;
			_playerInfoManager = playerInfoManager;
            _guiManager = guiManager;
			_dataCenter = dataCenter;
			_forceClaimed = forceClaimed;

			if (_data == null)
			{
				// Removing before adding stops repeated Init calls on one item from stacking
				// handlers.
				InfoLoaded -= OnInfoLoaded;
				InfoLoaded += OnInfoLoaded;

				if (!_requestIds.Contains(_userId))
				{
					_requestIds.Add(_userId);
				}
			}

			// forceClaimed overrides the stored status; a value other than 0, 1 or 2 matches no
			// case and leaves the view as it was.
			_status = forceClaimed ? (int)Type.Claimed : _logic.Data.self.invites.users[userId];
			switch (_status)
			{
				case (int)Type.Friend:
					InitFriend();
					break;
				case (int)Type.Claimable:
					InitClaimable();
					break;
				case (int)Type.Claimed:
					InitClaimed();
					break;
			}
		}

		private void InitFriend()
		{
			LoadAvatar(_data);

			_bottomText        .gameObject.SetActive(false);
			_checkmark         .gameObject.SetActive(false);

			_levelObject       .SetActive(true);
			// The stored level starts at zero, so a stored 4 displays as "5"; "N/A" shows while
			// data is pending.
			_levelText         .text      = _data == null ? "N/A" : (_data.Level + 1).ToString();
			_imageBack         .sprite    = _friendBack;
			_itemBack          .gameObject.SetActive(false);

			_button            .enabled   = false;
		}

		private void InitClaimable()
		{
			_bottomText        .gameObject.SetActive(true);
			_checkmark         .gameObject.SetActive(false);

			_levelObject       .SetActive(false);
			_imageBack         .sprite    = _giftBack;
			_itemBack          .gameObject.SetActive(true);

			_button            .enabled   = true;

			// Only a chest reward is handled; any other reward setup throws.
			if (_logic.Defs.invites.byLevel.chest == null)
				throw new System.Exception("По ГДД может быть только сундук");

			string chestId     = _logic.Defs.invites.byLevel.chest.id;
			string iconPath    = _logic.Defs.chests[chestId].icon;
			IResource<Sprite>         res      = Elravan.Resources.ResourceStorage.Instance.Get<Sprite>(iconPath);
			// The sprite can arrive after the item is destroyed; Unity's null check on _image
			// skips it then.
			res.GetAsset(s => {
				if (_image == null)
					return;
					
				_image.gameObject.SetActive(true);
				_image.sprite                  = s; } );
		}

		private void InitClaimed()
		{
			LoadAvatar(_data);

			_bottomText        .gameObject.SetActive(false);
			_checkmark         .gameObject.SetActive(true);

			_levelObject       .SetActive(false);
			_imageBack         .sprite    = _friendBack;
			_itemBack          .gameObject.SetActive(false);

			_button            .enabled   = false;
		}

		public void ButtonClicked()
		{
			// Also guarded here, not only by the disabled button in the other states.
			if (_status != (int)Type.Claimable)
				return;

			_logic.Commands.ClaimLevelReward(_userId, () =>
			{
				OpenChestTask task = new OpenChestTask(_logic, _guiManager, _dataCenter);
				task.InitOpenChest(_logic.Defs.invites.byLevel.chest.id);
				_dataCenter.OpenChestQueue.Start(new List<OpenChestTask> {task}, null, null);
					// Init reads the status again from the shared logic, so the tile follows
					// whatever state the claim left.
					Init(_userId, _data, _logic, _playerInfoManager, _dataCenter, _guiManager, _forceClaimed);
			});
		}

		private void LoadAvatar(PlayerGameData data)
		{
			_image				.gameObject.SetActive(true);
			// The default avatar stays when data is missing or until the loader replaces it.
			_image				.sprite    = _defaultAvatar;

			if (data == null)
				return;

			_iconLoader			= SpriteLoader.Create(_image, data.PictureUrl);
			_iconLoader			.Load();
		}

		private void OnDestroy()
		{
			// The static event would otherwise keep calling into a destroyed item.
			InfoLoaded -= OnInfoLoaded;

			if (_iconLoader != null)
				_iconLoader		.Dispose();
			_iconLoader         = null;
		}
	}
}
