/*
 * Mirrors the player's NPC chain events on the client. It watches the player data for chains,
 * their rewards and their scores, builds one squad model and one recovery pack model per chain
 * slot, and re-raises data changes as its own events. OnDataInited binds each collection directly
 * when it already exists, or waits for it through the owner's matching "Changed" event while it is
 * still null. Clear removes those subscriptions and disposes the child models, and a switch of the
 * player data runs Clear and then OnDataInited again. Two timers drive chain updates and the inbox
 * announcement. The remaining members are thin queries and commands over Logic.Defs and
 * Logic.Queries.NpcChain, and several of them work on the slot in LastOpenedNpcChainEventId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Log;
using Rambo.ServcieContainer;
using Rambo.Server;
using Rambo.Statistic.Events;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Models
{
    public class NpcChainsModel : ModelBase
    {
        /// <summary>
        /// Key shared by the consumable definition lookup and the player's consumable counts below.
        /// </summary>
        private const string NightmareConsumableId = "nightmareConsumable";
 
        /// <summary>
        /// Timer that calls UpdateNpcChains at the next chain start. HandleEventUpdateTick sets it,
        /// and UpdateTicks and OnDispose dispose it.
        /// </summary>
        private ITickEvent _startChainsTick;
        /// <summary>
        /// Timer that runs UpdateInboxMessage again when the next announcement window opens.
        /// </summary>
        private ITickEvent _postInboxTick;
        /// <summary>
        /// Set from outside this class. GetLastOpenedNpcChainSlotSquadModel, the GetChainCell*
        /// methods, GetMapItemStatModifier and StreakMilestoneAvailable read it instead of taking a
        /// slot parameter, so it must hold a valid slot id before they are called.
        /// </summary>
        public string LastOpenedNpcChainEventId;

        /// <summary>
        /// Created in OnContainerSet. It flattens a TroopBuffer into nested string dictionaries for
        /// the hire cost, hire and staffing calls.
        /// </summary>
        private TroopBufferConverter _troopBufferConverter;

        /// <summary>
        /// Keyed by chain slot id. InitChainModels rebuilds it, OnNpcChainsItemChanged keeps it in
        /// step, and it is null after Clear until the chains are bound again.
        /// </summary>
        public Dictionary<string, NpcChainSquadModel> Squads { get; private set; }
        public Dictionary<string, NpcChainRecoveryPackModel> RecoveryPacks { get; private set; }
        /// <summary>
        /// Holds the exact ChainEvent instance each slot is subscribed to. The stateChanged handler
        /// can then be detached from that same object when the slot is replaced or removed.
        /// </summary>
        public Dictionary<string, ChainEvent> ChainData { get; private set; }

        /// <summary>
        /// Carries the slot id and its new squad model, or null as the model when the slot's chain
        /// was removed.
        /// </summary>
        public event Action<string, NpcChainSquadModel> NpcChainChanged;
        public event Action<string, int> ScorePointsChanged; 
        public event Action NpcChainStateChanged;
        /// <summary>
        /// The int is the reward's key in the player's reward dictionary.
        /// </summary>
        public event Action<int, NpcChainEventReward> NpcChainRewardAdded;
        
        public HeroBoostConsumableDef NightmareConsumableDef 
        { 
            get { return Logic.Defs.heroBoostConsumables[NightmareConsumableId]; }
        }

        public int NightmareConsumablesCount
        {
            get
            {
                var consumables = Logic.Data.self.heroBoostConsumables;
                // A player with no entry for the key counts as holding 0.
                return consumables.ContainsKey(NightmareConsumableId) ? consumables[NightmareConsumableId] : 0;
            }
        }

        public bool IsNightmareConsumableAbsent
        {
            get
            {
                return Logic.Queries.NpcChain.IsNightmareConsumablesAbsent();
            }
        }

        /// <summary>
        /// The spawn subscription lives as long as the model and is removed in OnDispose.
        /// </summary>
        public override void OnContainerSet()
        {
            base.OnContainerSet();
            _troopBufferConverter = new SimplifiedTroopBufferConverter();
            Logic.ChainEventSpawned += SendSpawnEvent;
        }

        /// <summary>
        /// Each of the three collections is bound at once if present. Otherwise a handler on the
        /// owner's change event binds it when it arrives, and that handler is removed again by
        /// Clear.
        /// </summary>
        protected override void OnDataInited(GameData gameData)
        {
            if (gameData.self.npcChains != null)
            {
                InitChainModels();
            }
            else
            {
                gameData.self.npcChainsChanged += OnNpcChainsChanged;
            }
            
            if (gameData.self.npcChainRewards != null)
            {
                InitRewards(gameData.self.npcChainRewards);
            }
            else
            {
                gameData.self.npcChainRewardsChanged += InitRewards;
            }

            if (gameData.self.npcChainScores != null)
            {
                InitScores(gameData.self.npcChainScores);
            }
            else
            {
                gameData.self.npcChainScoresChanged += InitScores;
            }

            // Schedules the next chain start timer, then checks at once whether an announcement is
            // due.
            UpdateTicks();
            UpdateInboxMessage();

            // The player's data comes anew (self) with each switch back to his own map: the chains,
            // their rewards and scores are taken again from it.
            gameData.selfChanged -= OnSelfChanged;
            // The removal just above leaves exactly one handler, even though OnSelfChanged runs
            // this method again.
            gameData.selfChanged += OnSelfChanged;
        }

        /// <summary>
        /// Disposes the child models and drops all data subscriptions, then repeats the full
        /// binding, including the timer and the inbox check.
        /// </summary>
        private void OnSelfChanged(PlayerData self)
        {
            Clear();
            OnDataInited(Logic.Data);
        }

        /// <summary>
        /// Returns 0 when the event has no restrictions or no player-level restriction.
        /// </summary>
        public int GetMinLevel(string chainId)
        {
            var parameters = GetEventParameters(chainId);
            var restrictions = parameters.restrictions;
            return restrictions == null || restrictions.playerLevel == null ? 0 : restrictions.playerLevel.minLevel;
        }

        public EventParameters GetEventParameters(string chainId)
        {
            // Two lookups: the slot id gives the chain entry, whose eventId then selects the event
            // parameters.
            return Logic.Defs.events[Logic.Defs.npcChains.events[chainId].eventId];
        }
        
        public EventParameters GetEventParametersByEventId(string eventId)
        {
            return Logic.Defs.events[eventId];
        }

        private double GetActivityStartTime(EventParameters eventParameters)
        {
            return Logic.Queries.GetActivityStartTime(eventParameters.activityId);
        }

        private double GetActivityDuration(EventParameters eventParameters)
        {
            return Logic.Queries.GetActivityDuration(eventParameters.activityId);
        }

        /// <summary>
        /// Subscribing to ItemChanged means scores added or replaced later also get a points
        /// handler, not only the ones present now.
        /// </summary>
        private void InitScores(DispatchingDictionary<string, NpcChainScore, NpcChainScore> npcChainScores)
        {
            if (npcChainScores == null)
                return;
            
            npcChainScores.ItemChanged += InitScore;

            foreach (string key in npcChainScores.Keys)
            {
                InitScore(key, npcChainScores[key]);
            }
        }
        
        private void InitScore(string slotId, NpcChainScore score)
        {
            if (score == null)
                return;
            
            // The lambda captures slotId, so each points change is reported together with the slot
            // it belongs to.
            score.pointsChanged += (int points) =>
            {
                if (ScorePointsChanged != null)
                {
                    ScorePointsChanged(slotId, points);
                }
            };
        }

        /// <summary>
        /// Replays every reward already present to current listeners, then forwards later changes
        /// through RewardChanged.
        /// </summary>
        private void InitRewards(DispatchingDictionary<int, NpcChainEventReward, NpcChainEventReward> rewards)
        {
            if (rewards == null)
            {
                return;
            }
            
            rewards.ItemChanged += RewardChanged;
            foreach (var reward in rewards)
            {
                if (NpcChainRewardAdded != null)
                {
                    NpcChainRewardAdded(reward.Key, reward.Value);
                }
            }
        }

        /// <summary>
        /// Null items are not forwarded, so listeners only see rewards that exist.
        /// </summary>
        private void RewardChanged(int i, NpcChainEventReward reward)
        {
            if (reward == null)
                return;
            
            if (NpcChainRewardAdded != null)
            {
                NpcChainRewardAdded(i, reward);
            }
        }

        /// <summary>
        /// Gives "regular" when the event has a regular start schedule and "explicit" otherwise.
        /// SendSpawnEvent puts this value into the statistics quest id.
        /// </summary>
        public string GetEvenTypeForStat(string chainId)
        {
            return GetEventParameters(chainId).startType.regular != null ? "regular" : "explicit";
        }

        /// <summary>
        /// The callback runs once the command completes and reschedules the start timer and the
        /// inbox check. SendBatch sends the queued commands.
        /// </summary>
        public void UpdateNpcChains()
        {
            Logic.Commands.UpdateNpcChains(() =>
            {
                UpdateTicks();
                UpdateInboxMessage();
            });
            Logic.SendBatch();
        }

        /// <summary>
        /// Chains without an enabled regular schedule are skipped. The first remaining chain ends
        /// the method: if the inbox already holds a message under its slot id nothing happens,
        /// otherwise the method either posts the announcement or schedules itself for later.
        /// </summary>
        private void UpdateInboxMessage()
        {
            var time = Logic.TimeProvider.GetTime();
            foreach (var npcChainEntity in Logic.Defs.npcChains.events)
            {
                var eventParameters = GetEventParametersByEventId(npcChainEntity.Value.eventId);
                if (eventParameters.startType.regular == null || !eventParameters.startType.regular.enabled)
                    continue;

                var startTime = eventParameters.startType.regular;
                InboxMessage message = null;
                if (Logic.Data.self.inboxMessages != null && Logic.Data.self.inboxMessages.ContainsKey(npcChainEntity.Key))
                {
                     message = Logic.Data.self.inboxMessages[npcChainEntity.Key];
                }
                if (message != null)
                    return;
                    
                // A missing time zone offset counts as 0.
                var tzOffset = Logic.Data.self.tzOffset ?? 0.0;
                var currentPeriod = Logic.Queries.GetPeriodNumber(time, tzOffset, startTime.offset, startTime.period);
                var currentPeriodStartTime = Logic.Queries.GetPeriodStartTime(currentPeriod, tzOffset, startTime.offset, startTime.period);
                
                var currentPeriodDuration = GetActivityDuration(eventParameters);
                var currentPeriodFinishTime = currentPeriodStartTime + currentPeriodDuration;
                // A window opens announcementPeriod before a period starts and closes when the
                // activity ends. With a start of 1000, a duration of 300 and an announcementPeriod
                // of 200, the window is 800 to 1300. With a period of 5000, the next window is
                // 5800 to 6300.
                var currentPeriodAnnouncementStart = currentPeriodStartTime - Logic.Defs.npcChains.misc.announcementPeriod;
                
                var nextPeriodStartNextPeriodStartTime = currentPeriodStartTime + startTime.period;
                var nextPeriodFinishTime = nextPeriodStartNextPeriodStartTime + currentPeriodDuration;
                var nextPeriodAnnouncementStart = nextPeriodStartNextPeriodStartTime - Logic.Defs.npcChains.misc.announcementPeriod;

                // Both comparisons are strict, so a time exactly on a window edge does not count
                // as inside it.
                var announcementIsNow = (time > currentPeriodAnnouncementStart && time < currentPeriodFinishTime) ||
                                        (time > nextPeriodAnnouncementStart && time < nextPeriodFinishTime);

                if (announcementIsNow)
                {
                    Logic.Commands.PostNpcChainInboxMessage();
                }
                else
                {
                    DisposeTick(ref _postInboxTick);
                    // Outside both windows, the method runs again when the next period's
                    // announcement window opens, replacing any earlier pending timer.
                    _postInboxTick = Logic.GlobalTicks.AddAt(nextPeriodAnnouncementStart, UpdateInboxMessage);
                }
                
                return;
            }
        }
        
        /// <summary>
        /// A regular event gives its current or next occurrence, an explicit event gives its
        /// activity start, and an event with neither start type gives 0.
        /// </summary>
        public double GetEventStartTime(string npcChainSlotId)
        {
            var eventParameters = GetEventParameters(npcChainSlotId);
            var chainEventDef = Logic.Defs.npcChains.events[npcChainSlotId];
            var startTime = 0.0;
            if (eventParameters.startType.regular != null)
            {
                startTime = GetRegularEventStartTime(chainEventDef);
            }
            else if (eventParameters.startType.@explicit != null)
            {
                startTime = GetActivityStartTime(eventParameters);
            }

            return startTime;
        }

        /// <summary>
        /// Returns -1 for a null definition. It takes the start of the period that contains now. If
        /// now is not within start to start plus duration, it moves one period ahead. For example,
        /// with a start of 1000, a duration of 3600000, a period of 86400000 and now at 5000000, it
        /// returns 86401000.
        /// </summary>
        private double GetRegularEventStartTime(NpcChainEntity regularChainDef)
        {
            if (regularChainDef == null)
                return -1;
                
            var now = Logic.TimeProvider.GetTime();
            var eventParameters = GetEventParametersByEventId(regularChainDef.eventId);
            var periodNumber = Logic.Queries.GetPeriodNumber(now, Logic.Data.self.tzOffset ?? 0, eventParameters.startType.regular.offset, eventParameters.startType.regular.period);
            var eventStart = Logic.Queries.GetPeriodStartTime(periodNumber, Logic.Data.self.tzOffset ?? 0, eventParameters.startType.regular.offset, eventParameters.startType.regular.period);
            var isNowEvent = eventStart <= now && now <= eventStart + GetActivityDuration(eventParameters);
            if (!isNowEvent)
            {
                eventStart += eventParameters.startType.regular.period;
            }
            
            return eventStart;
        }

        public double GetFinishTime(string chainId)
        {
            return Logic.Queries.NpcChain.GetEventFinishTime(chainId);
        }

        /// <summary>
        /// Collects the start times of regular, enabled chains that are not yet in the player's
        /// chains, and schedules the start timer at the earliest of them. Min needs at least one
        /// such time, and an empty list makes it throw InvalidOperationException.
        /// </summary>
        private void UpdateRegularEvents()
        {
            var startingEvents = new List<double >();

            foreach (var npcChain in Logic.Defs.npcChains.events)
            {
                var eventParameters = GetEventParametersByEventId(npcChain.Value.eventId);
                if (eventParameters.startType.regular == null || !eventParameters.startType.regular.enabled)
                    continue;

                if (Logic.Data.self.npcChains == null || Logic.Data.self.npcChains.ContainsKey(npcChain.Key))
                    continue;

                startingEvents.Add(GetRegularEventStartTime(npcChain.Value));
            }

            HandleEventUpdateTick(startingEvents.Min());
        }

        /// <summary>
        /// Drops any pending start timer first. A new one is scheduled only when the query returns
        /// a time, so a null result leaves no timer.
        /// </summary>
        private void UpdateTicks()
        {
            DisposeTick(ref _startChainsTick);

            var chainStartTime = Logic.Queries.NpcChain.GetNextChainStartTime(Logic.TimeProvider.GetTime());

            if (chainStartTime != null)
            {
                HandleEventUpdateTick(chainStartTime.Value);
            }
        }

        private void HandleEventUpdateTick(double updateTime)
        {
            // Divides the delay by 3600000, so with millisecond times the log shows hours.
            Debug.Log("Add update/start npc chain event in " + (updateTime - Logic.TimeProvider.GetTime()) / 3600000.0);
            // The field is overwritten here, so callers dispose any previous timer first, as
            // UpdateTicks does.
            _startChainsTick = Logic.GlobalTicks.AddAt(updateTime, UpdateNpcChains);
        }

        private void OnNpcChainsChanged(Dictionary<string, ChainEvent> chains)
        {
            // A full replacement of the chains rebuilds every child model. Clear also drops all
            // data subscriptions, so those for rewards and scores are restored afterwards.
            Clear();
            InitChainModels();

            // Only the item handlers are reattached, not the replay in InitRewards and InitScores.
            // Existing rewards are not raised again, and existing score objects keep the points
            // handlers they got earlier.
            if (Logic.Data.self.npcChainRewards != null)
                Logic.Data.self.npcChainRewards.ItemChanged += RewardChanged;
            else
                Logic.Data.self.npcChainRewardsChanged += InitRewards;

            if (Logic.Data.self.npcChainScores != null)
                Logic.Data.self.npcChainScores.ItemChanged += InitScore;
            else
                Logic.Data.self.npcChainScoresChanged += InitScores;
        }

        /// <summary>
        /// Requires the player's chains to be non-null. Squads and RecoveryPacks are always
        /// rebuilt, while ChainData is kept if present and only re-bound for slots whose object is
        /// new or different by !=.
        /// </summary>
        private void InitChainModels()
        {
            Logic.Data.self.npcChains.ItemChanged += OnNpcChainsItemChanged;
            Squads = new Dictionary<string, NpcChainSquadModel>();
            RecoveryPacks = new Dictionary<string, NpcChainRecoveryPackModel>();
            if (ChainData == null)
            {
                ChainData = new Dictionary<string, ChainEvent>();
            }
            
            foreach (var chain in Logic.Data.self.npcChains)
            {
                var squadModel = CreateChildModel<NpcChainSquadModel>();
                squadModel.SetChainId(chain.Key);
                Squads[chain.Key] = squadModel;
                RecoveryPacks[chain.Key] = new NpcChainRecoveryPackModel(chain.Key, Logic);
               
                var isChainStateChanged = !ChainData.ContainsKey(chain.Key) || ChainData[chain.Key] != Logic.Data.self.npcChains[chain.Key];
                if (isChainStateChanged)
                {
                    InitChainData(chain.Key, chain.Value);
                }
            }
        }

        /// <summary>
        /// Detaching from the stored object first keeps one handler per slot, even when the same
        /// object is stored again.
        /// </summary>
        private void InitChainData(string npcChainSlotId, ChainEvent chainEvent)
        {
            if (ChainData.ContainsKey(npcChainSlotId))
            {
                ChainData[npcChainSlotId].stateChanged -= OnChainStateChanged;
            }
            
            ChainData[npcChainSlotId] = chainEvent;
            ChainData[npcChainSlotId].stateChanged += OnChainStateChanged;
        }

        /// <summary>
        /// The new state value is not passed on; listeners are only told that some chain's state
        /// changed.
        /// </summary>
        private void OnChainStateChanged(int state)
        {
            if (NpcChainStateChanged != null)
            {
                NpcChainStateChanged();
            }
        }

        /// <summary>
        /// A null chainEvent means the slot was removed, so its models are disposed and removed and
        /// its state handler is detached. Any other value rebinds the slot's state handler and
        /// creates fresh models. NpcChainChanged gets a null model for a removal.
        /// </summary>
        protected virtual void OnNpcChainsItemChanged(string npcChainSlotId, ChainEvent chainEvent)
        {
            NpcChainSquadModel model = null;
            if (chainEvent == null)
            {
                if (Squads.ContainsKey(npcChainSlotId))
                {
                    Squads[npcChainSlotId].Dispose();
                }
                Squads.Remove(npcChainSlotId);

                if (RecoveryPacks.ContainsKey(npcChainSlotId))
                {
                    RecoveryPacks[npcChainSlotId].Dispose();
                }
                RecoveryPacks.Remove(npcChainSlotId);

                if (ChainData.ContainsKey(npcChainSlotId))
                {
                    ChainData[npcChainSlotId].stateChanged -= OnChainStateChanged;
                }
                ChainData.Remove(npcChainSlotId);
            }
            else
            {
                InitChainData(npcChainSlotId, chainEvent);
        
                var squadModel = CreateChildModel<NpcChainSquadModel>();
                squadModel.SetChainId(npcChainSlotId);
                Squads[npcChainSlotId] = model = squadModel;
                RecoveryPacks[npcChainSlotId] = new NpcChainRecoveryPackModel(npcChainSlotId, Logic);
            }

            if (NpcChainChanged != null)
            {
                NpcChainChanged(npcChainSlotId, model);
            }
        }

        /// <summary>
        /// Returns without sending when the statistics system cannot create the event.
        /// </summary>
        private void SendSpawnEvent(ChainEvent chainEvent)
        {
            NpcChainSpawnEvent statEvent;
            if (!Statistic.StatisticSystem.TryCreateEvent(out statEvent))
                return;

            var stage = Logic.Queries.NpcChain.GetCurrentStage(chainEvent.eventDefId);
            // The quest id joins the chain set id (or "none" when it is missing), the start type
            // and the slot id with underscores, such as "none_regular_slotA".
            statEvent.QuestId = string.Format("{0}_{1}_{2}",
                (Logic.Defs.npcChains.events[chainEvent.eventDefId].chainsSetId ?? "none"),
                DataCenter.NpcChainsModel.GetEvenTypeForStat(chainEvent.eventDefId), chainEvent.eventDefId);
            statEvent.DefId = stage.chain;
            statEvent.NavalHq = (int?) DataCenter.ClanManager.ClanHeadquartersLevel;
            Statistic.StatisticSystem.SendEvent(statEvent);
        }
        
        /// <summary>
        /// Dictionary lookup: a null LastOpenedNpcChainEventId throws ArgumentNullException, and an
        /// unknown id throws KeyNotFoundException.
        /// </summary>
        public NpcChainSquadModel GetLastOpenedNpcChainSlotSquadModel()
        {
            return Squads[LastOpenedNpcChainEventId];
        }

        /// <summary>
        /// The cell id indexes the chain layout of the last opened event, and the result is the map
        /// id of that cell's npc.
        /// </summary>
        public string GetChainCellMapId(int chainMapCellId)
        {
            var eventId = DataCenter.NpcChainsModel.LastOpenedNpcChainEventId;
            var chainLayout = Queries.GetChainDef(eventId);
            return chainLayout[chainMapCellId].npc.mapId;
        }

        public string GetChainCellLocation(int chainMapCellId)
        {
            var eventId = DataCenter.NpcChainsModel.LastOpenedNpcChainEventId;
            var chainLayout = Queries.GetChainDef(eventId);
            return chainLayout[chainMapCellId].npc.location;
        }

        public string GetChainCellAmbientPrefab(int chainMapCellId)
        {
            var eventDefId = DataCenter.NpcChainsModel.LastOpenedNpcChainEventId;
            // The cell id is passed as a string, the key form the ambient prefab query takes.
            return Queries.GetAmbientPrefab(eventDefId, chainMapCellId.ToString());
        }

        public QueryAPI_npcChain Queries
        {
            get { return Logic.Queries.NpcChain; }
        }

        /// <summary>
        /// Removes every data subscription made by this model, disposes all child models and nulls
        /// the three collections, so a later call skips the disposal loops. The reward and score
        /// change events are detached even when their collections are null.
        /// </summary>
        private void Clear()
        {
            if (Logic.Data != null)
            {
                // The chain data may not have arrived yet.
                if (Logic.Data.self.npcChains != null)
                    Logic.Data.self.npcChains.ItemChanged -= OnNpcChainsItemChanged;
                Logic.Data.self.npcChainsChanged -= OnNpcChainsChanged;
                
                Logic.Data.self.npcChainRewardsChanged -= InitRewards;
                if (Logic.Data.self.npcChainRewards != null)
                    Logic.Data.self.npcChainRewards.ItemChanged -= RewardChanged;
                
                Logic.Data.self.npcChainScoresChanged -= InitScores;
                if (Logic.Data.self.npcChainScores != null)
                    Logic.Data.self.npcChainScores.ItemChanged -= InitScore;
            }
            
            if (Squads != null)
            {
                foreach (var squad in Squads)
                {
                    squad.Value.Dispose();
                }
                
                Squads.Clear();
                Squads = null;
            }
            
            if (RecoveryPacks != null)
            {
                foreach (var recoveryPack in RecoveryPacks)
                {
                    recoveryPack.Value.Dispose();
                }
                
                RecoveryPacks.Clear();
                RecoveryPacks = null;
            }

            if (ChainData != null)
            {
                foreach (var chainData in ChainData)
                {
                    chainData.Value.stateChanged -= OnChainStateChanged;
                }
                
                ChainData.Clear();
                ChainData = null;
            }
        }

        /// <summary>
        /// Takes the field by ref so the caller's field is reset to null as well.
        /// </summary>
        private void DisposeTick(ref ITickEvent tick)
        {
            if (tick != null)
            {
                tick.Dispose();
            }

            tick = null;
        }

        /// <summary>
        /// Stops both timers and the spawn subscription before Clear, so nothing here reacts while
        /// the children are disposed.
        /// </summary>
        protected override void OnDispose()
        {
            DisposeTick(ref _startChainsTick);
            DisposeTick(ref _postInboxTick);
            Logic.ChainEventSpawned -= SendSpawnEvent;
            Clear();
            base.OnDispose();
        }

        /// <summary>
        /// The query result is cast to long, dropping any fraction.
        /// </summary>
        public long GetDuration(string eventId)
        {
            return (long)Logic.Queries.NpcChain.GetEventDuration(eventId);
        }

        /// <summary>
        /// Elapsed is the duration minus the time left. With a duration of 10000, an end time of
        /// 50000 and now at 45000, 5000 remains and 5000 is returned.
        /// </summary>
        public long GetElapsed(string eventId)
        {
            var finishTime = (long) Logic.Queries.NpcChain.GetEventEndTime(eventId);
            var remaining = finishTime - Logic.TimeProvider.GetTime();
            return GetDuration(eventId) - remaining;
        }

        /// <summary>
        /// The streak counts only while its expiry is later than now. At or past streakExpires it
        /// reads as 0.
        /// </summary>
        public int GetActiveStreak(string eventSlotId)
        {
            var eventData = Logic.Data.self.npcChains[eventSlotId];
            return eventData.streakExpires <= Logic.TimeProvider.GetTime() ? 0 : eventData.streakCount;
        }

        public MapItemStatModifier GetMapItemStatModifier(int cellId)
        {
            var eventId = DataCenter.NpcChainsModel.LastOpenedNpcChainEventId;
            var battleModifier = Queries.GetNightmareBattleModifier(eventId, cellId.ToString());
            // Takes the health and damage values of the nightmare battle modifier for the cell in
            // the last opened event.
            return new MapItemStatModifier(battleModifier.health, battleModifier.damage);
        }

        /// <summary>
        /// Difficulty, chain data and stage come from the last opened slot, while the next
        /// milestone comes from eventDefId. The method returns false when the milestone table is
        /// empty, when no milestone lies above the streak, or when fewer cells remain than streak
        /// steps needed. For example, with 10 cells, 6 completed and a streak of 3, the next
        /// milestone of 8 needs 5 steps but only 4 cells remain, so it returns false.
        /// </summary>
        public bool StreakMilestoneAvailable(string eventDefId)
        {
            var currentDifficulty = Logic.Queries.NpcChain.GetCurrentDifficulty(DataCenter.NpcChainsModel.LastOpenedNpcChainEventId);
            var milestones = Logic.Defs.npcChains.rewardTables[currentDifficulty.streakMilestones];

            if (milestones.Count <= 0)
                return false;
            
            var chainData = DataCenter.NpcChainsModel.ChainData[DataCenter.NpcChainsModel.LastOpenedNpcChainEventId];
            var cellsLeft = Logic.Defs.npcChains.chains[Logic.Queries.NpcChain.GetCurrentStage(DataCenter.NpcChainsModel.LastOpenedNpcChainEventId).chain].Count - chainData.completedCells.Length;
            if (!milestones.Any(z => z.Key > chainData.streakCount))
                return false;
            var streakLeft = GetNextStreakMilestone(eventDefId) - chainData.streakCount;
            if (cellsLeft < streakLeft)
                return false;

            return milestones.Any(z => z.Key > chainData.streakCount);
        }

        /// <summary>
        /// Takes the first key, in the table's enumeration order, that is greater than the current
        /// streak. First throws when no key is greater, which StreakMilestoneAvailable checks
        /// before calling this.
        /// </summary>
        public int GetNextStreakMilestone(string eventDefId)
        {
            var currentDifficulty = Logic.Queries.NpcChain.GetCurrentDifficulty(eventDefId);
            var chainData = DataCenter.NpcChainsModel.ChainData[eventDefId];

            var milestones = Logic.Defs.npcChains.rewardTables[currentDifficulty.streakMilestones];

            var nextMilestone = milestones.First(z => z.Key > chainData.streakCount).Key;

            return nextMilestone;
        }

        /// <summary>
        /// A difficulty without a resource reward multiplier gives 1.
        /// </summary>
        public float GetRewardMultiplier(string eventDefId)
        {
            var currentDifficulty = Logic.Queries.NpcChain.GetCurrentDifficulty(eventDefId);

            return currentDifficulty.resourceRewardMultiplier.HasValue ? (float) currentDifficulty.resourceRewardMultiplier.Value : 1;
        }

        /// <summary>
        /// Returns null when the chain has no progress data or none for this cell.
        /// </summary>
        private BattleSavedDamage GetCellProgress(string eventId, int cellId)
        {
            var cellsProgress = Logic.Queries.NpcChain.GetChainEvent(eventId).cellsProgress;
            return cellsProgress != null && cellsProgress.ContainsKey(cellId) ? cellsProgress[cellId] : null;
        }

        /// <summary>
        /// A stored value is divided by 10000, so 2500 gives 0.25. A missing cell, a missing damage
        /// map or a missing item gives 1.
        /// </summary>
        public float GetMapItemHealthPercent(string eventId, int cellId, int itemId)
        {
            var cellProgress = GetCellProgress(eventId, cellId);
            if (cellProgress == null || cellProgress.mapItemDamage == null)
                return 1;

            return cellProgress.mapItemDamage.ContainsKey(itemId) ? cellProgress.mapItemDamage[itemId] / (float) 10000 : 1;
        }

        /// <summary>
        /// Same scaling and defaults as GetMapItemHealthPercent, keyed by hero id.
        /// </summary>
        public float GetHeroHealthPercent(string eventId, int cellId, string heroId)
        {
            var cellProgress = GetCellProgress(eventId, cellId);
            if (cellProgress == null || cellProgress.heroDamage == null)
                return 1;

            return cellProgress.heroDamage.ContainsKey(heroId) ? cellProgress.heroDamage[heroId] / (float) 10000 : 1;
        }

        /// <summary>
        /// These help texts use the event's own text when it is set, and otherwise fall back to the
        /// shared misc text.
        /// </summary>
        public LocalizedString GetHelpDialogTitle(string eventId)
        {
            return (Logic.Defs.npcChains.events[eventId].helpTitle ?? Logic.Defs.npcChains.misc.helpTitle).Localize();
        }

        public IEnumerable<LocalizedString> GetHelpDescriptions(string eventId)
        {
            return (Logic.Defs.npcChains.events[eventId].descriptions ?? Logic.Defs.npcChains.misc.descriptions).Select(description => description.Localize());
        }

        public LocalizedString GetTopHelpDescription(string eventId)
        {
            return (Logic.Defs.npcChains.events[eventId].topDescription ?? Logic.Defs.npcChains.misc.topDescription).Localize();
        }

        public LocalizedString GetRewardHelpDescription(string eventId)
        {
            return (Logic.Defs.npcChains.events[eventId].rewardDescription ?? Logic.Defs.npcChains.misc.rewardDescription).Localize();
        }

        /// <summary>
        /// Looks the slot up directly, so the slot must exist in the player's chains.
        /// </summary>
        public bool HasOpponents(string eventId)
        {
            var chainEvent = Logic.Data.self.npcChains[eventId];
            return !(chainEvent.opponents == null);
        }

        /// <summary>
        /// Does nothing if opponents are already present or the chain entry has no eventId.
        /// Otherwise it starts a matchmaking request. On completion, the server command is sent
        /// only if the request finished and opponents are still missing, which avoids filling them
        /// twice. Errors are only logged.
        /// </summary>
        public void TryUpdateOpponents(string chainEventId)
        {
            if (HasOpponents(chainEventId))
                return;
            
            var entity = Logic.Defs.npcChains.events[chainEventId];
            if (entity.eventId == null)
                return;
            var request = new EventMatchmakingRequest(Logic.SessionId, entity.eventId);
            request.Complete += r =>
            {
                var matchmakingRequest = (EventMatchmakingRequest) r;
                if (!matchmakingRequest.Finished || HasOpponents(chainEventId))
                    return;
                Logic.ServerCommands.FillNpcChainOpponents(chainEventId);

            };
            request.Error += r => { Tracer.LogError("Error on event matchmaking request!", TagType.TutorialModel); };
            request.Start();
        }

        public string CreateGroupIdentifier(string eventId)
        {
            return Logic.Queries.NpcChain.GetGroupIdentifier(eventId);
        }

        public bool CanChangeSquads(string chainEventId)
        {
            return Queries.CanChangeSquads(chainEventId);
        }

        /// <summary>
        /// The buffer is converted to nested dictionaries before the cost query, and the result is
        /// wrapped as PlayerResources.
        /// </summary>
        public PlayerResources GetHireCost(string chainEventId, TroopBuffer troopBuffer)
        {
            return PlayerResources.Create(Logic.Queries.GetNpcChainTroopHireCost(chainEventId, ConvertTroopBuffer(troopBuffer)));
        }
        
        private Dictionary<string, Dictionary<string, string>> ConvertTroopBuffer(TroopBuffer troopBuffer)
        {
            return troopBuffer.ToDictionary(_troopBufferConverter);
        }

        public PlayerResources GetUnitHireCost(string chainEventId, int squadId, string unitDefId)
        {
            var costs = Logic.Queries.GetNpcChainUnitHireCost(chainEventId, squadId, unitDefId);
            return PlayerResources.Create(costs);
        }

        /// <summary>
        /// spendReal and callback are passed unchanged to the hire command.
        /// </summary>
        public void HireTroop(string chainEventId, TroopBuffer troopBuffer, bool spendReal, Action callback)
        {
            Logic.Commands.HireNpcChainTroop(chainEventId, ConvertTroopBuffer(troopBuffer), spendReal, callback);
        }

        public void UnlockChain(string chainEventId, Action callback)
        {
            Logic.Commands.UnlockNpcChain(chainEventId, callback);
        }

        public bool IsTroopStaffed(TroopBuffer troopBuffer)
        {
            return Logic.Queries.IsTroopStaffed(ConvertTroopBuffer(troopBuffer));
        }
    }
}
