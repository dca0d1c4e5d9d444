/*
 * Keeps the client-side view of the player's own clan and drives its timed server calls. The
 * constructor takes the service container from its caller, then listens to shared-logic clan
 * events. Each new clan object passes through OnClanChanged, which rebuilds the ClanResources
 * mirror and reschedules the factory collection, perk research, war stage, member battle and
 * matchmaking ticks on the global tick scheduler. OnInitializationComplete must run once player
 * data exists, because it reads Data.self to hook donate experience and role changes. Public clan
 * actions wrap server commands through ExecuteServerCommand, and squad models for war attacks are
 * created on first request and cached by attack index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Server;
using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.gameData;
using lanvetor.rambo.defData;
using lanvetor.rambo.battleReport;
using UnityEngine;
using Elravan.Locale;
using Elravan.SharedLogic;
using Rambo.SharedLogic;
using Rambo.Common;
using Rambo.Utils;
using Rambo.Clan;
using Rambo.Gui.Controllers;
using Rambo.Extension;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using Rambo.Services.PendingManager;
using Rambo.Services.ModelServices.Events;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;

namespace Rambo.Models
{
    /// <summary>
    /// Every service property below goes through the container on each access instead of caching
    /// the service.
    /// </summary>
    public class ClanManager : IContainerDependent
    {
        public const string ClubDefId = "clanClub";
        /// <summary>
        /// Matched against map item defIds to find the clan factory item and to pick its level
        /// definition from the defs.
        /// </summary>
        public const string FactoryDefId = "clanFactory";

        /// <summary>
        /// Records whether the player was kicked or left, held until the game state allows showing
        /// the removal message.
        /// </summary>
        private class RemovedClanData
        {
            public RemovedClanData(bool kicked)
            {
                Kicked = kicked;
            }

            public bool Kicked { get; private set; }
        }

        /// <summary>
        /// Set through SetContainer when the constructor calls ShareContainer, so no service
        /// property may be read before that call.
        /// </summary>
        private IServiceContainer _container;

        private ISharedLogic _sharedLogic { get { return _container.Use<ISharedLogic>(); } }
        private IDataCenter _dataCenter { get { return _container.Use<IDataCenter>(); } }
        IGuiManager _guiManager { get { return _container.Use<IGuiManager>(); } }
        /// <summary>
        /// The same scheduler that other methods reach through _sharedLogic.GlobalTicks directly.
        /// </summary>
        ITickScheduler _scheduler { get { return _sharedLogic.GlobalTicks; } }
        /// <summary>
        /// Null when no research end is scheduled, and GetPerkResearchTimeLeft returns 0 in that
        /// case.
        /// </summary>
        protected ITickEvent _perkResearchTickEvent;
        protected ITickEvent _factoryResourcesTick;
        /// <summary>
        /// Replaced on every war change and on every clan change. The old instance is disposed
        /// first so its ticks and event handlers go away.
        /// </summary>
        private ClanWarTicker _warTicker;
        private MatchmakingTicker _matchmakingTicker;
        /// <summary>
        /// Cache of squad models keyed by war attack index, filled lazily by GetSquadsModel.
        /// </summary>
        private readonly IDictionary<int, ClanWarSquadsModel> squads = new Dictionary<int, ClanWarSquadsModel>();

        private ClanInfoManager _clanInfoManager;
        private ClansTopInfo _clansTopInfo;
        /// <summary>
        /// Non-null only while a removal message waits for a game state in which dialogs may be
        /// shown.
        /// </summary>
        RemovedClanData _pendingClanRemovedData;
        /// <summary>
        /// Stays null until a role is first known. OnClanRoleChanged only resets the carrier view
        /// when a previous role exists, so the first role assignment causes no reset.
        /// </summary>
        private ClanMemberRole? _role;
        /// <summary>
        /// The donate level reached at initialization. OnDonateExpReached compares new levels
        /// against it before sending a statistics event.
        /// </summary>
        private int _oldLevel;
        private ClanResourceLimitsCalculator _limitCalculator;
        private IPendingManager _pendingManager { get { return _container.Use<IPendingManager>(); } }
        private IEventDispatcher _eventDispatcher { get { return _container.Use<IEventDispatcher>(); } }

        public ClanResources Resources { get; private set; }

        public ClanDataBase TargetClanDataBase { get; private set; }

        public event Action<int> OnExpChanged;

        /// <summary>
        /// ShareContainer must come first, because _sharedLogic and _dataCenter resolve through the
        /// container. A clan already present at construction is passed through OnClanChanged right
        /// away, so resources and timers start out in sync.
        /// </summary>
        public ClanManager(IContainerDependent containerDependent, BattleReportsManager battleReportsManager)
        {
            containerDependent.ShareContainer(this);

            _limitCalculator = new ClanResourceLimitsCalculator(_sharedLogic, _dataCenter);

            _clanInfoManager = new ClanInfoManager(_sharedLogic);
            _clansTopInfo = new ClansTopInfo();

            _sharedLogic.ClanJoined += OnClanJoined;

            _sharedLogic.ClanRemoved += OnClanRemoved;
            battleReportsManager.WarEndReportReceived += OnWarEndReportReceived;

            _sharedLogic.ClanChanged += OnClanChanged;
            if (_sharedLogic.Clan != null)
                OnClanChanged(_sharedLogic.Clan);
        }

        void IContainerDependent.SetContainer(IServiceContainer container)
        {
            _container = container;
        }

        void IContainerDependent.OnContainerSet()
        {
        }

        void IContainerDependent.ShareContainer(IContainerDependent to)
        {
            to.SetContainer(_container);
        }

        public event Action<ClanWarStage> WarStageChanged;

        /// <summary>
        /// Returns 0 when there is no clan or no active war. Otherwise it returns the war's start
        /// time as stored on the clan data.
        /// </summary>
        public double GetWarStartTime()
        {
            if (_sharedLogic.Clan == null || _sharedLogic.Clan.war == null)
                return 0;
            return _sharedLogic.Clan.war.startTime;
        }

        /// <summary>
        /// Dialogs are held back during fights and while loading. Every other game state counts as
        /// able to show them.
        /// </summary>
        private bool CanShowPendingMessages(GameState gameState)
        {
            return !(
                GameStateTools.IsFight(gameState) ||
                GameStateTools.IsLoading(gameState)
            );
        }

        /// <summary>
        /// The war end window is queued until the pending manager reports the Idle event, so it
        /// does not appear in the middle of other activity.
        /// </summary>
        void OnWarEndReportReceived(BattleReport report)
        {
            _pendingManager.Await(PendingEvent.Idle, () => {
                var window = _guiManager.ShowDialog<ClanWarEndWindow>();
                window.Init(report);
            });
        }

        /// <summary>
        /// Subscribed only when a removal message was deferred. Clearing the pending data after
        /// showing it means the message appears once, even though later state changes keep calling
        /// this handler.
        /// </summary>
        void OnGameStateChanged(GameState gameState)
        {
            if (!CanShowPendingMessages(gameState))
                return;
            if (_pendingClanRemovedData != null)
            {
                ShowClanRemovedMessage(_pendingClanRemovedData.Kicked);
                _pendingClanRemovedData = null;
            }
        }

        /// <summary>
        /// These forwarders hand requests to ClanInfoManager and ClansTopInfo. The returned
        /// ICancelable lets the caller abort the request.
        /// </summary>
        public ICancelable GetClanInfo(string clanId, bool requestFullData, Action<ClanInfoManager.ClanInfo> onDone, bool forceRequest = true)
        {
            return _clanInfoManager.GetClanInfo(clanId, requestFullData, onDone, forceRequest);
        }

        public ICancelable GetClansTopInfo(string region, Action<List<ClanDataTopEntry>> onDone, bool force = false)
        {
            return _clansTopInfo.GetClanDataTopEntries(region, onDone, force);
        }

        public ClanInfoManager.ClanInfo GetCachedClanInfo(string clanId)
        {
            return _clanInfoManager.GetCachedClanInfo(clanId);
        }

        public void StopRequestClanInfo(string clanId)
        {
            _clanInfoManager.StopRequestClanInfo(clanId);
        }

        public void StopTopsInfoRequest(string region)
        {
            _clansTopInfo.DisposeClansTopRequest(region);
        }

        public void StopAllTopsInfoRequests()
        {
            _clansTopInfo.DisposeAllClansTopRequests();
        }

        public ClanData OwnClan
        {
            get { return _sharedLogic.Clan; }
        }

        /// <summary>
        /// Returns -1 without a clan or clan map. With a map, LINQ First throws if no item has the
        /// defId clanHeadquarters.
        /// </summary>
        public int ClanHeadquartersLevel
        {
            get
            {
                if (_sharedLogic.Clan != null && _sharedLogic.Clan.map != null)
                {
                    return _sharedLogic.Clan.map.items.Values.First(item => item.defId == "clanHeadquarters").level;
                }
                return -1;
            }
        }

        /// <summary>
        /// A null clan is ignored and the previous state is kept. For a real clan, Resources is
        /// rebuilt from scratch, handlers are attached to this clan object, and every timer and
        /// ticker is reset to match its data.
        /// </summary>
        void OnClanChanged(ClanData clan)
        {
            if (clan == null)
                return;

            // Before player data is loaded, role tracking cannot start. OnInitializationComplete
            // subscribes it later in that case.
            if (_sharedLogic.Data != null)
                SubscribeToRoleChange();

            Resources = ClanResources.Create(new Dictionary<string, int>());
            foreach (var pair in clan.resources)
            {
                SetResource(pair.Key, pair.Value);
            }

            clan.lastFactoryTimeChanged += OnFactoryTimeChanged;
            // Called once by hand so the factory collection tick is scheduled from the current
            // value, not only on the next change.
            OnFactoryTimeChanged(clan.lastFactoryTime);

            clan.resources.ItemChanged += SetResource;
            clan.perkGradeResearchChanged += ClanOnPerkGradeResearchChanged;
            clan.expChanged += ClanOnExpChanged;

            // Marks both top lists stale so the next Consume call reports that a refresh is
            // needed.
            _needUpdateDonateTop = true;
            _needUpdateSpeedupTop = true;

            clan.lastWarResultInfoChanged += ApplyLastWarResult;

            InitPerkResearchTimer();
            InitClanWar();

            // Only one matchmaking ticker exists at a time. The previous clan's ticker is disposed
            // before the new one subscribes.
            if (_matchmakingTicker != null)
                _matchmakingTicker.Dispose();
            _matchmakingTicker = new MatchmakingTicker(clan, _sharedLogic);
        }

        /// <summary>
        /// A null role is ignored. If the player is in the carrier state and already had a role,
        /// open dialogs are closed, the carrier is reloaded for the clan, and a warning names the
        /// new role. The stored role is updated in every case.
        /// </summary>
        void OnClanRoleChanged(string role)
        {
            if (role == null)
                return;

            var newRole = ClanMemberRole.Create(role);

            if (GameStateTools.IsCarrier(GameStateManager.GameState) &&
                _role != null)
            {
                _guiManager.CloseAllDialogs();
                GameStateManager.GoToCarrier(_sharedLogic.Clan, null);
                _guiManager.ShowWarning("clan_role_changed".Localize(role.Localize()));
            }

            _role = newRole;
        }

        /// <summary>
        /// Returns remaining attacks plus attacks already used. For example, with a default of 2, a
        /// max of 4, 1 used and 1 attack material, remaining is min(1 + 1, 3) = 2, so the total is
        /// 3.
        /// </summary>
        public int GetTotalAvailableAttacks(string memberId)
        {
            if (_sharedLogic.Clan == null ||
                _sharedLogic.Clan.war == null ||
                !_sharedLogic.Clan.members.ContainsKey(memberId) ||
                !_sharedLogic.Clan.war.members.ContainsKey(memberId))
                return 0;
            var warMember = _sharedLogic.Clan.war.members[memberId];
            return GetRemainingAttacks(memberId) + warMember.attacksUsed;
        }

        /// <summary>
        /// Returns 0 unless the member is both in the clan and in the war. Otherwise it takes the
        /// default attacks left (never below 0) plus attack materials, capped by max minus used.
        /// For example, with default 2, max 4, 3 used and 5 materials: min(0 + 5, 1) = 1.
        /// </summary>
        public int GetRemainingAttacks(string memberId)
        {
            if (_sharedLogic.Clan == null ||
                _sharedLogic.Clan.war == null ||
                !_sharedLogic.Clan.members.ContainsKey(memberId) ||
                !_sharedLogic.Clan.war.members.ContainsKey(memberId))
                return 0;
            var member = _sharedLogic.Clan.members[memberId];
            var warMember = _sharedLogic.Clan.war.members[memberId];
            return Mathf.Min(Mathf.Max(_sharedLogic.Defs.clanWar.defaultAttacksCount - warMember.attacksUsed, 0) + member.GetAttackMaterials(),
                _sharedLogic.Defs.clanWar.maxAttacksCount - warMember.attacksUsed);
        }

        /// <summary>
        /// Returns 0 when there is no clan, no war or no war entry. GetCurrentSquads uses the same
        /// number as the index of the next attack.
        /// </summary>
        public int GetUsedAttacks(string memberId)
        {
            ClanWarMember warMember = null;
            if (_sharedLogic.Clan != null && _sharedLogic.Clan.war != null && _sharedLogic.Clan.war.members.TryGetValue(memberId, out warMember))
                return warMember.attacksUsed;
            return 0;
        }

        /// <summary>
        /// A null result is skipped. It is also skipped when its warId equals the player's
        /// lastClanWarId, since that war counts as already applied. A missing lastClanWarId is read
        /// as -1, so a result with a warId other than -1 is then sent to the server.
        /// </summary>
        void ApplyLastWarResult(ClanWarResult clanWarResult)
        {
            if (clanWarResult == null)
            {
                return;
            }

            if ((_sharedLogic.Data.self.lastClanWarId ?? -1) == clanWarResult.warId)
            {
                return;
            }

            _sharedLogic.ServerCommands.ApplyLastWarResult();
        }

        /// <summary>
        /// The level baseline is only taken when donate experience is above 0. Otherwise _oldLevel
        /// keeps its default of 0.
        /// </summary>
        public void OnInitializationComplete()
        {
            if (_sharedLogic.Data.self.player.clanDonateExp.HasValue
                && _sharedLogic.Data.self.player.clanDonateExp > 0)
            {
                _oldLevel = _sharedLogic.Queries.ClanDonateExpToLevel(_sharedLogic.Data.self.player.clanDonateExp.Value);
            }

            _sharedLogic.Data.self.player.clanDonateExpChanged += OnDonateExpReached;
            // The player's data comes anew (self) with each switch back to his own map.
            _sharedLogic.Data.selfChanged -= OnSelfChanged;
            _sharedLogic.Data.selfChanged += OnSelfChanged;

            if (_sharedLogic.Clan != null)
            {
                // Clan housekeeping runs only when the player belongs to a clan. Role tracking
                // starts here because OnClanChanged may have run before player data existed.
                _sharedLogic.ServerCommands.TryToCleanLogs(_sharedLogic.Clan.id);

                ApplyLastWarResult(_sharedLogic.Clan.lastWarResultInfo);
                SubscribeToRoleChange();
            }
        }

        /// <summary>
        /// Each new self object carries a new player object, so the donate experience handler must
        /// be attached to it again. Role tracking is re-hooked when a clan exists.
        /// </summary>
        private void OnSelfChanged(lanvetor.rambo.gameData.PlayerData self)
        {
            self.player.clanDonateExpChanged += OnDonateExpReached;
            if (_sharedLogic.Clan != null)
            {
                SubscribeToRoleChange();
            }
        }

        /// <summary>
        /// Seeds _role directly so that the initial value does not trigger the carrier reset in
        /// OnClanRoleChanged. Removing the handler before adding it keeps repeated calls from
        /// stacking handlers.
        /// </summary>
        private void SubscribeToRoleChange()
        {
            if (_sharedLogic.Data.self.clanRole != null)
                _role = ClanMemberRole.Create(_sharedLogic.Data.self.clanRole);
            _sharedLogic.Data.self.clanRoleChanged -= OnClanRoleChanged;
            _sharedLogic.Data.self.clanRoleChanged += OnClanRoleChanged;
        }

        /// <summary>
        /// Squads are looked up by the number of used attacks, which is the index of the next
        /// attack. For example, after 1 used attack the entry at key 1 is read. Returns null when
        /// none is stored, and otherwise builds a new SquadModel for each slot.
        /// </summary>
        public Dictionary<int, SquadModel> GetCurrentSquads()
        {
            var warAttackIndex = GetUsedAttacks(_sharedLogic.Data.self.userId);
            if (_sharedLogic.Data.self.clanWarSquads == null || !_sharedLogic.Data.self.clanWarSquads.ContainsKey(warAttackIndex))
                return null;
            var result = new Dictionary<int, SquadModel>();
            foreach (var kvp in _sharedLogic.Data.self.clanWarSquads[warAttackIndex])
            {
                result[kvp.Key] = new SquadModel(_dataCenter.HeroesModel, kvp.Value, kvp.Key);
            }
            return result;
        }

        /// <summary>
        /// Takes the field by ref so the caller's field is nulled as well as the tick disposed.
        /// </summary>
        void DisposeTick(ref ITickEvent evt)
        {
            if (evt != null)
                evt.Dispose();
            evt = null;
        }

        private void ClanOnPerkGradeResearchChanged(PerkGradeResearch perkGradeResearch)
        {
            InitPerkResearchTimer();
        }

        /// <summary>
        /// Without an own clan id nothing is scheduled. Otherwise the single pending collection
        /// tick is replaced by one at lastFactoryTime plus factoryTickTimeout. A null time counts
        /// as 0, so the target is the timeout value itself.
        /// </summary>
        private void OnFactoryTimeChanged(double? time)
        {
            if (OwnClan == null || OwnClan.id == null)
                return;
            DisposeTick(ref _factoryResourcesTick);
            _factoryResourcesTick = _sharedLogic.GlobalTicks.AddAt(
                (time??0) + _sharedLogic.Defs.clan.factoryTickTimeout,
                CollectFactoryResources);
        }

        /// <summary>
        /// Returns the current time minus the last factory time. A null last time counts as 0, so
        /// the result equals the current time. Without a clan it returns 0.
        /// </summary>
        public long GetFactoryTickElapsedTime()
        {
            if (OwnClan != null)
                return _sharedLogic.TimeProvider.GetTime() - (long)OwnClan.lastFactoryTime.GetValueOrDefault();
            return 0;
        }

        /// <summary>
        /// Used both for the initial fill in OnClanChanged and as the ItemChanged handler, so
        /// Resources follows every later change.
        /// </summary>
        private void SetResource(string res, int? value)
        {
            Resources.SetResource(res, value);
        }

        /// <summary>
        /// The timers are stopped before the null check, so they end even when there is no old
        /// clan. The old clan then feeds the statistics event, and the clan battle reports are
        /// dropped.
        /// </summary>
        private void OnClanRemoved(ClanData oldClan, bool kicked)
        {
            DisposeTick(ref _factoryResourcesTick);
            DisposeTick(ref _perkResearchTickEvent);

            if (oldClan == null)
                return;

            ClanLeftEvent removeEvt;
            if (StatisticSystem.TryCreateEvent(out removeEvt))
            {
                removeEvt.FillClanData(oldClan);
                StatisticSystem.SendEvent(removeEvt);
            }

            _dataCenter.BattleReportsManager.RemoveAllClanBattleReports();

            // On the clan screens the player is sent home first, and the alert appears in the
            // callback after returning, whether they were kicked or left.
            if (GameStateTools.IsClan(GameStateManager.GameState) || GameStateTools.IsClanGlobalMap(GameStateManager.GameState))
            {
                GameStateManager.ReturnHome(() => {
                    _guiManager.CloseAllDialogs();
                    _guiManager.ShowAlert((kicked ? "clan_kicked_message" : "clan_left_message").Localize());
                });
            }
            else
            {
                // When dialogs cannot show now, the kick flag is stored and shown on a later state
                // change. Removing the handler before adding it prevents duplicates, and a newer
                // removal overwrites the stored flag.
                if (!CanShowPendingMessages(GameStateManager.GameState))
                {
                    GameStateManager.GameStateChanged -= OnGameStateChanged;
                    GameStateManager.GameStateChanged += OnGameStateChanged;
                    _pendingClanRemovedData = new RemovedClanData(kicked);
                }
                else
                    ShowClanRemovedMessage(kicked);
            }
        }

        /// <summary>
        /// Only a kick produces a dialog. A voluntary leave outside the clan screens shows nothing.
        /// </summary>
        private void ShowClanRemovedMessage(bool kicked)
        {
            if (kicked)
            {
                _guiManager.ShowDialog<SimpleDialog>()
                           .InitOkDialog(
                                "clan_label".Localize(),
                                "clan_kicked_message".Localize(),
                                "close_button".Localize(),
                                false
                           );
            }
        }

        /// <summary>
        /// The event is filled from _sharedLogic.Clan, not from the clanId argument, so it reflects
        /// whatever clan data is current when the event fires.
        /// </summary>
        private void OnClanJoined(string clanId)
        {
            ClanJoinEvent joinEvt;
            if (StatisticSystem.TryCreateEvent(out joinEvt))
            {
                joinEvt.FillClanData(_sharedLogic.Clan);
                StatisticSystem.SendEvent(joinEvt);
            }
        }

        /// <summary>
        /// Two one-shot handlers wait for the outcome. Whichever fires first removes both, so later
        /// clan changes or errors do not reach the callbacks. A null clan removes them without
        /// calling onDone. Both variables are declared as null first so each lambda can refer to
        /// the other.
        /// </summary>
        public void CreateClan(string name, string desc, string announcement, bool open, int minLevel, int minRating, int logo, bool spendReal, Action onDone, Action<string> onError)
        {
            Action<ClanData> onClanChanged = null;
            Action<string> onClanCreateError = null;

            onClanChanged = clan =>
            {
                _sharedLogic.ClanChanged -= onClanChanged;
                _sharedLogic.ClanCreateError -= onClanCreateError;

                if (clan == null)
                    return;

                ClanCreatedEvent createEvt;
                if (StatisticSystem.TryCreateEvent(out createEvt))
                {
                    createEvt.FillClanData(clan);
                    StatisticSystem.SendEvent(createEvt);
                }

                if (onDone != null)
                    onDone();
            };

            onClanCreateError = error =>
            {
                _sharedLogic.ClanChanged -= onClanChanged;
                _sharedLogic.ClanCreateError -= onClanCreateError;
                if (onError != null)
                    onError(error);
            };

            _sharedLogic.ClanChanged += onClanChanged;
            _sharedLogic.ClanCreateError += onClanCreateError;

            _sharedLogic.ServerCommands.CreateClan(name, desc, announcement, open, minLevel, minRating, logo, spendReal, _sharedLogic.SetClanData);

            // Forces the batch out at once instead of waiting for the normal send, so the create
            // result arrives promptly.
            _sharedLogic.SendBatchForce();
        }

        /// <summary>
        /// A statistics event is sent only when the level computed from new experience is above the
        /// baseline. NewLevel is reported as level + 1, and war counts are added only while in a
        /// clan.
        /// </summary>
        void OnDonateExpReached(int? exp)
        {
            var level = _sharedLogic.Queries.ClanDonateExpToLevel(exp ?? 0);

            ClanDonateLevelEvent share;
            if (level > _oldLevel && StatisticSystem.TryCreateEvent(out share))
            {
                if (_sharedLogic.Clan != null)
                {
                    share.WarsCount = _sharedLogic.Clan.warsTotal;
                    share.WinsCount = _sharedLogic.Clan.warsWon;
                }
                share.NewLevel = level + 1;
                StatisticSystem.SendEvent(share);
            }
        }

        /// <summary>
        /// Returns true as soon as any donateable resource has used up its limit. A resource with
        /// no donation record counts as 0 donated. For example, a limit of 1000 with 1000 donated
        /// leaves 0, so the result is true.
        /// </summary>
        public bool DonateLimitReached()
        {
            var donateDef = _sharedLogic.Queries.GetClanDonateLevelDef();
            if (Resources != null)
            {
                foreach (var res in Resources.DonateableResources)
                {
                    var donateResourceAmount = 0;
                    if (_sharedLogic.Data.self.clanDonateResources != null)
                        _sharedLogic.Data.self.clanDonateResources.TryGetValue(res, out donateResourceAmount);
                    var limitRemaining = donateDef.limitResources[res] - donateResourceAmount;
                    if (limitRemaining <= 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Each of these clan actions is one server command passed through ExecuteServerCommand.
        /// The optional callback runs when the task completes.
        /// </summary>
        public void ChangeClan(string desc, string announcement, bool open, int minLevel, int minRating, int logo, Action onDone)
        {
            ExecuteServerCommand(() =>
            {
                return _sharedLogic.ServerCommands.ChangeClan(desc, announcement, open, minLevel, minRating, logo);
            }, onDone);
        }

        public void JoinClan(string clanId, string message, Action onDone)
        {
            ExecuteServerCommand(() =>
            {
                return _sharedLogic.ServerCommands.JoinClan(clanId, message);
            }, onDone);
        }

        public void WithdrawRequest(Action onDone)
        {
            ExecuteServerCommand(() =>
            {
                return _sharedLogic.ServerCommands.WithdrawClanRequest();
            }, onDone);
        }

        /// <summary>
        /// When the player is in the current war, a confirmation appears first. The leave action
        /// hangs on the No callback, which is paired here with the continue label. When the player
        /// is not in the war, they leave at once.
        /// </summary>
        public void LeaveClan(Action onDone)
        {
            Action leaveAction = () =>
            {
                ExecuteServerCommand(() =>
                {
                    return _sharedLogic.ServerCommands.LeaveClan();
                }, onDone);
            };
            ClanWarMember warMember;
            if (_sharedLogic.Clan.war != null && _sharedLogic.Clan.war.members.TryGetValue(_sharedLogic.Data.self.userId, out warMember))
            {
                var leaveConfirmDialog = _guiManager.ShowDialog<SimpleDialog>();
                leaveConfirmDialog.InitYesNoDialog(
                    "clan_edit_leave_confirm_title".Localize(),
                    "clan_edit_deserter_leave_confirm_text".Localize(),
                    "cancel_button".Localize(),
                    "continue_button".Localize()
                );
                leaveConfirmDialog.OnNoCallback += leaveAction;
            }
            else
                leaveAction();
        }

        public void RemoveClan(Action onDone)
        {
            ExecuteServerCommand(() =>
            {
                return _sharedLogic.ServerCommands.RemoveClan();
            }, onDone);
        }

        public void ChangeClanLeader(string userId, Action onDone)
        {
            ExecuteServerCommand(() =>
            {
                return _sharedLogic.ServerCommands.ChangeClanLeader(userId);
            }, onDone);
        }

        public void AcceptClanRequest(string requestId)
        {
            ExecuteServerCommand(() =>
            {
                return _sharedLogic.ServerCommands.AcceptClanRequest(requestId);
            }, null);
        }

        public void RejectClanRequest(string requestId)
        {
            ExecuteServerCommand(() =>
            {
                return _sharedLogic.ServerCommands.RejectClanRequest(requestId);
            }, null);
        }

        public void ChangeRole(string userId, ClanMemberRole role)
        {
            ExecuteServerCommand(() =>
            {
                return _sharedLogic.ServerCommands.ChangeClanMemberRole(userId, role.ToString());
            }, null);
        }

        /// <summary>
        /// After the command completes, ClanMemberRemovalCompleted is dispatched so other listeners
        /// can react.
        /// </summary>
        public void RemoveClanMember(string memberId)
        {
            ExecuteServerCommand(() =>
            {
                return _sharedLogic.ServerCommands.RemoveClanMember(memberId);
            }, () =>
            {
                _eventDispatcher.Dispatch(new ClanMemberRemovalCompleted());
            });
        }

        public void CreateCarrier()
        {
            ExecuteServerCommand(() => {
                return _sharedLogic.ServerCommands.CreateCarrier();
            }, null);
        }

        /// <summary>
        /// Also the callback of the factory tick scheduled in OnFactoryTimeChanged.
        /// </summary>
        public void CollectFactoryResources()
        {
            ExecuteServerCommand(() =>
            {
                return _sharedLogic.ServerCommands.CollectFactoryResources();
            }, null);
        }


        /// <summary>
        /// On completion the speedup top is marked stale, and a warning shows the item name with
        /// the speedup duration formatted from milliseconds. The warning is skipped when the map
        /// item is no longer found.
        /// </summary>
        public void SpeedupClanMapItemState(int mapItemId, double speedupValue, bool freeSpeedup)
        {
            ExecuteServerCommand(() =>
            {
                return _sharedLogic.ServerCommands.SpeedupClanMapItemState(mapItemId, speedupValue, freeSpeedup);
            }, () =>
            {
                _needUpdateSpeedupTop = true;

                var mapItem = _dataCenter.MapModel.GetMapItem(mapItemId);
                if (mapItem == null)
                    return;

                var name = _dataCenter.Defs.mapItems[mapItem.DefId].name.Localize();

                _guiManager.ShowWarning(
                    (freeSpeedup ? "speedup_message_free" : "speedup_message").Localize(name, Converter.MsToFormatedString((long)speedupValue)));
            });
        }

        /// <summary>
        /// The top list is marked stale after completion. onDone is invoked without a null check,
        /// so callers must pass one.
        /// </summary>
        public void DonateResources(Dictionary<string, int> resources, bool spendReal, Action onDone)
        {
            ExecuteServerCommand(() =>
            {
                return _sharedLogic.ServerCommands.DonateResources(resources, spendReal);
            }, () =>
            {
                _needUpdateDonateTop = true;
                onDone();
            });
        }

        public void ResearchPerkPackNextGrade(string treeId, string packId, Action onDone)
        {
            ExecuteServerCommand(() =>
            {
                return _sharedLogic.ServerCommands.ResearchPerkPackNextGrade(treeId, packId);
            }, onDone);
        }

        /// <summary>
        /// The pack title is looked up before the command is sent, while the research still exists.
        /// Without research the name stays null.
        /// </summary>
        public void SpeedupPerkResearch(double speedupValue, bool freeSpeedup, Action onDone)
        {
            string name = null;
            if (_sharedLogic.Clan.perkGradeResearch != null)
            {
                var treeId = _sharedLogic.Clan.perkGradeResearch.treeId;
                var packId = _sharedLogic.Clan.perkGradeResearch.packId;
                name = (string)_dataCenter.Defs.clanPerksTrees[treeId].packs[packId].title.Localize();
            }

            ExecuteServerCommand(() =>
            {
                return _sharedLogic.ServerCommands.SpeedupPerkResearch(speedupValue, freeSpeedup);
            }, () =>
            {
                _guiManager.ShowWarning(
                    (freeSpeedup ? "speedup_message_perk_free" : "speedup_message_perk").Localize(name, Converter.MsToFormatedString((long)speedupValue)));

                if (onDone != null)
                    onDone();
            });
        }

        /// <summary>
        /// Unlike the other wrappers, onDone goes to the server command itself and not to task
        /// completion.
        /// </summary>
        public void UseClanWarRewards(string resType, Action onDone)
        {
            ExecuteServerCommand(() =>
            {
                return _sharedLogic.ServerCommands.UseClanWarReward(resType, onDone);
            }, null);
        }

        /// <summary>
        /// Runs the command at once and attaches onDone to the task's Complete event. The
        /// completion argument is ignored.
        /// </summary>
        private void ExecuteServerCommand(Func<IProcessingTask> command, Action onDone)
        {
            IProcessingTask task = command();

            task.Complete += _ =>
            {
                if (onDone != null)
                    onDone();
            };
        }

        /// <summary>
        /// member stays null when there is no clan or the player is not in its members. In that
        /// case ClanMemberRole.Create receives null.
        /// </summary>
        public ClanMemberRole GetSelfRole()
        {
            ClanMember member = null;
            if (_sharedLogic.Clan != null)
                _sharedLogic.Clan.members.TryGetValue(_sharedLogic.Data.self.userId, out member);
            return ClanMemberRole.Create(member);
        }

        public WarMapRestriction GetSelfMapRestriction()
        {
            return new WarMapRestriction(GetSelfRole(), _sharedLogic.Clan.war);
        }

        /// <summary>
        /// Subscribes to war changes and applies the current war immediately, which also raises
        /// WarStageChanged.
        /// </summary>
        private void InitClanWar()
        {
            if (_sharedLogic.Clan == null)
                return;

            _sharedLogic.Clan.warChanged += OnWarChanged;
            OnWarChanged(_sharedLogic.Clan.war);
        }

        /// <summary>
        /// The old ticker is disposed. A new ticker and stage subscription are created only for a
        /// non-null war. Listeners of WarStageChanged receive null when the war ends or is absent.
        /// </summary>
        private void OnWarChanged(ClanWarData war)
        {
            if (_warTicker != null)
                _warTicker.Dispose();

            if (war != null)
            {
                _warTicker = new ClanWarTicker(war, _sharedLogic);
                SubscribeToClanWar(war);
            }

            var stage = war != null ? war.stage : null;
            OnWarStageChanged(stage);
        }

        private void SubscribeToClanWar(ClanWarData warData)
        {
            warData.stageChanged += OnWarStageChanged;
        }

        private void OnWarStageChanged(ClanWarStage stage)
        {
            if (WarStageChanged != null)
                WarStageChanged(stage);
        }

        /// <summary>
        /// Does nothing when there is no clan or no running research. Otherwise the previous tick
        /// is replaced by one at the research end time.
        /// </summary>
        private void InitPerkResearchTimer()
        {
            if (_sharedLogic.Clan == null || _sharedLogic.Clan.perkGradeResearch == null)
                return;

            DisposeTick(ref _perkResearchTickEvent);
            _perkResearchTickEvent = _scheduler.AddAt(_sharedLogic.Clan.perkGradeResearch.endTime, OnPerkResearchTick);
        }

        /// <summary>
        /// Asks the server to finalize the research, then nulls the handle so
        /// GetPerkResearchTimeLeft reports 0.
        /// </summary>
        private void OnPerkResearchTick()
        {
            ExecuteServerCommand(() =>
            {
                return _sharedLogic.ServerCommands.FinalizeResearchPerkGrade();
            }, null);
            _perkResearchTickEvent = null;
        }

        /// <summary>
        /// Returns the tick's expiry minus the current time. For example, expiry 10000 and now 7000
        /// give 3000. Without a scheduled tick it returns 0.
        /// </summary>
        public long GetPerkResearchTimeLeft()
        {
            if (_perkResearchTickEvent != null)
                return (long)_perkResearchTickEvent.ExpiresAt - _sharedLogic.TimeProvider.GetTime();
            return 0;
        }

        /// <summary>
        /// Prices the given amount against the full research time of the grade being researched and
        /// returns only the real resource part. Without research the cost is 0.
        /// </summary>
        public int GetPerkSpeedupCost(long value)
        {
            if (_sharedLogic.Clan.perkGradeResearch == null)
                return 0;

            var grade = _sharedLogic.Queries.GetClanPerkGrade(_sharedLogic.Clan.perkGradeResearch.treeId, _sharedLogic.Clan.perkGradeResearch.packId, _sharedLogic.Clan.perkGradeResearch.gradeIndex);
            var cost = _sharedLogic.Queries.GetSpeedUpCost(value, grade.researchTime, "clansSpeedups");

            return cost["real"];
        }

        /// <summary>
        /// endTime is the research time remaining, or 0 without research. An option not above it is
        /// a normal option and may be free. An option above it becomes the finishing option,
        /// clamped to the remaining time, if it is the first option or the previous one still fits.
        /// Otherwise it is disabled. For example, values [60000, 300000, 3600000] with 200000 left
        /// give normal, finishing at 200000, and disabled.
        /// </summary>
        public void GetPerkSpeedUpValues(int index, out long speedupValue, out int cost, out bool free, out bool finish, out bool enabled)
        {
            long endTime = 0;
            if (_sharedLogic.Clan.perkGradeResearch != null)
                endTime = (long)_sharedLogic.Clan.perkGradeResearch.endTime - _sharedLogic.TimeProvider.GetTime();
            speedupValue = (long)_sharedLogic.Defs.commonVariables.speedupValues[index];
            enabled = true;
            finish = false;
            free = false;
            if (speedupValue > endTime)
            {
                long last = -1;
                if (index - 1 >= 0)
                    last = (long)_sharedLogic.Defs.commonVariables.speedupValues[index - 1];

                if (last == -1 || last <= endTime)
                {
                    speedupValue = endTime;
                    finish = true;
                }
                else
                    enabled = false;
            }
            else
                free = IsFreeSpeedUpAvailable(index);
            cost = GetPerkSpeedupCost(speedupValue);
        }

        /// <summary>
        /// The values are computed once when the dialog opens, and onYes captures them. A free
        /// speedup asks a plain yes or no question. A paid one opens the speedup dialog with the
        /// cost, or with the finishing text when this option completes the research.
        /// </summary>
        public void SpeedupPerk(int index, Action onSpeedup)
        {
            long speedupValue;
            bool free;
            int cost;
            bool finish, enabled;
            GetPerkSpeedUpValues(index, out speedupValue, out cost, out free, out finish, out enabled);

            var useRes = new PlayerResources();
            useRes.SetResource("real", cost);
            Action onYes = () => SpeedupPerkResearch(speedupValue, free, onSpeedup);

            if (free)
            {
                var dialog = _guiManager.ShowDialog<SimpleDialog>(false, false);
                dialog.InitYesNoDialog("speedup_dialog_title".Localize(),
                    "free_speedup_dialog_text".Localize(Converter.MsToFormatedString(speedupValue)),
                    "yes_button".Localize(), "no_button".Localize());
                dialog.OnYesCallback += onYes;
            }
            else
            {
                LocalizedString desc;
                if (finish)
                    desc = "speedup_dialog_desc_finish".Localize();
                else
                    desc = "speedup_dialog_desc".Localize(useRes["real"], _dataCenter.PlayerModel.GetResource("real"));
                var parameters
                    = new SpeedupDialogParameters("speedup_dialog_title".Localize(), desc, useRes, onYes);
                SpeedupDialog.Show(_guiManager, parameters);
            }
        }

        /// <summary>
        /// Returns 0 when the array is missing or too short for the index.
        /// </summary>
        public int FreeSpeedUpCount(int speedUpIndex)
        {
            var freeSpeedups = OwnClan.freeSpeedUps;
            return freeSpeedups != null && freeSpeedups.Length > speedUpIndex ?
                freeSpeedups[speedUpIndex] : 0;
        }

        /// <summary>
        /// Requires both a free speedup left at this index and a role allowed to edit carrier
        /// items.
        /// </summary>
        public bool IsFreeSpeedUpAvailable(int speedUpIndex)
        {
            return FreeSpeedUpCount(speedUpIndex) > 0 && GetSelfRole().CanEditCarrierItems();
        }

        /// <summary>
        /// Reads the clan data directly instead of Resources. A null or unknown name gives 0.
        /// </summary>
        public int GetResource(string resourceName)
        {
            if (resourceName == null || !_sharedLogic.Clan.resources.ContainsKey(resourceName))
                return 0;
            return _sharedLogic.Clan.resources[resourceName];
        }

        /// <summary>
        /// Counts level definitions in order until one needs more experience than given. For
        /// example, thresholds [0, 100, 300] with exp 150 give 2.
        /// </summary>
        public int GetLevel(int exp)
        {
            int clanLevel = 0;
            foreach (var def in _sharedLogic.Defs.clanLevels)
            {
                if (exp < def.exp)
                    break;
                clanLevel++;
            }
            return clanLevel;
        }

        /// <summary>
        /// Returns -1 without a clan, and otherwise the level for the clan's experience.
        /// </summary>
        public int GetCurrentLevel()
        {
            if (_sharedLogic.Clan == null)
                return -1;
            return GetLevel(_sharedLogic.Clan.exp);
        }

        void ClanOnExpChanged(int exp)
        {
            if (OnExpChanged != null)
                OnExpChanged(exp);
        }

        /// <summary>
        /// True only if a dock level entry exists and is not negative.
        /// </summary>
        public bool HasDock()
        {
            return _sharedLogic.Data.self.levels.ContainsKey("dock") && _sharedLogic.Data.self.levels["dock"] >= 0;
        }

        /// <summary>
        /// Returns false if adding any resource would exceed its capacity. A total exactly equal to
        /// capacity still passes.
        /// </summary>
        public bool CanPassResourcesLimits(PlayerResources resourcesToAdd)
        {
            foreach (var resource in resourcesToAdd)
            {
                var capacity = _dataCenter.ClanManager.GetResourceCapacity(resource.Key);
                var totalResource = Resources[resource.Key] + resource.Value;

                if (totalResource > capacity)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Counts reaching capacity exactly as full, unlike the strict check above. For example,
        /// capacity 1000, 900 stored and 100 added give true.
        /// </summary>
        public bool IsStorageFilledForTribute(string resType, int value)
        {
            long capacity = _dataCenter.ClanManager.GetResourceCapacity(resType);
            return GetResource(resType) + value >= capacity;
        }

        public bool IsResourcesEnough(PlayerResources requireResources, out PlayerResources deficitResources)
        {
            return Resources.IsEnough(requireResources, out deficitResources);
        }

        /// <summary>
        /// A pack that was never researched has index -1, so grade 0 comes next. Past the last
        /// grade the result is null.
        /// </summary>
        public ClanPerkGradeDef GetNextGradeDef(string treeId, string packId)
        {
            var gradeIndex = GetGradeIndex(treeId, packId);
            var perkTrees = _sharedLogic.Defs.clanPerksTrees[treeId];
            var pack = perkTrees.packs[packId];
            ClanPerkGradeDef result = null;
            if (gradeIndex + 1 < pack.grades.Length)
                result = pack.grades[gradeIndex + 1];
            return result;
        }

        /// <summary>
        /// Returns -1 when the player has no perk trees, no such tree, or no such pack in it.
        /// </summary>
        public int GetGradeIndex(string treeId, string packId)
        {
            int gradeIndex = -1;
            Dictionary<string, int> trees = null;
            if (_sharedLogic.Data.self.clanPerksTrees != null && _sharedLogic.Data.self.clanPerksTrees.ContainsKey(treeId))
                trees = _sharedLogic.Data.self.clanPerksTrees[treeId];
            else
                return gradeIndex;
            if (trees.ContainsKey(packId))
                gradeIndex = trees[packId];
            return gradeIndex;
        }

        /// <summary>
        /// The order of these stages decides which stage durations still count toward the war's
        /// remaining time.
        /// </summary>
        public static readonly List<string> WAR_STAGES = new List<string> { "firstPeriod", "secondPeriod" };

        /// <summary>
        /// Watches one war member's current battle and asks the server to finish it at its end
        /// time. Each battle change replaces the pending tick, and a null battle leaves none.
        /// </summary>
        private class ClanWarMemberBattleTicker : IDisposable
        {
            private readonly ClanWarMember _member;
            private readonly ISharedLogic _logic;
            private ITickEvent _tick;

            public ClanWarMemberBattleTicker(ClanWarMember member, ISharedLogic logic)
            {
                _member = member;
                _logic = logic;
                _member.currentBattleChanged += OnCurrentBattleEndTimeChanged;
                OnCurrentBattleEndTimeChanged(_member.currentBattle);
            }

            private void OnCurrentBattleEndTimeChanged(ClanWarMemberCurrentBattleData battle)
            {
                DisposeTick();
                if (battle != null)
                    _tick = _logic.GlobalTicks.AddAt(battle.endTime, FinishBattle);
            }

            private void FinishBattle()
            {
                DisposeTick();
                _logic.ServerCommands.FinishIncompleteClanWarBattle(_member.userId);
            }

            private void DisposeTick()
            {
                if (_tick != null)
                {
                    _tick.Dispose();
                    _tick = null;
                }
            }

            public void Dispose()
            {
                _member.currentBattleChanged -= OnCurrentBattleEndTimeChanged;
                DisposeTick();
            }
        }

        /// <summary>
        /// One instance per war. It creates a battle ticker for each member present at construction
        /// and schedules TickClanWar at the end of each stage. Dispose removes the stage tick, the
        /// member tickers and the stage handler.
        /// </summary>
        private class ClanWarTicker : IDisposable
        {
            private readonly ClanWarData _war;
            private readonly ISharedLogic _logic;
            private readonly List<ClanWarMemberBattleTicker> _memberBattleTickers;
            private ITickEvent _tick;

            public ClanWarTicker(ClanWarData war, ISharedLogic logic)
            {
                _war = war;
                _logic = logic;

                _memberBattleTickers = new List<ClanWarMemberBattleTicker>();
                foreach (var member in _war.members.Values)
                {
                    _memberBattleTickers.Add(new ClanWarMemberBattleTicker(member, _logic));
                }

                war.stageChanged += OnStageEndTimeChanged;
                OnStageEndTimeChanged(war.stage);
            }

            private void OnStageEndTimeChanged(ClanWarStage stage)
            {
                if (_tick != null)
                    _tick.Dispose();
                _tick = _logic.GlobalTicks.AddAt(stage.endTime, () => { _logic.ServerCommands.TickClanWar(); });
            }

            public void Dispose()
            {
                if (_tick != null)
                    _tick.Dispose();

                if (_memberBattleTickers != null)
                {
                    foreach (var ticker in _memberBattleTickers)
                        ticker.Dispose();
                    _memberBattleTickers.Clear();
                }

                _war.stageChanged -= OnStageEndTimeChanged;
            }
        }

        /// <summary>
        /// Keeps one tick at the earliest of the finding-enemy time, the received invitation expiry
        /// and the sent invitation expiry. For example, 5000, 3000 and none give 3000. When none of
        /// them is set, no tick is scheduled.
        /// </summary>
        private class MatchmakingTicker : IDisposable
        {
            private ClanData _clan;
            private ISharedLogic _logic;
            private ITickEvent _tick;

            public MatchmakingTicker(ClanData clan, ISharedLogic logic)
            {
                _clan = clan;
                _logic = logic;
                UpdateTick();
                _clan.findingEnemyChanged += OnFindingEnemyChanged;
                _clan.warInvitationChanged += OnInvitationChanged;
                _clan.sentWarInvitationChanged += OnInvitationChanged;
            }

            private void OnInvitationChanged(ClanWarInvitation invitation)
            {
                UpdateTick();
            }

            private void OnFindingEnemyChanged(double? findingEnemy)
            {
                UpdateTick();
            }

            private void UpdateTick()
            {
                if (_tick != null)
                    _tick.Dispose();

                double? time = _clan.findingEnemy;
                if (_clan.warInvitation != null)
                {
                    if (!time.HasValue || (time.HasValue && time.Value > _clan.warInvitation.expireTime))
                        time = _clan.warInvitation.expireTime;
                }
                if (_clan.sentWarInvitation != null)
                {
                    if (!time.HasValue || (time.HasValue && time.Value > _clan.sentWarInvitation.expireTime))
                        time = _clan.sentWarInvitation.expireTime;
                }

                if (time.HasValue)
                {
                    _tick = _logic.GlobalTicks.AddAt(time.Value, () => { _logic.ServerCommands.TickMatchmaking(); });
                }
            }

            public void Dispose()
            {
                if (_tick != null)
                    _tick.Dispose();
                _clan.findingEnemyChanged -= OnFindingEnemyChanged;
                _clan.warInvitationChanged -= OnInvitationChanged;
                _clan.sentWarInvitationChanged -= OnInvitationChanged;
            }
        }

        /// <summary>
        /// Set on clan change and after donations or speedups. Read and cleared through the Consume
        /// methods below.
        /// </summary>
        public bool _needUpdateDonateTop = true;
        public bool _needUpdateSpeedupTop = true;

        /// <summary>
        /// Returns the flag and resets it, so only the first caller after a change sees true.
        /// </summary>
        public bool ConsumeNeedUpdateDonateTop()
        {
            var result = _needUpdateDonateTop;
            _needUpdateDonateTop = false;
            return result;
        }

        public bool ConsumeNeedUpdateSpeedupTop()
        {
            var result = _needUpdateSpeedupTop;
            _needUpdateSpeedupTop = false;
            return result;
        }

        /// <summary>
        /// Refuses the change while a received invitation has not expired, while the finding-enemy
        /// time is still in the future, or while a sent invitation has not expired. In that case it
        /// shows an error dialog and returns false.
        /// </summary>
        public bool CheckCanChangeSkipWarState()
        {
            long currentTime = _sharedLogic.TimeProvider.GetTime();
            bool selfCanceled = _sharedLogic.Clan != null &&
                _sharedLogic.Clan.warInvitation != null &&
                currentTime < _sharedLogic.Clan.warInvitation.expireTime;
            var sentMatchmakingConfirmationNotExpired = _sharedLogic.Clan.findingEnemy.HasValue && (currentTime < _sharedLogic.Clan.findingEnemy) ||
                _sharedLogic.Clan != null && _sharedLogic.Clan.sentWarInvitation != null &&
                currentTime < _sharedLogic.Clan.sentWarInvitation.expireTime;

            if (selfCanceled || sentMatchmakingConfirmationNotExpired)
            {
                var infoDialog = _guiManager.ShowDialog<SimpleDialog>();
                infoDialog.InitOkDialog(
                    "error_title".Localize(),
                    "abort_change_skip_war".Localize(),
                    "ok_button".Localize(),
                    false
                );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds the current stage's remaining time to the durations of every later stage. For
        /// example, a firstPeriod ending in 1000 plus a secondPeriod of 5000 gives 6000. An unknown
        /// stage id gives index -1, so every listed stage duration is added.
        /// </summary>
        public long GetWarEndTimeLeft()
        {
            long timeLeft = 0;
            timeLeft += (long)_sharedLogic.Clan.war.stage.endTime - _sharedLogic.TimeProvider.GetTime();

            var stage = _sharedLogic.Clan.war.stage;
            var stageIndex = ClanManager.WAR_STAGES.IndexOf(stage.id);

            for (int i = stageIndex + 1; i < ClanManager.WAR_STAGES.Count; i++)
                timeLeft += (long)_sharedLogic.Defs.clanWar.stageDurations[ClanManager.WAR_STAGES[i]];

            return timeLeft;
        }

        /// <summary>
        /// Returns null when the clan has no unused reward. Otherwise it returns a new
        /// ClanResources built from it.
        /// </summary>
        public ClanResources GetClanWarUnusedResources()
        {
            if (_sharedLogic.Clan.unusedReward != null)
            {
                return ClanResources.Create(_sharedLogic.Clan.unusedReward);
            }
            return null;
        }

        public long GetResourceCapacity(string resourceType)
        {
            return _limitCalculator.GetResourceCapacity(resourceType);
        }

        /// <summary>
        /// Stores the target clan and recomputes capacities so later GetResourceCapacity calls
        /// reflect it.
        /// </summary>
        public void InitTargetClanData(ClanDataBase data)
        {
            TargetClanDataBase = data;
            _limitCalculator.UpdateResourcesCapacity();
        }

        /// <summary>
        /// Returns an empty dictionary when no target or trees exist. Otherwise it builds a new
        /// outer dictionary that reuses the inner per-tree dictionaries.
        /// </summary>
        public Dictionary<string, Dictionary<string, int>> GetClanPerksTrees()
        {
            if (TargetClanDataBase == null || TargetClanDataBase.perksTrees == null)
                return new Dictionary<string, Dictionary<string, int>>();
            return TargetClanDataBase.perksTrees.Select(kvp => new KeyValuePair<string, Dictionary<string, int>>(kvp.Key, kvp.Value))
                .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        }

        /// <summary>
        /// Prices count times the factory tick timeout, using that same amount for both arguments
        /// of GetSpeedUpCost. The real cost is then scaled by the factory level multiplier and
        /// truncated. For example, 2 times 3600 gives 7200, and a real cost of 50 with a multiplier
        /// of 1.5 gives 75.
        /// </summary>
        public PlayerResources GetFactoryAmmoSpeedUpCost(int speedUpCount)
        {
            var seconds = (int)(speedUpCount * _sharedLogic.Defs.clan.factoryTickTimeout);
            var costResources = _sharedLogic.Queries.GetSpeedUpCost(seconds, seconds, "clansSpeedups");
            var costPlayerResources = PlayerResources.Create(costResources);
            var multiplier = ((ClanFactoryLevelDef)_sharedLogic.Defs.mapItems[FactoryDefId].levels[ClanFactoryLevel]).speedUpCostMultiplier;
            costPlayerResources.SetResource("real",
                (int)(costPlayerResources["real"] * multiplier));
            return costPlayerResources;
        }

        /// <summary>
        /// What the clan factory makes per hour at its level, by resource.
        /// </summary>
        public Dictionary<string, int> GetFactoryAmmoRate()
        {
            // Returns a copy so callers can change it without touching the level definition.
            var levelDef = (ClanFactoryLevelDef)_sharedLogic.Defs.mapItems[FactoryDefId].levels[ClanFactoryLevel];
            return new Dictionary<string, int>(levelDef.rate);
        }

        /// <summary>
        /// Sends the factory item id, which is -1 when there is no clan map.
        /// </summary>
        public void SpeedUpFactoryAmmoWithoutOverhead(int count)
        {
            _sharedLogic.ServerCommands.SpeedUpFactoryWithoutOverhead(ClanFactoryItemId, count);
        }

        /// <summary>
        /// Both helpers fall back to -1 when no factory item is found through the clan map.
        /// </summary>
        private int ClanFactoryLevel
        {
            get { return ClanFactoryItem?.level ?? -1; }
        }

        private int ClanFactoryItemId
        {
            get { return ClanFactoryItem?.itemId ?? -1; }
        }

        /// <summary>
        /// Returns null without a clan or map. LINQ First throws when the map has no item with the
        /// factory defId.
        /// </summary>
        private MapItem ClanFactoryItem
        {
            get
            {
                if (_sharedLogic.Clan != null && _sharedLogic.Clan.map != null)
                {
                    return _sharedLogic.Clan.map.items.Values.First(item=>item.defId == FactoryDefId);
                }
                return null;
            }
        }

        /// <summary>
        /// The model receives the shared container before its attack index is set.
        /// </summary>
        private ClanWarSquadsModel CreateSquadsModel(int attackIndex)
        {
            var model = new ClanWarSquadsModel();
            _sharedLogic.ShareContainer(model);
            model.SetAttackIndex(attackIndex);
            return model;
        }

        /// <summary>
        /// Throws IndexOutOfRangeException when InRange rejects the index against 0 and
        /// maxAttacksCount - 1. Otherwise it returns the cached model, creating it on first use.
        /// </summary>
        public ClanWarSquadsModel GetSquadsModel(int attackIndex)
        {
            var maxIndex = _sharedLogic.Defs.clanWar.maxAttacksCount;
            if (!attackIndex.InRange(0, maxIndex - 1))
            {
                throw new IndexOutOfRangeException("Invalid index value: " + attackIndex);
            }

            ClanWarSquadsModel model;

            if (!squads.ContainsKey(attackIndex))
            {
                model = squads[attackIndex] = CreateSquadsModel(attackIndex);

            }
            else
            {
                model = squads[attackIndex];
            }

            return model;
        }

        /// <summary>
        /// Walks every attack index through GetSquadsModel, so enumerating it creates any missing
        /// model. Enumeration is deferred until the caller iterates.
        /// </summary>
        private IEnumerable<ClanWarSquadsModel> GetSquadsModels()
        {
            var maxIndex = _sharedLogic.Defs.clanWar.maxAttacksCount;
            return Enumerable.Range(0, maxIndex).Select(GetSquadsModel);
        }

        /// <summary>
        /// These methods join heroes across all attack models without removing duplicates.
        /// </summary>
        public IEnumerable<int> GetAllHeroes()
        {
            return GetSquadsModels().SelectMany(model => model.GetHeroes());
        }

        public IEnumerable<int> GetUsedHeroes()
        {
            return GetSquadsModels().SelectMany(model => model.GetUsedHeroes());
        }

        public IEnumerable<int> GetSelectedHeroes()
        {
            return GetSquadsModels().SelectMany(model => model.GetSelectedHeroes());
        }
    }
}
