/*
 * Exposes the clan headhunting event to the client as queries, commands and change events, reading
 * its state from Logic.Clan.headhunting and Logic.Defs. Initialize subscribes to clan changes. On
 * each clan or headhunting change, Subscribe attaches handlers to the data's change events and
 * calls each handler once with the current value, so listeners start with the present state.
 * Timing comes from two global ticks, one at the event's start or end and one at reward expiry;
 * both are disposed when the clan or headhunting data goes away. Rival group standings come from
 * an HTTP request into _groupPoints and are published as HeadhuntingGroupPointsLoaded.
 * OnContainerSet creates the child models and must run before Competition or Updater are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Assets.Scripts.Rambo.Clans;
using Elravan.Common;
using Elravan.Log;
using Elravan.Server;
using Rambo.Models.Headhunting;
using Rambo.ServcieContainer;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;

namespace Rambo.Models
{
    public class HeadhuntingModel : ModelBase
    {
        /// <summary>
        /// Returned by GetClansGroupString when there is no headhunting data or no rival clan data.
        /// </summary>
        public const string notDefinedClanGroupsString = "NOT_DEFINED";
        /// <summary>
        /// Events that start with an empty delegate can be raised without a null check; the ones
        /// without an initializer, such as PointsChanged, are null-checked before raising.
        /// </summary>
        public event Action EventPeriodChanged = () => { };
        public event Action RewardExpired = () => { };
        public event Action<int> PointsChanged;
        public event Action<string> RivalGroupIdChanged;
        public event Action<DispatchingDictionary<int, ClanHeadhuntingChestDef, ClanHeadhuntingChestDef>> ChestsChanged;
        public event Action<ClanHeadhuntingResult> ResultChanged;
        public event Action<DispatchingDictionary<string, ClanHeadhuntingBaseData, ClanHeadhuntingBaseData>> BasesChanged;
        public event Action ActiveBasesChanged;
        public event Action RewardsAvailableChanged = () => { };
        public event Action AvailableChestRewardsChanged = () => { };
        public event Action FinalRewardCollectedChanged = () => { };

        /// <summary>
        /// Scheduled at the start time while the event has not begun, otherwise at the end time;
        /// UpdateEventTick re-arms it after it fires.
        /// </summary>
        private ITickEvent _eventTick;
        /// <summary>
        /// Fires at rewardExpireTime and raises RewardExpired and RewardsAvailableChanged.
        /// </summary>
        private ITickEvent _rewardExpiredTick;

        /// <summary>
        /// Group id whose standings are held in _groupPoints; set when a points request completes,
        /// nulled by ClearGroupPoints, and compared in OnRivalGroupIdChanged.
        /// </summary>
        private string _rivalGroupId;
        /// <summary>
        /// At most one request is in flight; UpdateRivalsData stops the previous one, and
        /// completion or error sets this back to null.
        /// </summary>
        private ClanHeadhuntingPointsRequest _groupPointsRequest;

        /// <summary>
        /// Plain lookup in the members dictionary with no presence check; methods such as
        /// AttacksCount and IsFinalRewardCollected test IsUserParticipateInEvent first.
        /// </summary>
        public ClanHeadhuntingMemberData UserMember
        {
            get { return GetMember(Logic.Data.self.userId); }
        }

        public HeadhuntingCompetitionModel Competition { get; private set; }

        public Headhunting.HeadhuntingUpdater Updater { get; private set; }


        /// <summary>
        /// Keyed by clan id. ClearGroupPoints empties this instance in place, but a completed
        /// request replaces the instance, so a reference taken earlier from GroupPoints does not
        /// see later loads.
        /// </summary>
        private Dictionary<string, ClanHhPointsInfo> _groupPoints = new Dictionary<string, ClanHhPointsInfo>();
        public Dictionary<string, ClanHhPointsInfo> GroupPoints
        {
            get { return _groupPoints; }
        }

        /// <summary>
        /// Null when the clan has no headhunting data, which IsFinalResultAvailable relies on.
        /// </summary>
        public ClanHeadhuntingResult FinalResult
        {
            get { return Logic.Clan.HasHeadhunting() ? Logic.Clan.headhunting.result : null; }
        }

        public ActivityModel Activity
        {
            get { return DataCenter.ActivitiesModel[Logic.Defs.headhunting.activityId]; }
        }

        /// <summary>
        /// Indexes of chests whose point threshold the clan has reached; e.g. thresholds 100, 250,
        /// 500 with 300 clan points give 0 and 1. Chests are read by int key 0..Count-1, so keys
        /// are taken to be consecutive from zero.
        /// </summary>
        public IEnumerable<int> AchievedChests
        {
            get
            {
                ClanHeadhuntingData headhunting = Logic.Clan.headhunting;
                return Enumerable.Range(0, headhunting.chests.Count)
                    .Where(index => headhunting.chests[index].points <= headhunting.points);
            }
        }

        /// <summary>
        /// Reached chests minus the ones the user already collected; e.g. reached {0,1} and
        /// received {0} leaves {1}.
        /// </summary>
        public IEnumerable<int> AvailableChestsRewards
        {
            get
            {
                var chestsReached = new HashSet<int>(AchievedChests);
                var chestsRecieved = new HashSet<int>(UserMember.receivedRewardIdxs);
                chestsReached.ExceptWith(chestsRecieved);
                return chestsReached;
            }
        }

        /// <summary>
        /// Child models are created here; the updater's UpdateFinished is forwarded as
        /// EventPeriodChanged.
        /// </summary>
        public override void OnContainerSet()
        {
            base.OnContainerSet();
            Competition = CreateChildModel<HeadhuntingCompetitionModel>();
            Updater = CreateChildModel<Headhunting.HeadhuntingUpdater>();
            Updater.UpdateFinished += () => EventPeriodChanged();
        }

        /// <summary>
        /// True when there is no headhunting data or the emptyMembersOnStart flag is set; a null
        /// flag counts as false.
        /// </summary>
        public bool IsMembersAbsent()
        {
            return !Logic.Clan.HasHeadhunting() || Logic.Clan.headhunting.emptyMembersOnStart.GetValueOrDefault();
        }

        public bool IsMembersEmpty()
        {
            return IsMembersAbsent() || Logic.Clan.headhunting.members.Count <= 0;
        }

        /// <summary>
        /// A participant with zero points is blocked from taking rewards by CanUserTakeReward and
        /// CanUserTakeAnyReward.
        /// </summary>
        public bool IsUserLowPoints()
        {
            return IsUserParticipateInEvent() && UserMember.points == 0;
        }

        public bool IsFinalResultAvailable()
        {
            return FinalResult != null;
        }

        public bool IsFinalRewardAvailable()
        {
            return IsFinalResultAvailable() && FinalResult.reward != null;
        }

        public bool IsFinalRewardCollected()
        {
            if (!IsUserParticipateInEvent()) return false;
            return UserMember.finalRewardCollected.GetValueOrDefault();
        }

        /// <summary>
        /// False while no expire time is set; the reward counts as expired from the exact expire
        /// time onward (&gt;=).
        /// </summary>
        public bool IsFinalRewardExpired()
        {
            double? expiredTime = Logic.Clan.headhunting.rewardExpireTime;
            return expiredTime != null && Logic.TimeProvider.GetTime() >= expiredTime;
        }

        public bool IsUserParticipateInEvent()
        {
            return Logic.Clan.HasHeadhunting() && Logic.Clan.headhunting.members.Keys.Contains(Logic.Data.self.userId);
        }

        public bool IsUserParticipateInEvent(string memberId)
        {
            return Logic.Clan.HasHeadhunting() && Logic.Clan.headhunting.members.Keys.Contains(memberId);
        }

        /// <summary>
        /// The final reward is ready only when the user takes part, a reward exists, it has not
        /// expired and it has not been collected.
        /// </summary>
        public bool IsRewardReady()
        {
            return IsUserParticipateInEvent() && IsFinalRewardAvailable() && !IsFinalRewardExpired() && !IsFinalRewardCollected();
        }

        public bool CanUserTakeReward()
        {
            return IsRewardReady() && !IsUserLowPoints();
        }

        /// <summary>
        /// True when the final reward is ready or any reached chest is still uncollected. Expiry
        /// and zero points block both kinds, chests included.
        /// </summary>
        public bool CanUserTakeAnyReward()
        {
            if (!IsUserParticipateInEvent() || IsUserLowPoints() || IsFinalRewardExpired())
                return false;
            return (IsFinalRewardAvailable() && !IsFinalRewardCollected())
                || AvailableChestsRewards.Any();
        }

        public bool SkipHeadhuntingState()
        {
            return SkipHeadhuntingState(Logic.Data.self.userId);
        }

        /// <summary>
        /// True when there is no clan; otherwise the member's skipHeadhunting flag, with null read
        /// as false.
        /// </summary>
        public bool SkipHeadhuntingState(string userId)
        {
            return Logic.Clan == null || (Logic.Clan.members[userId].skipHeadhunting.GetValueOrDefault(false));
        }

        /// <summary>
        /// Does nothing until a rival group exists. Stopping the previous request means only the
        /// newest request can call back and overwrite the standings.
        /// </summary>
        public void UpdateRivalsData()
        {
            ClanHeadhuntingData headhunting = Logic.Clan.headhunting;
            if (headhunting.rivalGroupId == null) return;

            if (_groupPointsRequest != null)
                _groupPointsRequest.Stop();
            _groupPointsRequest = new ClanHeadhuntingPointsRequest(Logic.SessionId, headhunting.startTime, headhunting.rivalGroupId);
            _groupPointsRequest.Complete += UpdateGroupPointsComplete;
            _groupPointsRequest.Error += UpdateGroupPointsError;
            _groupPointsRequest.Start();
        }

        /// <summary>
        /// The request is dropped and the standings already loaded stay as they were.
        /// </summary>
        private void UpdateGroupPointsError(HttpRequest httpRequest)
        {
            Tracer.LogError("Error while loading group points data!");
            _groupPointsRequest = null;
        }

        /// <summary>
        /// The cast holds because these handlers are only attached to ClanHeadhuntingPointsRequest.
        /// The loaded group id and points are adopted together, so OnRivalGroupIdChanged can later
        /// tell whether they match the current group.
        /// </summary>
        private void UpdateGroupPointsComplete(HttpRequest httpRequest)
        {
            var hhPointsRequest = (ClanHeadhuntingPointsRequest)httpRequest;
            _rivalGroupId = hhPointsRequest.GroupId;
            _groupPoints = hhPointsRequest.GroupInfo;
            Use<IEventDispatcher>().Dispatch(new HeadhuntingGroupPointsLoaded(_groupPoints));
            _groupPointsRequest = null;
        }


        /// <summary>
        /// A rival group can be set up once the current run has started, members exist and no group
        /// is assigned yet.
        /// </summary>
        public bool CanInitGroup()
        {
            return IsStartTimePassed(Logic.Clan) && !IsMembersAbsent() && Logic.Clan.headhunting.rivalGroupId == null;
        }

        /// <summary>
        /// The result can be calculated after the end time and before the reward expires, if no
        /// result exists yet; e.g. end 1000 and expiry 2000 give true at 1500 and false at 2000.
        /// </summary>
        public bool CanCalculateResult()
        {
            ClanHeadhuntingData headhunting = Logic.Clan.headhunting;
            long currentTime = Logic.TimeProvider.GetTime();
            return headhunting.HasStartTime()
                && headhunting.rivalGroupId != null
                && headhunting.result == null
                && headhunting.endTime < currentTime
                && headhunting.rewardExpireTime != null
                && headhunting.rewardExpireTime > 0
                && headhunting.rewardExpireTime > currentTime;
        }

        /// <summary>
        /// Does nothing when clan ammo is below the reset cost; the server callback is empty.
        /// </summary>
        public void ResetMap(string enemyBaseId)
        {
            if (IsEnoughAmmoToResetBase())
            {
                Logic.ServerCommands.ResetClanHeadhuntingBase(enemyBaseId, () => { });
            }
        }

        /// <summary>
        /// Clan ammo is 0 when the clan resources have no "ammo" entry.
        /// </summary>
        public bool IsEnoughAmmoToResetBase()
        {
            int ammo = Use<IDataCenter>().ClanManager.OwnClan.resources.ContainsKey("ammo") ? Use<IDataCenter>().ClanManager.OwnClan.resources["ammo"] : 0;
            return ammo >= GetResetBaseCost();
        }

        /// <summary>
        /// Sends the speedup only when the player's "real" currency covers the cost from
        /// GetCurrentSpeedupValue.
        /// </summary>
        public void SpeedupMapReset(string enemyBaseId)
        {
            if (EnoughMoneyForReset(enemyBaseId))
            {
                Logic.ServerCommands.SpeedupClanHeadhuntingBaseReset(enemyBaseId, () => { });
            }
        }

        public int AttacksCount()
        {
            if (!IsUserParticipateInEvent()) return 0;
            return UserMember.attacksCount;
        }

        /// <summary>
        /// Returns the player's "clanHhConsumable" count, or 0 when buying is not allowed or the
        /// player has none.
        /// </summary>
        public int BuyableAttacksCount()
        {
            if (!CanByAttacks())
                return 0;

            if (Logic.Data.self.heroBoostConsumables != null && Logic.Data.self.heroBoostConsumables.ContainsKey("clanHhConsumable"))
            {
                return Logic.Data.self.heroBoostConsumables["clanHhConsumable"];
            }

            return 0;
        }

        public bool CanByAttacks()
        {
            return IsUserParticipateInEvent() && IsActive(Logic.Clan) && Logic.Defs.headhunting.canBuyAttacks;
        }

        public bool EnoughMoneyForReset(string enemyBaseId)
        {
            return Logic.Data.self.player.resources["real"] >= GetCurrentSpeedupValue(enemyBaseId);
        }

        public void GotoBattlePreview(string enemyBaseId)
        {
            GameStateManager.ClanHeadhuntingMapPreview(GetMapIdByhhId(enemyBaseId), enemyBaseId, GetMapLocationByIndex(enemyBaseId));
        }

        public void StartBattle(string enemyBaseId)
        {
            GameStateManager.StartClanHeadhantingBattle(new ClanBattleHHParams
            {
                MapId = GetMapIdByhhId(enemyBaseId),
                Level = GetMapLevelByIndex(enemyBaseId),
                Points = GetMapPointsByIndex(enemyBaseId),
                HhBaseId = enemyBaseId
            });
        }

        /// <summary>
        /// The league value packs two numbers: the remainder by 3 is the division and the quotient
        /// (below) is the league, so 7 gives division 1, league 2.
        /// </summary>
        public int GetMapDivisionByIndex(string enemyBaseId)
        {
            return Logic.Defs.hhBases[GetMapLevelByIndex(enemyBaseId)][GetMapIdByhhId(enemyBaseId)].league % 3;
        }

        public int GetMapLeagueByIndex(string enemyBaseId)
        {
            return Logic.Defs.hhBases[GetMapLevelByIndex(enemyBaseId)][GetMapIdByhhId(enemyBaseId)].league / 3;
        }

        public string GetMapLocationByIndex(string enemyBaseId)
        {
            return Logic.Defs.hhBases[GetMapLevelByIndex(enemyBaseId)][GetMapIdByhhId(enemyBaseId)].location;
        }

        /// <summary>
        /// The methods named "ByIndex" all take a base id key into headhunting.bases, not a
        /// position.
        /// </summary>
        public int GetMapLevelByIndex(string enemyBaseId)
        {
            return Logic.Clan.headhunting.bases[enemyBaseId].level;
        }

        private string GetMapIdByhhId(string hhId)
        {
            return Logic.Clan.headhunting.bases[hhId].id;
        }

        public bool IsMapAvailable(string enemyBaseName)
        {
            return Logic.Clan.HasHeadhunting() && Logic.Clan.headhunting.bases.ContainsKey(enemyBaseName);
        }

        public bool IsMapAvailableForActions(string enemyBaseId)
        {
            // A base accepts actions only when it is in activeBases and its status is "active".
            return Logic.Clan.HasHeadhunting() && Logic.Clan.headhunting.activeBases.ContainsKey(enemyBaseId) && Logic.Clan.headhunting.bases[enemyBaseId].status == "active";
        }

        public bool IsMapAvailableForSpeedup(string enemyBaseId)
        {
            return Logic.Clan.HasHeadhunting() && Logic.Clan.headhunting.bases[enemyBaseId].status == "searching";
        }

        public bool IsMapInBattle(string enemyBaseId)
        {
            // Reports true when there is no headhunting data, as well as for status "inBattle".
            return !Logic.Clan.HasHeadhunting() || Logic.Clan.headhunting.bases[enemyBaseId].status == "inBattle";
        }

        /// <summary>
        /// Counts bases with status "active", "excluded" or "inBattle"; any other status, such as
        /// "searching", is not counted.
        /// </summary>
        public int GetAvailableMapsCount()
        {
            int amount = 0;
            foreach (var baseData in Logic.Clan.headhunting.bases)
            {
                if (baseData.Value.status == "active" ||
                    baseData.Value.status == "excluded" ||
                    baseData.Value.status == "inBattle")
                    amount++;
            }

            return amount;
        }

        /// <summary>
        /// Resetting needs at least minBasesForReset + basesToShow counted bases; e.g. 2 + 3
        /// requires 5 or more.
        /// </summary>
        public bool IsBeseResetAvailable()
        {
            return Logic.Defs.headhunting.minBasesForReset + Logic.Defs.headhunting.basesToShow <= GetAvailableMapsCount();
        }

        public ClanHeadhuntingMemberData GetMember(string userId)
        {
            return Logic.Clan.headhunting.members[userId];
        }

        /// <summary>
        /// A single-entry reward map holding the base's score under "clanHeadhantingPoints".
        /// </summary>
        public Dictionary<string, int> GetMapRewardByIndex(string enemyBaseId)
        {
            return new Dictionary<string, int>
                {
                    {"clanHeadhantingPoints", GetMapPointsByIndex(enemyBaseId)}
                };
        }

        public int GetMapPointsByIndex(string enemyBaseId)
        {
            return Logic.Clan.headhunting.bases[enemyBaseId].score;
        }

        public string GetPlayerNameByMapId(string enemyBaseIndex)
        {
            return Logic.Defs.hhBases[GetMapLevelByIndex(enemyBaseIndex)][GetMapIdByhhId(enemyBaseIndex)].playerName;
        }

        /// <summary>
        /// 0 when the base has no searching time.
        /// </summary>
        public double GetMapSearchingEndTimeByIndex(string enemyBaseId)
        {
            return Logic.Clan.headhunting.bases[enemyBaseId].searchingTime.GetValueOrDefault(0);
        }

        public int GetResetBaseCost()
        {
            return Logic.Defs.headhunting.resetCost;
        }

        /// <summary>
        /// Passes the remaining search time and the full reset duration to GetSpeedUpCost and uses
        /// the cost's "real" entry.
        /// </summary>
        public int GetCurrentSpeedupValue(string enemyBaseId)
        {
            var currentTime = GetCurrentResetTime(enemyBaseId);
            double resetRime = GetBaseResetDuration();
            var cost = Logic.Queries.GetSpeedUpCost(currentTime, resetRime, "default");
            return cost["real"];
        }

        public double GetBaseResetDuration()
        {
            return Logic.Defs.headhunting.baseResetDuration;
        }


        /// <summary>
        /// Clan ids ranked by PointsInfoComparer: most points first, and on equal points the
        /// earlier Updated value first.
        /// </summary>
        public IEnumerable<string> GetClansGroup()
        {
            return GroupPoints.OrderBy(item => item.Value, new PointsInfoComparer()).Select(item => item.Key);
        }

        /// <summary>
        /// Own clan id plus the rival ids, sorted, each followed by '|', such as "a|b|c|", so the
        /// key does not depend on dictionary order.
        /// </summary>
        public string GetClansGroupString()
        {
            if (!Logic.Clan.HasHeadhunting() || Logic.Clan.headhunting.rivalClansData == null)
                return notDefinedClanGroupsString;

            var groupClanIds = Logic.Clan.headhunting.rivalClansData.Keys.ToList();
            groupClanIds.Add(Logic.Data.self.clanId);
            groupClanIds.Sort();

            var sb = new StringBuilder();
            foreach (var groupClanId in groupClanIds)
            {
                sb.Append(groupClanId);
                sb.Append('|');

            }
            return sb.ToString();
        }

        public double GetRewardExpireTime()
        {
            return Logic.Clan.HasHeadhunting() ? Logic.Clan.headhunting.rewardExpireTime.GetValueOrDefault() : 0;
        }

        /// <summary>
        /// Zero-based place, counting the clans ranked ahead; a clan missing from the group gets
        /// the group size.
        /// </summary>
        public int GetPlace(string clanId)
        {
            return GetClansGroup().TakeWhile(id => id != clanId).Count();
        }

        /// <summary>
        /// 0 for a clan with no loaded standings.
        /// </summary>
        public int GetPoints(string clanId)
        {
            ClanHhPointsInfo groupInfo;
            return GroupPoints.TryGetValue(clanId, out groupInfo) ? groupInfo.Points : 0;
        }

        /// <summary>
        /// Remaining search time, clamped at zero; e.g. end 1200 gives 200 at time 1000 and 0 at
        /// 1300, and a base with no searching time gives 0.
        /// </summary>
        public long GetCurrentResetTime(string enemyBaseId)
        {
            long currentTime = Logic.TimeProvider.GetTime();
            double endTime = GetMapSearchingEndTimeByIndex(enemyBaseId);
            double timeLeft = endTime - currentTime;
            if (timeLeft < 0)
                timeLeft = 0;
            return (long)timeLeft;
        }

        public bool HasStartTime(ClanDataBase clan)
        {
            return clan.headhunting.HasStartTime();
        }

        /// <summary>
        /// Initialized only when the clan's start time equals the activity's current start time,
        /// both truncated to long, so data left from an earlier run does not count.
        /// </summary>
        public bool IsInitialized(ClanDataBase clan)
        {
            if (!clan.HasHeadhunting() || !HasStartTime(clan))
                return false;
            var currentStartTime = (long)clan.headhunting.startTime;
            var lastStartTime = (long)Activity.StartTime;
            return currentStartTime == lastStartTime;
        }

        public bool IsStartTimePassed(ClanDataBase clan)
        {
            long currentTime = Logic.TimeProvider.GetTime();
            return IsInitialized(clan) && clan.headhunting.IsStartTimePassed(currentTime);
        }

        public bool IsActive(ClanDataBase clan)
        {
            long currentTime = Logic.TimeProvider.GetTime();
            return clan != null && clan.headhunting.IsActive(currentTime);
        }

        /// <summary>
        /// Subscribes first and then replays the current clan, so state already present at startup
        /// reaches listeners.
        /// </summary>
        public void Initialize()
        {
            Logic.ClanChanged += OnClanChanged;
            if (Logic.Clan != null)
            {
                OnClanChanged(Logic.Clan);
            }
        }

        /// <summary>
        /// With no clan, listeners are told, both ticks stop and the standings are cleared.
        /// </summary>
        private void OnClanChanged(ClanData clanData)
        {
            if (clanData == null)
            {
                Dispatcher.Dispatch(new HeadhuntingChangedEvent());
                DisposeAllTicks();
                ClearGroupPoints();
                return;
            }
            clanData.headhuntingChanged += OnHeadhuntingChanged;
            OnHeadhuntingChanged(clanData.headhunting);
        }

        /// <summary>
        /// HeadhuntingChangedEvent is dispatched even when the data became null; in that case only
        /// the ticks are stopped.
        /// </summary>
        private void OnHeadhuntingChanged(ClanHeadhuntingData headhuntingData)
        {
            Dispatcher.Dispatch(new HeadhuntingChangedEvent());
            if (headhuntingData == null)
            {
                DisposeAllTicks();
                return;
            }
            Subscribe(headhuntingData);
        }


        /// <summary>
        /// Each handler is attached and then called with the current value. A members change
        /// re-runs the member overload through the method group.
        /// </summary>
        private void Subscribe(ClanHeadhuntingData headhuntingData)
        {
            if (headhuntingData == null) return;
            headhuntingData.membersChanged += Subscribe;
            Subscribe(headhuntingData.members);

            headhuntingData.rewardExpireTimeChanged += OnRewardExpireTimeChanged;
            OnRewardExpireTimeChanged(headhuntingData.rewardExpireTime);

            headhuntingData.startTimeChanged += OnStartTimeChanged;
            OnStartTimeChanged(headhuntingData.startTime);
            headhuntingData.endTimeChanged += OnEndTimeChanged;
            OnEndTimeChanged(headhuntingData.endTime);

            headhuntingData.pointsChanged += OnPointsChanged;
            OnPointsChanged(headhuntingData.points);

            headhuntingData.rivalGroupIdChanged += OnRivalGroupIdChanged;
            OnRivalGroupIdChanged(headhuntingData.rivalGroupId);

            headhuntingData.chestsChanged += OnChestChanged;
            OnChestChanged(headhuntingData.chests);

            headhuntingData.resultChanged += OnResultChanged;
            OnResultChanged(headhuntingData.result);

            headhuntingData.basesChanged += OnBasesChanged;
            OnBasesChanged(headhuntingData.bases);

            headhuntingData.activeBasesChanged += OnActiveBasesChanged;
            OnActiveBasesChanged(headhuntingData.activeBases);
        }

        /// <summary>
        /// Only the current user's member record is watched, for reward index and final-reward
        /// changes.
        /// </summary>
        private void Subscribe(IDictionary<string, ClanHeadhuntingMemberData> memberData)
        {
            if (memberData == null) return;
            ClanHeadhuntingMemberData userMemberData;
            if (!memberData.TryGetValue(Logic.Data.self.userId, out userMemberData))
                return;
            userMemberData.receivedRewardIdxsChanged += OnReceivedRewardIdxsChanged;
            userMemberData.finalRewardCollectedChanged += OnFinalRewardCollectedChanged;
        }

        /// <summary>
        /// Called from OnDispose for the clan's current headhunting data.
        /// </summary>
        private void Unscribe(ClanHeadhuntingData headhuntingData)
        {
            if (headhuntingData == null) return;
            Unscribe(headhuntingData.members);

            headhuntingData.startTimeChanged -= OnStartTimeChanged;
            headhuntingData.endTimeChanged -= OnEndTimeChanged;
            headhuntingData.pointsChanged -= OnPointsChanged;
            headhuntingData.rivalGroupIdChanged -= OnRivalGroupIdChanged;
            headhuntingData.chestsChanged -= OnChestChanged;
            headhuntingData.resultChanged -= OnResultChanged;
        }

        private void Unscribe(IDictionary<string, ClanHeadhuntingMemberData> memberData)
        {
            // Also returns when Logic.Data is null, since the user id is read from it.
            if (memberData == null || Logic.Data == null) return;
            ClanHeadhuntingMemberData userMemberData;
            if (!memberData.TryGetValue(Logic.Data.self.userId, out userMemberData))
                return;
            userMemberData.receivedRewardIdxsChanged -= OnReceivedRewardIdxsChanged;
            userMemberData.finalRewardCollectedChanged -= OnFinalRewardCollectedChanged;
        }
        
        private void OnReceivedRewardIdxsChanged(int[] indexes)
        {
            AvailableChestRewardsChanged();
            RewardsAvailableChanged();
        }

        private void OnFinalRewardCollectedChanged(bool? collected)
        {
            FinalRewardCollectedChanged();
            RewardsAvailableChanged();
        }

        private void OnStartTimeChanged(double startTime)
        {
            UpdateEventTick();
        }

        private void OnEndTimeChanged(double endTime)
        {
            UpdateEventTick();
        }

        /// <summary>
        /// A null expiry leaves any scheduled tick in place.
        /// </summary>
        private void OnRewardExpireTimeChanged(double? expiredTime)
        {
            if (expiredTime == null)
                return;
            UpdateRewardExpiredTick(expiredTime.Value);
        }

        private void OnPointsChanged(int points)
        {
            if (PointsChanged != null)
                PointsChanged(points);
            RewardsAvailableChanged();
        }

        /// <summary>
        /// The standings are cleared only when the new id differs from the one they were loaded
        /// for; the event is raised either way.
        /// </summary>
        private void OnRivalGroupIdChanged(string groupId)
        {
            if (_rivalGroupId != groupId)
            {
                ClearGroupPoints();
            }
            if (RivalGroupIdChanged == null) return;
            RivalGroupIdChanged(groupId);
        }

        /// <summary>
        /// Dispatches the now-empty dictionary so listeners reset their displays.
        /// </summary>
        private void ClearGroupPoints()
        {
            _groupPoints.Clear();
            _rivalGroupId = null;
            Use<IEventDispatcher>().Dispatch(new HeadhuntingGroupPointsLoaded(_groupPoints));
        }

        private void OnChestChanged(DispatchingDictionary<int, ClanHeadhuntingChestDef, ClanHeadhuntingChestDef> clanHeadhuntingChestDefs)
        {
            if (ChestsChanged == null) return;
            ChestsChanged(clanHeadhuntingChestDefs);
        }

        private void OnResultChanged(ClanHeadhuntingResult clanHeadhuntingResult)
        {
            if (ResultChanged != null)
                ResultChanged(clanHeadhuntingResult);
            RewardsAvailableChanged();
        }

        /// <summary>
        /// Hooks item changes on the active bases and raises once right away; the null arguments
        /// are ignored by the item handler.
        /// </summary>
        private void OnActiveBasesChanged(DispatchingDictionary<string, int, int?> activeBases)
        {
            if (activeBases == null) return;
            activeBases.ItemChanged += OnActiveBasesItemChanged;
            OnActiveBasesItemChanged(null, null);
        }

        /// <summary>
        /// The base id and value are ignored; the event carries no arguments.
        /// </summary>
        private void OnActiveBasesItemChanged(string baseId, int? __)
        {
            if (ActiveBasesChanged == null) return;
            ActiveBasesChanged();
        }

        private void OnBasesChanged(
            DispatchingDictionary<string, ClanHeadhuntingBaseData, ClanHeadhuntingBaseData> bases)
        {
            if (BasesChanged == null) return;
            BasesChanged(bases);
        }

        /// <summary>
        /// Taken by ref so the field itself is set to null after disposal.
        /// </summary>
        private void DisposeTick(ref ITickEvent tickEvent)
        {
            if (tickEvent != null) tickEvent.Dispose();
            tickEvent = null;
        }

        private void DisposeAllTicks()
        {
            DisposeTick(ref _eventTick);
            DisposeTick(ref _rewardExpiredTick);
        }

        /// <summary>
        /// Any old tick is disposed first; a new one is scheduled only for a future time, so a past
        /// time leaves no tick.
        /// </summary>
        private void UpdateTick(ref ITickEvent tickEvent, double time, Action tickHandler)
        {
            DisposeTick(ref tickEvent);
            if (time > Logic.TimeProvider.GetTime())
            {
                tickEvent = Logic.GlobalTicks.AddAt(time, tickHandler);
            }
        }

        /// <summary>
        /// Before the start, the target is the start time, otherwise the end time. With start 100,
        /// end 500 and now 50, it fires at 100, re-arms for 500, and at 500 the end is not in the
        /// future, so the chain stops.
        /// </summary>
        private void UpdateEventTick()
        {
            var headhunting = Logic.Clan.headhunting;
            double currentTime = Logic.TimeProvider.GetTime();
            double tickTime = currentTime < headhunting.startTime ? headhunting.startTime : headhunting.endTime;
            UpdateTick(ref _eventTick, tickTime, () =>
            {
                EventPeriodChanged();
                UpdateEventTick();
            });
        }

        /// <summary>
        /// Re-arming replaces the previous expiry tick, so only the latest expire time fires.
        /// </summary>
        private void UpdateRewardExpiredTick(double expiredTime)
        {
            UpdateTick(ref _rewardExpiredTick, expiredTime, () =>
            {
                RewardExpired();
                RewardsAvailableChanged();
            });
        }

        /// <summary>
        /// Returns the current time when the event is not active.
        /// </summary>
        public double GetEventEndTime(ClanDataBase clan)
        {
            return IsActive(clan) ? clan.headhunting.endTime : Logic.TimeProvider.GetTime();
        }

        public int GetExpiredEventDays(ClanDataBase clan)
        {
            return IsActive(clan) ? clan.headhunting.GetExpiredDaysCount(Logic) : 0;
        }

        public int GetTotalEventDays()
        {
            return Activity.StagesCount;
        }

        /// <summary>
        /// Last day when fewer than two days remain; e.g. 7 total with 6 expired is true, with 5
        /// expired false. When inactive, expired days count as 0.
        /// </summary>
        public bool IsLastEventDay()
        {
            return GetTotalEventDays() - GetExpiredEventDays(Logic.Clan) < 2;
        }

        /// <summary>
        /// 0 when the event is not active.
        /// </summary>
        public long GetCurrentDayEndTime(ClanDataBase clan)
        {
            return IsActive(clan) ? (long)Activity.CurrentStageFinishTime.GetValueOrDefault() : 0;
        }

        /// <summary>
        /// Reads logic through Use rather than Logic. EventPeriodChanged is reset to an empty
        /// delegate, dropping its subscribers.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
            var logic = Use<SharedLogic.ISharedLogic>();
            if (logic.Clan != null)
            {
                Unscribe(logic.Clan.headhunting);
            }
            DisposeAllTicks();
            if (_groupPointsRequest != null)
                _groupPointsRequest.Stop();
            EventPeriodChanged = () => { };
        }

        /// <summary>
        /// Without headhunting data, the chest definitions from Defs are returned instead of the
        /// clan's chests.
        /// </summary>
        public ClanHeadhuntingChestDef[] GetChestsData()
        {
            if (!Logic.Clan.HasHeadhunting())
            {
                return Logic.Defs.headhunting.chests.Values.ToArray();
            }

            return Logic.Clan.headhunting.chests.Values.ToArray();
        }

        #region Nested classes

        /// <summary>
        /// Orders by points descending; on equal points the smaller Updated value comes first.
        /// </summary>
        class PointsInfoComparer : IComparer<ClanHhPointsInfo>
        {
            public int Compare(ClanHhPointsInfo x, ClanHhPointsInfo y)
            {
                int compare = y.Points.CompareTo(x.Points);
                return compare != 0 ? compare : x.Updated.CompareTo(y.Updated);
            }
        }

        #endregion
    }
}
