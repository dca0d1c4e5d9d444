/*
 * Sends a RequestTakenEvent when the player's inviter list changes, provided the player and at
 * least one inviter have FB links. Once the shared data initializes, it hooks the inviters change
 * event on the player's invites, and hooks it again on each new self record. A non-empty change
 * starts a player info request. When that request completes, the handler collects the inviters' FB
 * links and sends them together with the player's own FB id. Dispose unhooks data initialization
 * and the current self's inviters handler.
 */
using System;
using System.Collections.Generic;
using Elravan.Auth;
using Elravan.Log;
using Elravan.Server;
using Rambo.Server;
using Rambo.SharedLogic;
using Rambo.Statistic.Events;

namespace Rambo.Statistic
{
	public class InvitersStatisticsWatcher : IDisposable
	{
		private readonly ISharedLogic _logic;
		private readonly IAuthManager _authManager;
		/// <summary>
		/// The player's FB id is stored when a request starts and read when a request completes.
		/// </summary>
		private string _fbId;
		private PlayerInfoRequest<PlayerInfoResult> _request;

		public InvitersStatisticsWatcher(ISharedLogic sharedLogic, IAuthManager authManager)
		{
			_logic = sharedLogic;
			_authManager = authManager;

			_logic.DataInited += DataInited;
		}

		private void DataInited(lanvetor.rambo.gameData.GameData gameData)
		{
			// The player's data comes anew (self) with each switch back to his own map.
			gameData.selfChanged -= OnSelfChanged;
			// Because the handler is removed first, initializing the data again still leaves one
			// subscription.
			gameData.selfChanged += OnSelfChanged;
			if (_logic.Data.self.invites != null)
			{
				// Hooks the invites of the self record present at initialization; later records
				// are hooked in OnSelfChanged.
				_logic.Data.self.invites.invitersChanged += OnInvitersChanged;
			}
		}

		private void OnSelfChanged(lanvetor.rambo.gameData.PlayerData self)
		{
			if (self.invites != null)
				self.invites.invitersChanged += OnInvitersChanged;
		}

		private void OnInvitersChanged(string[] invitersUserId)
		{
			if (invitersUserId == null || invitersUserId.Length == 0)
			{
				return;
			}
			var links = _authManager.AuthData.Links;
			// The player's own FB id becomes the taken id, so without it no request is made.
			if (links == null || !links.ContainsKey("FB"))
			{
				Tracer.LogWarning("Can't send invite taken event. Current user has no FB id associated");
				return;
			}
			_fbId = _authManager.AuthData.Links["FB"];
			// Only the latest request is kept. A newer change may replace _request before an older
			// one completes, so the completion handler reads its argument, not _request.
			_request = new PlayerInfoRequest<PlayerInfoResult>(invitersUserId);
			_request.Complete += OnPlayerInfoRequestComplete;
			_request.Start();
		}

		private void OnPlayerInfoRequestComplete(HttpRequest request)
		{
			var invitersFbIds = new List<string>();
			// Inviters without an FB link are skipped, so the event can list fewer ids than the
			// change did.
			foreach (var info in ((PlayerInfoRequest<PlayerInfoResult>)request).PlayerInfos)
			{
				var links = info.Value.Links;
				if (links == null || !links.ContainsKey("FB"))
				{
					continue;
				}
				invitersFbIds.Add(links["FB"]);
			}
			if (invitersFbIds.Count == 0)
			{
				return;
			}
			var takenInviteEvent = StatisticSystem.CreateEvent<RequestTakenEvent>();
			takenInviteEvent.SetInviterIds(invitersFbIds.ToArray());
			takenInviteEvent.TakenAppUserId = _fbId;
			StatisticSystem.SendEvent(takenInviteEvent);
		}

		public void Dispose()
		{
			_logic.DataInited -= DataInited;
			if (_logic.Data != null && _logic.Data.self.invites != null)
			{
				_logic.Data.self.invites.invitersChanged -= OnInvitersChanged;
			}
		}
	}
}
