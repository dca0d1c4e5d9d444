/*
 * Builds and caches a snapshot per team id that merges the roster, any war members and, on
 * request, player profiles. A lookup is answered from cache when it can be. Otherwise a fetch
 * starts, and callers who arrive while a fetch for the same id is running are queued as waiters
 * and given the same result. The HTTP requests of each fetch are recorded per id so the whole
 * fetch can be stopped. The player's own team is taken from shared logic without a team request.
 * The nested task wraps a forced refresh for task-based callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Server;
using Rambo.Clans;
using Rambo.Common;
using Rambo.Server;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo.clanData;
using static Rambo.Models.ClanInfoManager;

namespace Rambo.Models
{
    public class ClanInfoManager
	{
		/// <summary>
		/// One team's snapshot; memberInfos is keyed by user id and joins every source the team was
		/// built from.
		/// </summary>
		public class ClanInfo
		{
			public string id;
			public ClanDataBase clanData;
			public Dictionary<string, ClanMemberInfo> memberInfos = new Dictionary<string, ClanMemberInfo>();
		}

		/// <summary>
		/// Any of member, warMember or playerInfo can be null, depending on which sources listed
		/// the user.
		/// </summary>
		public class ClanMemberInfo
		{
			public string userId;
			public ClanMember member;
			public ClanWarMember warMember;
			public PlayerInfoResult playerInfo;
			public ClanMemberInfo(string userId)
			{
				this.userId = userId;
			}
		}

		private readonly ISharedLogic _sharedLogic;

		/// <summary>
		/// Searched linearly by id; GetClanInfo removes an entry before fetching its replacement.
		/// </summary>
		private List<ClanInfo> _cachedClanInfos = new List<ClanInfo>();
		/// <summary>
		/// A key here means a fetch for that id is running; its list holds the HTTP requests so
		/// StopRequestClanInfo can stop them.
		/// </summary>
		private Dictionary<string, List<HttpRequest>> _clanInfoRequests = new Dictionary<string, List<HttpRequest>>();
		/// <summary>
		/// Callbacks of callers who asked while a fetch was running; they are called after the
		/// first caller, with the same result.
		/// </summary>
		private Dictionary<string, List<CancelableAction<ClanInfo>>> _clanInfoWaiters = new Dictionary<string, List<CancelableAction<ClanInfo>>>();
		
		public ClanInfoManager(ISharedLogic sharedLogic)
		{
			_sharedLogic = sharedLogic;
		}
		
		/// <summary>
		/// Answers from cache unless a refresh is forced or full data is wanted and the cached
		/// entry has no player profiles. A cached entry that cannot serve is dropped and fetched again.
		/// </summary>
		public ICancelable GetClanInfo(string clanId, bool requestFullData, Action<ClanInfo> onDone, bool forceRequest)
		{
			var cachedClanInfo = _cachedClanInfos.Find(x => x.id == clanId);
			var cancelableAction = new CancelableAction<ClanInfo>(onDone);
			if (cachedClanInfo != null)
			{
				// For full data, an entry counts as complete when at least one member has a
				// profile.
				if (!requestFullData || cachedClanInfo.memberInfos.Values.Any(x => x.playerInfo != null))
				{
					if (!forceRequest)
					{
						cancelableAction.Handle(cachedClanInfo);
						return cancelableAction;
					}
				}

				// Reached on a forced refresh or when profiles are missing, so the fetched result
				// replaces this entry.
				_cachedClanInfos.Remove(cachedClanInfo);
			}
			
			RequestClanInfo(clanId, requestFullData, cancelableAction);
			return cancelableAction;
		}

		public ClanInfo GetCachedClanInfo(string clanId)
		{
			return _cachedClanInfos.FirstOrDefault(x => x.id == clanId);
		}
		
		private void RequestClanInfo(string clanId, bool requestFullData, CancelableAction<ClanInfo> onDone)
		{
			// A fetch already running for this team is not restarted; the new callback is
			// attached to it and called when it finishes.
			if (_clanInfoRequests.ContainsKey(clanId))
			{
				if (!_clanInfoWaiters.ContainsKey(clanId))
					_clanInfoWaiters[clanId] = new List<CancelableAction<ClanInfo>>();
				_clanInfoWaiters[clanId].Add(onDone);
				return;
			}

			// The id is registered before either branch, so a second request made during the fetch
			// joins as a waiter.
			_clanInfoRequests[clanId] = new List<HttpRequest>();
			// The player's own team is taken from shared logic, so no team request is sent and
			// only profiles may be fetched.
			if (_sharedLogic.Clan == null || _sharedLogic.Clan.id != clanId)
			{
				var clanInfoRequest = new ClanInfoRequest(clanId);
				_clanInfoRequests[clanId].Add(clanInfoRequest);
				clanInfoRequest.Complete += requestIn =>
				{
					var clanData = ((ClanInfoRequest)requestIn).Info;
					CreateClanInfo(clanData, clanId, onDone, requestFullData);
				};
				clanInfoRequest.Error += requestIn =>
				{
					// A failed team request ends in the app reload dialog, and no callback
					// receives a result.
					GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.PlayerInfoError), true);
				};
				clanInfoRequest.Start();
			}
			else
			{
				// In this branch the snapshot is built synchronously, so without full data onDone
				// runs before this method returns.
				CreateClanInfo(_sharedLogic.Clan, clanId, onDone, requestFullData);
			}
		}

		/// <summary>
		/// Roster members are added first, then war members are merged in, adding users found only
		/// in the war, then profiles if requested.
		/// </summary>
		private void CreateClanInfo(ClanDataBase clanData, string clanId, CancelableAction<ClanInfo> onDone, bool requestFullData = true)
		{
			var result = new ClanInfo();
			result.id = clanId;
			result.clanData = clanData;
			foreach (var member in result.clanData.members.Values)
			{
				result.memberInfos[member.userId] = new ClanMemberInfo(member.userId);
				result.memberInfos[member.userId].member = member;
			}

			if (result.clanData.war != null)
			{
				foreach (var warMember in clanData.war.members.Values)
				{
					if (!result.memberInfos.ContainsKey(warMember.userId))
					{
						result.memberInfos[warMember.userId] = new ClanMemberInfo(warMember.userId);
					}

					result.memberInfos[warMember.userId].warMember = warMember;
				}
			}

			if (requestFullData)
			{
				// Profiles are requested for every collected user id; results for ids not yet
				// present add new entries.
				var request = RequestPlayerInfos(result.memberInfos.Keys.ToArray(), results =>
				{
					foreach (var kvp in results)
					{
						if (!result.memberInfos.ContainsKey(kvp.Key))
						{
							result.memberInfos[kvp.Key] = new ClanMemberInfo(kvp.Key);
						}

						result.memberInfos[kvp.Key].playerInfo = kvp.Value;
					}

					// The fetch entry is cleared and the result cached before any callback runs,
					// so a callback that asks again gets the cached result.
					var waiters = TakeWaiters(clanId);
					_clanInfoRequests.Remove(clanId);
					_cachedClanInfos.Add(result);
					onDone.Handle(result);
					waiters.ForEach(x => x.Handle(result));
				});
				// The profile request is recorded as well, so stopping the id also stops it.
				_clanInfoRequests[clanId].Add(request);
			}
			else
			{
				var waiters = TakeWaiters(clanId);
				_clanInfoRequests.Remove(clanId);
				_cachedClanInfos.Add(result);
				onDone.Handle(result);
				waiters.ForEach(x => x.Handle(result));
			}
		}

		/// <summary>
		/// Removes and returns the waiters for an id, or an empty list when there are none.
		/// </summary>
		private List<CancelableAction<ClanInfo>> TakeWaiters(string clanId)
		{
			List<CancelableAction<ClanInfo>> waiters;
			if (_clanInfoWaiters.TryGetValue(clanId, out waiters))
				_clanInfoWaiters.Remove(clanId);
			return waiters ?? new List<CancelableAction<ClanInfo>>();
		}

		/// <summary>
		/// Stops every recorded request for the id and drops its waiters, so none of their
		/// callbacks are called later.
		/// </summary>
		public void StopRequestClanInfo(string clanId)
		{
			if (!_clanInfoRequests.ContainsKey(clanId))
				return;
			var listRequests = _clanInfoRequests[clanId];
			foreach (var listRequest in listRequests)
			{
				listRequest.Stop();
			}
			_clanInfoRequests.Remove(clanId);
			_clanInfoWaiters.Remove(clanId);
		}

		/// <summary>
		/// Returns the started request so the caller can record it; results are keyed by user id.
		/// </summary>
		private PlayerInfoRequest<PlayerInfoResult> RequestPlayerInfos(string[] users, Action<Dictionary<string, PlayerInfoResult>> onDone)
		{
			var infoRequest = new PlayerInfoRequest<PlayerInfoResult>(users);
			infoRequest.Complete += requestIn =>
			{
				var playerInfos = ((PlayerInfoRequest<PlayerInfoResult>)requestIn).PlayerInfos;
				onDone(playerInfos);
			};
			infoRequest.Error += requestIn =>
			{
				GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.PlayerInfoError), true);

			};
			infoRequest.Start();
			return infoRequest;
		}
		
		/// <summary>
		/// Always forces a fresh fetch. Stop cancels the whole fetch for that id, including one
		/// shared with other callers.
		/// </summary>
		public class RequestClanInfoTask : ICommonTask
		{
			private readonly IDataCenter _dataCenter;
			private readonly string _clanId;
			private readonly bool _requestFullData;

			public ClanInfo ClanInfo { get; private set; }

			public RequestClanInfoTask(IDataCenter dataCenter, string clanId, bool requestFullData)
			{
				_dataCenter = dataCenter;
				_clanId = clanId;
				_requestFullData = requestFullData;
			}

			public void Start()
			{
				// In the own-team path without full data, OnDone runs inside this call, so
				// Complete must be assigned before Start.
				_dataCenter.ClanManager.GetClanInfo(_clanId, _requestFullData, OnDone, true);
			}

			private void OnDone(ClanInfo clanInfo)
			{
				ClanInfo = clanInfo;
				Complete(this);
			}

			public void Stop()
			{
				_dataCenter.ClanManager.StopRequestClanInfo(_clanId);
			}

			public Action<ICommonTask> Complete { get; set; }
			public Action<ICommonTask> Error { get; set; }
		}
	}
}
