using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Log;
using Elravan.Server;
using Elravan.Social;
using Rambo.Clans.Data;
using Rambo.Common;
using Rambo.Server;
using Rambo.Services.ModelServices.Events;
using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Social
{
    /// <summary>
    /// Loads the player infos behind the tops: the friends of the social platforms, the global and
    /// the regional rating, the tops of the NPC chain events and the lists of clan members. Clan
    /// member infos are kept per clan and reused until an update is asked for.
    /// </summary>
    public class PlayerInfoManager : ServiceBase, IPlayerInfoManager
    {
        /// <summary>
        /// Seconds before the top of an NPC chain event is asked for again, unless the score has
        /// changed since.
        /// </summary>
        private const float NpcChainTopTimeout = 60f;

        private readonly Dictionary<string, Dictionary<string, PlayerInfoResult>> _clanInfos =
            new Dictionary<string, Dictionary<string, PlayerInfoResult>>();
        private readonly Dictionary<string, float> _npcChainTopTimes = new Dictionary<string, float>();
        private readonly Dictionary<string, NpcChainTopRequest> _npcChainTopRequests = new Dictionary<string, NpcChainTopRequest>();

        private List<PlayerGameData> _friendsTop;
        private LoadPlayerInfoTask _friendsTask;
        private List<ClanBankTopMemberData> _donateTop;
        private List<ClanBankTopMemberData> _speedupTop;

        public event Action FriendsLoaded;
        public event Action<List<PlayerGameData>> GlobalTopLoaded;
        public event Action<List<PlayerGameData>> RegionalTopLoaded;

        private ISharedLogic Logic
        {
            get { return Use<ISharedLogic>(); }
        }

        /// <summary>
        /// Sets up the level converters of the player data and starts following the friends the
        /// social platforms load.
        /// </summary>
        public void Init()
        {
            var logic = Logic;
            PlayerGameData.SetupLevelConverters(exp => logic.Queries.GetLevel(exp), exp => logic.Queries.ClanDonateExpToLevel(exp));
            NpcChainTopEntry.SetupLevelConverter(exp => logic.Queries.GetLevel(exp));
            ClanBankTopMemberData.SetupClanDonateLevelConverter(exp => logic.Queries.ClanDonateExpToLevel(exp));

            SocialManager.Instance.FriendsLoaded -= OnSocialFriendsLoaded;
            SocialManager.Instance.FriendsLoaded += OnSocialFriendsLoaded;
        }

        public void Reset()
        {
            SocialManager.Instance.FriendsLoaded -= OnSocialFriendsLoaded;
            if (_friendsTask != null)
            {
                _friendsTask.Stop();
                _friendsTask = null;
            }

            foreach (var request in _npcChainTopRequests.Values)
                request.Stop();
            _npcChainTopRequests.Clear();
            _npcChainTopTimes.Clear();
            _clanInfos.Clear();
            _friendsTop = null;
            _donateTop = null;
            _speedupTop = null;
        }

        /// <summary>
        /// The player and the friends that play the game, the best rating first; null until
        /// friends have been loaded.
        /// </summary>
        public List<PlayerGameData> GetFriendsTop()
        {
            return _friendsTop;
        }

        public ICancelable GetGlobalTop()
        {
            return LoadRating(null, list => { if (GlobalTopLoaded != null) GlobalTopLoaded(list); });
        }

        public ICancelable GetRegionalTop()
        {
            return LoadRating(Logic.Data.self.player.region, list => { if (RegionalTopLoaded != null) RegionalTopLoaded(list); });
        }

        public void ResetNpcChainTopTimeout(string slotId)
        {
            _npcChainTopTimes.Remove(slotId);
        }

        /// <summary>
        /// Asks for the top of the event among its opponents, unless it was asked for a short
        /// while ago and the score has not changed; the answer goes out as NpcChainTopUpdated.
        /// </summary>
        public void RefreshNpcChainTop(string slotId, string scoreId)
        {
            float lastTime;
            if (_npcChainTopTimes.TryGetValue(slotId, out lastTime) && Time.time < lastTime + NpcChainTopTimeout)
                return;
            if (_npcChainTopRequests.ContainsKey(slotId))
                return;

            var opponents = Logic.Data.self.npcChains[slotId].opponents ?? new string[0];
            var users = opponents.Concat(new[] { Logic.Data.self.userId }).Distinct().ToArray();

            var request = new NpcChainTopRequest(slotId, scoreId, users);
            _npcChainTopRequests[slotId] = request;
            request.Complete += _ =>
            {
                _npcChainTopRequests.Remove(slotId);
                _npcChainTopTimes[slotId] = Time.time;
                var top = request.RatingList;
                if (top != null)
                    Use<IEventDispatcher>().Dispatch(new NpcChainTopUpdated(slotId, top));
            };
            request.Error += _ =>
            {
                _npcChainTopRequests.Remove(slotId);
                Tracer.LogWarning("Npc chain top request failed: " + request.ErrorCode, TagType.Network);
            };
            request.Start();
        }

        /// <summary>
        /// The clan's members, the best rating first.
        /// </summary>
        public TaskQueue<IRatingTask> GetClanTop(string clanId, string[] members, bool forceUpdate,
            Action<List<PlayerGameData>> callback)
        {
            return LoadClanInfos(clanId, members, forceUpdate, infos =>
            {
                var top = members.Where(infos.ContainsKey).Select(id => new PlayerGameData(id, infos[id])).ToList();
                top.Sort((a, b) => b.CompareTo(a));
                callback(top);
            });
        }

        /// <summary>
        /// One T2 per member that has a player info and is still in the clan when the infos come,
        /// made by the creator from the info and the member's clan entry.
        /// </summary>
        public TaskQueue<IRatingTask> GetClanMemberTop<T1, T2>(string clanId, Dictionary<string, T1> clanMembers,
            bool forceUpdate, Func<PlayerGameData, T1, T2> creator, Action<List<T2>> callback)
        {
            var members = clanMembers.Keys.ToArray();
            return LoadClanInfos(clanId, members, forceUpdate, infos =>
            {
                callback(members.Where(id => infos.ContainsKey(id) && clanMembers.ContainsKey(id))
                    .Select(id => creator(new PlayerGameData(id, infos[id]), clanMembers[id]))
                    .ToList());
            });
        }

        /// <summary>
        /// The members of the own clan by the experience their donations of the clan's log brought.
        /// </summary>
        public TaskQueue<IRatingTask> GetClanDonateTop(bool forceUpdate, Action<List<ClanBankTopMemberData>> callback)
        {
            if (!forceUpdate && _donateTop != null)
                return Answer(callback, _donateTop);

            var logs = new ClanLogsTask<lanvetor.rambo.clanData.DonateLog>();
            return LoadBankTop(logs, forceUpdate,
                () => logs.Logs.GroupBy(log => log.userId)
                    .ToDictionary(g => g.Key, g => (long)g.Sum(log => Logic.Queries.ClanDonateResourcesToExp(log.resources))),
                (id, amount, info) => new ClanDonateMemberData(id, (int)amount, info),
                top => { _donateTop = top; callback(top); });
        }

        /// <summary>
        /// The members of the own clan by the time their speedups of the clan's log saved.
        /// </summary>
        public TaskQueue<IRatingTask> GetClanSpeedupTop(bool forceUpdate, Action<List<ClanBankTopMemberData>> callback)
        {
            if (!forceUpdate && _speedupTop != null)
                return Answer(callback, _speedupTop);

            var logs = new ClanLogsTask<lanvetor.rambo.clanData.SpeedupLog>();
            return LoadBankTop(logs, forceUpdate,
                () => logs.Logs.GroupBy(log => log.userId)
                    .ToDictionary(g => g.Key, g => g.Sum(log => (long)log.amount)),
                (id, amount, info) => new ClanSpeedupMemberData(id, amount, info),
                top => { _speedupTop = top; callback(top); });
        }

        private ICancelable LoadRating(string region, Action<List<PlayerGameData>> loaded)
        {
            var request = new RatingRequest(region);
            var cancelable = new CancelableAction<List<PlayerGameData>>(loaded, () => request.Stop());
            request.Complete += _ =>
            {
                var list = request.RatingList;
                if (list != null)
                    cancelable.Handle(list);
            };
            request.Error += _ => Tracer.LogWarning("Rating request failed: " + request.ErrorCode, TagType.Network);
            request.Start();
            return cancelable;
        }

        private void OnSocialFriendsLoaded(SocialPlatform platform)
        {
            var userIds = new HashSet<string> { Logic.Data.self.userId };
            foreach (var idMap in SocialManager.Instance.FriendsIdMap.Values)
            {
                foreach (var userId in idMap.Values)
                    userIds.Add(userId);
            }

            if (_friendsTask != null)
                _friendsTask.Stop();

            var task = new LoadPlayerInfoTask(userIds.ToArray());
            _friendsTask = task;
            task.Complete += _ =>
            {
                _friendsTask = null;
                var top = task.PlayerInfos.Select(pair => new PlayerGameData(pair.Key, pair.Value)).ToList();
                top.Sort((a, b) => b.CompareTo(a));
                // The player alone is no friends top.
                _friendsTop = top.Count > 1 ? top : null;
                if (FriendsLoaded != null)
                    FriendsLoaded();
            };
            task.Error += _ => _friendsTask = null;
            task.Start();
        }

        private TaskQueue<IRatingTask> LoadClanInfos(string clanId, string[] members, bool forceUpdate,
            Action<Dictionary<string, PlayerInfoResult>> loaded)
        {
            Dictionary<string, PlayerInfoResult> cached;
            if (!forceUpdate && _clanInfos.TryGetValue(clanId, out cached) && members.All(cached.ContainsKey))
            {
                loaded(cached);
                return new TaskQueue<IRatingTask>(1);
            }

            var task = new LoadPlayerInfoTask(members);
            var queue = new TaskQueue<IRatingTask>(1);
            queue.Add(task);
            queue.Complete += _ =>
            {
                _clanInfos[clanId] = task.PlayerInfos;
                loaded(task.PlayerInfos);
            };
            queue.Start();
            return queue;
        }

        /// <summary>
        /// The clan's log first, then the infos of the members in it and in the clan; every member
        /// gets a row, those without log entries with zero.
        /// </summary>
        private TaskQueue<IRatingTask> LoadBankTop(IRatingTask logsTask, bool forceUpdate,
            Func<Dictionary<string, long>> sumLogs, Func<string, long, PlayerInfoResult, ClanBankTopMemberData> create,
            Action<List<ClanBankTopMemberData>> loaded)
        {
            var queue = new TaskQueue<IRatingTask>(1);
            queue.Add(logsTask);
            queue.Complete += _ =>
            {
                var clan = Logic.Clan;
                var amounts = sumLogs();
                var members = (clan != null ? clan.members.Keys : Enumerable.Empty<string>()).Union(amounts.Keys).ToArray();
                LoadClanInfos(clan != null ? clan.id : string.Empty, members, forceUpdate, infos =>
                {
                    var top = members.Where(infos.ContainsKey).Select(id =>
                    {
                        long amount;
                        amounts.TryGetValue(id, out amount);
                        return create(id, amount, infos[id]);
                    }).ToList();
                    top.Sort((a, b) => b.CompareTo(a));
                    for (int i = 0; i < top.Count; i++)
                        top[i].Place = i + 1;
                    loaded(top);
                });
            };
            queue.Start();
            return queue;
        }

        private static TaskQueue<IRatingTask> Answer(Action<List<ClanBankTopMemberData>> callback, List<ClanBankTopMemberData> top)
        {
            callback(top);
            return new TaskQueue<IRatingTask>(1);
        }

        /// <summary>
        /// Loads the clan's log of one kind.
        /// </summary>
        private class ClanLogsTask<T> : IRatingTask where T : lanvetor.rambo.clanData.ClanLogBase
        {
            private ClanLogsRequest<T> _request;

            public List<T> Logs { get; private set; } = new List<T>();

            public Action<IRatingTask> Complete { get; set; }
            public Action<IRatingTask> Error { get; set; }

            public void Start()
            {
                _request = new ClanLogsRequest<T>();
                _request.Complete += _ =>
                {
                    Logs = _request.ClanLogs ?? new List<T>();
                    if (Complete != null)
                        Complete(this);
                };
                _request.Error += _ =>
                {
                    if (Error != null)
                        Error(this);
                };
                _request.Start();
            }

            public void Stop()
            {
                if (_request != null)
                    _request.Stop();
            }
        }
    }
}
