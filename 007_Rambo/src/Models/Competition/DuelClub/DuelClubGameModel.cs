/*
 * Client-side model of one duel-club mini game that derives its phase, energy, score and base
 * modifiers from the stored data and from time-based queries on Logic.Queries. User actions such
 * as picking a base, adding or removing modifiers and buying energy go to Logic.Commands or
 * Logic.ServerCommands, and some of them raise a dispatcher event only in their completion
 * callback. Change events on the data are re-raised as dispatcher events through Subscribe and
 * Unscribe. Opponent entries come from a child DuelOpponentsDataProvider, which requests each
 * opponent's map data, caches the result and reports it through DataIsReady.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Log;
using Elravan.Server;
using Rambo.Server;
using Rambo.ServcieContainer;
using Rambo.Services.ModelServices.Events;
using Rambo.Social;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models.Competition.DuelClub
{
    public class DuelClubGameModel : MiniGameModel<DuelClubData, DuelClubPlayerGameData>
    {
        const string MedalIconName = "icon_duel_medal";
        private DuelClubPlayerGameData _selfParticipantData;

        /// <summary>
        /// Checks run in a fixed order: an over game wins, then a missing own base, then the
        /// time-based stage. Stage 0 gives BaseModification and stage 1 gives Competition. A null
        /// stage or any other value falls back to GameOver.
        /// </summary>
        public DuelClubState State
        {
            get
            {
                if (IsOver)
                {
                    return DuelClubState.GameOver;
                }

                if (!HasOwnBase)
                {
                    return DuelClubState.BaseSelection;
                }

                int? stage = Stage;
                if (stage != null)
                {
                    switch (stage.Value)
                    {
                        case 0:
                            return DuelClubState.BaseModification;
                        case 1:
                            return DuelClubState.Competition;
                    }
                }

                return DuelClubState.GameOver;
            }
        }

        public bool CanCompete
        {
            get { return Logic.Queries.CanDuelClubCompete(GameId, Logic.TimeProvider.GetTime()); }
        }

        public override bool IsOver
        {
            get
            {
                // On top of the base rule, the game also counts as over during stage 1 once
                // CanDuelClubCompete returns false for the current time.
                return base.IsOver || (Stage == 1 && Stage != null && !CanCompete);
            }
        }

        public string EnergyIcon
        {
            get { return Data.parameters.energyIcon; }
        }

        public Dictionary<string, int> ScorePerSource
        {
            get { return Data.parameters.scorePerSource; }
        }

        public int? Stage
        {
            get { return Logic.Queries.GetDuelClubStage(GameId, Logic.TimeProvider.GetTime()); }
        }

        public int Score
        {
            get { return Data.score; }
        }

        public int EnergyAmount
        {
            get { return Logic.Queries.GetDuelEnergyAmount(Logic.TimeProvider.GetTime(), GameId); }
        }

        public DuelClubMapData[] OwnBaseCandidates
        {
            get { return Data.ownCandidates; }
        }

        public int EnergyCapacity { get { return Data.parameters.maxEnergyAmount; } }
        public double EnergyGenerationSpeed { get { return Data.parameters.energyGenerationSpeed; } }
        public double? NextEnergyUpdateTime { get { return Logic.Queries.GetNextDuelEnergyUpdateTime(GameId, Logic.TimeProvider.GetTime()); } }
        public bool HasOwnBase { get { return Data.ownBase != null; } }
        public DuelBaseDef OwnBaseDef { get { return Logic.Queries.GetOwnDuelClubBase(GameId); } }
        public int GenerateModifierEnergyCost { get { return Data.parameters.generateModifierEnergyCost; } }
        public int ActivatedModifiersMax { get { return Data.parameters.activatedModifiersMax; } }
        public int CurrentModifiersMax { get { return Data.parameters.maxModifiersPerBase; } }
        /// <summary>
        /// Both modifier counts read Data.ownBase, so they need an own base (HasOwnBase). A null
        /// activated-modifier map counts as 0.
        /// </summary>
        public int ActivatedModifiersAmount { get { return Data.ownBase.activatedModifiers == null ? 0 : Data.ownBase.activatedModifiers.Count; } }
        public int CurrentModifiersAmount { get { return Data.ownBase.currentModifiers.Count; } }
        /// <summary>
        /// Attacking the own map needs the modification stage, a chosen base and at least one
        /// activated modifier.
        /// </summary>
        public bool CanAttackOwnMap { get { return State == DuelClubState.BaseModification && HasOwnBase && ActivatedModifiersAmount > 0; } }

        //Participants
        public DuelClubPlayerGameData SelfParticipantData
        {
            get
            {
                // Built lazily from the local player's data with score 0 and the current own base.
                // The entry is kept until OnDispose clears it.
                if (_selfParticipantData == null)
                {
                    var phony = new PlayerGameData();
                    phony.Init(Logic.Data.self, Logic.Clan);

                    _selfParticipantData = new DuelClubPlayerGameData(phony, 0, GetOwnBaseData());
                }
                return _selfParticipantData;
            }
        }

        public bool CanGenerateModifier { get { return State == DuelClubState.BaseModification && CurrentModifiersAmount < CurrentModifiersMax; } }

        public DuelClubPlayerGameData GetOpponentData(string userId)
        {
            // First throws InvalidOperationException when no opponent has this user id.
            return OpponentsData.First(o => o.UserId == userId);
        }

        /// <summary>
        /// Returns null when there is no activated-modifier map or the slot has no entry.
        /// </summary>
        public string GetActivatedModifierId(int slotId)
        {
            if (Data.ownBase.activatedModifiers == null)
            {
                return null;
            }
            Data.ownBase.activatedModifiers.TryGetValue(slotId, out string modifierId);
            return modifierId;
        }

        public string[] GetCurrentModifiers()
        {
            // Array index i is read as slot id i, so slot ids are assumed to run from 0. With
            // slots {0, 1, 3}, the count is 3 and slots 0, 1 and 2 are read, which leaves null at
            // index 2.
            var result = new string[CurrentModifiersAmount];
            for (int i = 0; i < CurrentModifiersAmount; i++)
            {
                result[i] = GetCurrentModifierId(i);
            }
            return result;
        }

        public DuelClubMapData GetOwnBaseData()
        {
            return Data.ownBase;
        }

        public Dictionary<int, string> GetOwnPassedModifiers()
        {
            return GetOwnBaseData().passedModifiers;
        }

        /// <summary>
        /// Each slot holds a stack of ids and the last entry is the current one. ["a", "b"] gives
        /// "b", while a missing, null or empty stack gives null.
        /// </summary>
        public string GetCurrentModifierId(int slotId)
        {
            string[] modifierIds = GetCurrentModifierSlotStack(slotId);
            return modifierIds != null && modifierIds.Length > 0 ? modifierIds[modifierIds.Length - 1] : null;
        }

        private string[] GetCurrentModifierSlotStack(int slotId)
        {
            if (Data.ownBase.currentModifiers == null)
                return null;
            Data.ownBase.currentModifiers.TryGetValue(slotId, out string[] stack);
            return stack;
        }

        public evtedor.modules.duelClub.DuelClubModifierState GetActivatedModifierState(int slotId)
        {
            string state = Logic.Queries.GetDuelClubActivatedModifierState(GameId, slotId);
            // Enum.Parse throws if the returned string is null or not the name of a
            // DuelClubModifierState member.
            return (evtedor.modules.duelClub.DuelClubModifierState)System.Enum.Parse(typeof(evtedor.modules.duelClub.DuelClubModifierState), state);
        }

        public evtedor.modules.duelClub.DuelClubModifierState GetCurrentModifierState(int slotId)
        {
            string state = Logic.Queries.GetDuelClubCurrentModifierState(GameId, slotId);
            return (evtedor.modules.duelClub.DuelClubModifierState)System.Enum.Parse(typeof(evtedor.modules.duelClub.DuelClubModifierState), state);
        }

        public int GetActivatedModifierRemovalCost(int slotId)
        {
            return Logic.Queries.GetDuelClubActivatedModifierRemoveCost(GameId, slotId);
        }

        public int GetCurrentModifierRemovalCost(int slotId)
        {
            return Logic.Queries.GetDuelClubCurrentModifierRemoveCost(GameId, slotId);
        }

        public void GenerateNewModifier(int slotId)
        {
            // ModifierGenerated is dispatched only from the server command's completion callback,
            // not right after the call.
            Logic.ServerCommands.DuelClubAddOwnBaseModifier(GameId, slotId, () =>
            {
                DispatchModifierGeneratedEvent(slotId);
            });
        }

        public bool IsEnoughEnergy(int amount)
        {
            return Logic.Queries.IsEnoughDuelClubEnergy(amount, Logic.TimeProvider.GetTime(), GameId);
        }

        public int GetEnergyRealCost(int amount)
        {
            return Logic.Queries.GetDuelClubEnergyCost(amount, Logic.TimeProvider.GetTime(), GameId);
        }

        public void BuyEnergy(int amount)
        {
            Logic.Commands.BuyDuelEnergy(GameId, amount, null);
        }

        public int? FindActivatedModifierSlot(string modifierId)
        {
            return Logic.Queries.FindDuelClubActivatedModifierSlot(GameId, modifierId);
        }

        public int? FindCurrentModifierSlot(string modifierId)
        {
            return Logic.Queries.FindDuelClubCurrentModifierSlot(GameId, modifierId);
        }

        public void RemoveActivatedModifier(int slotId)
        {
            Logic.Commands.RemoveActivatedDuelModifier(GameId, slotId, () =>
            {
                DispatchModifierRemovedEvent(slotId);
            });
        }

        public int GetModifiersPower(IEnumerable<string> modifierIds)
        {
            // Sums each modifier's level, so modifiers with levels 2 and 3 give 5. An id missing
            // from battleModifiers makes the indexer throw.
            return modifierIds.Select(id => DataCenter.Defs.battleModifiers[id].level).Sum();
        }

        public void RemoveCurrentModifier(int slotId)
        {
            // The current id and its activated slot are looked up before the command runs, so the
            // lookup does not depend on data the command changes. The removal event carries that
            // activated slot, which may be null, rather than slotId.
            string currentModifierId = GetCurrentModifierId(slotId);
            int? activatedModifierSlotId = FindActivatedModifierSlot(currentModifierId);
            Logic.Commands.RemoveCurrentDuelModifier(GameId, slotId, () =>
            {
                DispatchModifierRemovedEvent(activatedModifierSlotId);
            });
        }

        public int[] GetPowerAttackIds()
        {
            // Copies the keys and sorts them ascending, so keys {3, 1, 2} give [1, 2, 3].
            var defs = DataCenter.Defs.duelPowerAttacks;
            var attackIds = new int[defs.Count];
            defs.Keys.CopyTo(attackIds, 0);
            System.Array.Sort(attackIds);

            return attackIds;
        }

        private DuelPowerAttack GetPowerAttackDef(int powerAttackId)
        {
            return DataCenter.Defs.duelPowerAttacks[powerAttackId];
        }

        public string[] GetPowerAttackModifiers(int powerAttackId)
        {
            return GetPowerAttackDef(powerAttackId).attackModifiers;
        }

        public int GetTotalAttackCost(int powerAttackId)
        {
            // The query takes the attack id as a string.
            return Logic.Queries.GetDuelClubTotalAttackCost(GameId, powerAttackId.ToString());
        }

        public void SelectOwnBase(int baseIndex)
        {
            Logic.Commands.SelectOwnDuelBase(GameId, baseIndex, null);
        }

        public void ScoutCandidate(int index)
        {
            GameStateManager.DuelClubCandidateMapPreview(index, GameId);
        }

        public DuelClubMapData GetOwnBaseCandidate(int index)
        {
            // The index is not checked, so an out-of-range index throws.
            return Data.ownCandidates[index];
        }

        public int GetOpponentScore(string userId)
        {
            // Returns 0 when there is no per-opponent map. TryGetValue also leaves result at 0
            // when the user id is missing.
            int result = 0;
            if (Data.scorePerOpponent == null)
            {
                return result;
            }
            Data.scorePerOpponent.TryGetValue(userId, out result);
            return result;
        }

        public int GetMaxOpponentScore()
        {
            int result = 0;
            // The maximum is the sum of all score sources, so {"a": 10, "b": 5} gives 15.
            Data.parameters.scorePerSource.Values.ForEach(v => result += v);
            return result;
        }

        public string GetMedalSpriteName()
        {
            return MedalIconName;
        }

        public DuelBaseDef GetBaseDefByMapId(string mapId)
        {
            return Logic.Queries.GetBaseDefForCurrentUserLevel(GameId, mapId);
        }

        /// <summary>
        /// Stage 0 shows the base's active modifiers. Any other stage, including null, shows the
        /// values of its passed modifiers.
        /// </summary>
        public List<string> GetStageRelevantBaseModifiers(DuelClubMapData data)
        {
            int? stage = Stage;
            if (stage == 0)
            {
                return data.GetActiveModifierIds();
            }

            return data.passedModifiers.Values.ToList();
        }

        /// <summary>
        /// A replaced energy storage gets the lastUpdateTimeChanged handler attached, so timer
        /// updates keep raising EnergyChanged.
        /// </summary>
        void OnEnergyChanged(DuelClubEnergyStorage energyStorage)
        {
            Dispatcher.Dispatch(new EnergyChanged(GameId));
            Subscribe(energyStorage);
        }

        void OnOwnBaseChanged(DuelClubMapData parameters)
        {
            Dispatcher.Dispatch(new DuelClubOwnBaseChanged(GameId));
        }

        void OnOwnCandidatesChanged(DuelClubMapData[] obj)
        {
            Dispatcher.Dispatch(new DuelClubOwnCandidatesChanged(GameId));
        }

        void OnScoreChanged(int parameters)
        {
            Dispatcher.Dispatch(new DuelClubScoreChanged(GameId));
        }

        void OnEnergyLastUpdateTimeChanged(double? energyAmount)
        {
            Dispatcher.Dispatch(new EnergyChanged(GameId));
        }

        void DispatchModifierGeneratedEvent(int slotId)
        {
            var generatedModifierEvent = new ModifierGenerated(GameId, slotId);
            Dispatcher.Dispatch(generatedModifierEvent);
        }

        void DispatchModifierRemovedEvent(int? activatedModifierSlotId)
        {
            var removedModifierEvent = new ModifierRemoved(GameId, activatedModifierSlotId);
            Dispatcher.Dispatch(removedModifierEvent);
        }

        protected override DuelClubData ExtractData(MiniGameData data)
        {
            return data.duelClub;
        }

        protected override void Update()
        {
            Logic.Commands.UpdateDuelClub(GameId, null);
        }

        /// <summary>
        /// Unscribe must detach exactly the handlers attached here, including the one on the energy
        /// storage.
        /// </summary>
        protected override void Subscribe(DuelClubData data)
        {
            data.energyChanged += OnEnergyChanged;
            data.ownBaseChanged += OnOwnBaseChanged;
            data.ownCandidatesChanged += OnOwnCandidatesChanged;
            data.scoreChanged += OnScoreChanged;
            Subscribe(data.energy);
        }

        /// <summary>
        /// A null storage is skipped.
        /// </summary>
        void Subscribe(DuelClubEnergyStorage energyStorage)
        {
            if (energyStorage == null)
            {
                return;
            }
            energyStorage.lastUpdateTimeChanged += OnEnergyLastUpdateTimeChanged;
        }

        protected override void Unscribe(DuelClubData data)
        {
            data.energyChanged -= OnEnergyChanged;
            data.ownBaseChanged -= OnOwnBaseChanged;
            data.ownCandidatesChanged -= OnOwnCandidatesChanged;
            data.scoreChanged -= OnScoreChanged;
            Unscribe(data.energy);
        }

        void Unscribe(DuelClubEnergyStorage energyStorage)
        {
            if (energyStorage == null)
            {
                return;
            }
            energyStorage.lastUpdateTimeChanged -= OnEnergyLastUpdateTimeChanged;
        }

        /// <summary>
        /// Clearing the cache makes the next SelfParticipantData read rebuild the entry.
        /// </summary>
        protected override void OnDispose()
        {
            _selfParticipantData = null;
            base.OnDispose();
        }

        /// <summary>
        /// The provider needs the game id for its request and the event id to look up the event's
        /// opponents.
        /// </summary>
        protected override IOpponentsDataProvider<DuelClubPlayerGameData> CreateOpponentsDataRefresher()
        {
            var result = CreateChildModel<DuelOpponentsDataProvider>();
            result.Init(GameId, Event.Id);
            return result;
        }
    }

    /// <summary>
    /// Delivers opponent entries with their duel map data through DataIsReady, either from its
    /// cache or from a DuelClubOpponentsInfoRequest.
    /// </summary>
    class DuelOpponentsDataProvider : ModelBase, IOpponentsDataProvider<DuelClubPlayerGameData>
    {
        string _gameId;
        string _eventId;
        DuelClubOpponentsInfoRequest _opponentsInfoRequest;
        List<DuelClubPlayerGameData> _cachedResults;
        public event System.Action<IEnumerable<DuelClubPlayerGameData>> DataIsReady;

        public void Init(string miniGameId, string eventId)
        {
            _gameId = miniGameId;
            _eventId = eventId;
        }

        /// <summary>
        /// Any request still running is stopped first, so only the latest request can complete.
        /// With no opponents, DataIsReady fires at once with an empty sequence.
        /// </summary>
        public void RequestData()
        {
            StopOpponentsInfoRequest();
            if (HasOpponents)
            {
                GetOppoentsData();
            }
            else
            {
                OnOpponentsDataRecieved(Enumerable.Empty<DuelClubPlayerGameData>());
            }
        }

        protected EventModel Event { get { return DataCenter.EventsModel[_eventId]; } }

        public bool HasOpponents { get { return Event.HasOpponents; } }

        void StopOpponentsInfoRequest()
        {
            if (_opponentsInfoRequest == null)
            {
                return;
            }
            _opponentsInfoRequest.Stop();
            _opponentsInfoRequest = null;
        }

        void GetOppoentsData()
        {
            if (TryGetFromCache())
            {
                return;
            }
            StartOpponentsInfoRequest();
        }

        void StartOpponentsInfoRequest()
        {
            // Complete leads to FillOpponentsData. Error only logs, so DataIsReady is not raised
            // when a request fails.
            _opponentsInfoRequest = new DuelClubOpponentsInfoRequest(Event.Opponents, _gameId);
            _opponentsInfoRequest.Complete += FillOpponentsData;
            _opponentsInfoRequest.Error += (r) =>
            {
                Tracer.LogError("Error on duel club opponents info request!", TagType.DuelClub);
            };
            _opponentsInfoRequest.Start();
        }

        bool TryGetFromCache()
        {
            // The cache is used only when it is non-empty and every entry has map data, otherwise
            // a new request starts.
            var hasCachedResults = _cachedResults != null && _cachedResults.Any() && _cachedResults.All(r => r.MapData != null);
            if (!hasCachedResults)
            {
                return false;
            }
            Tracer.Log("Got duel opponents data from cache", TagType.DuelClub);
            OnOpponentsDataRecieved(_cachedResults);
            return true;
        }

        private bool FilterData(PlayerGameData data)
        {
            // Opponents with no entry or a null entry in the request data are dropped and logged,
            // so the results can hold fewer opponents than the event.
            var requestData = _opponentsInfoRequest.Data;
            if (requestData.ContainsKey(data.UserId) && requestData[data.UserId] != null)
            {
                return true;
            }
            Tracer.LogError(string.Format("Duel opponent data for UserId = {0} is undefined!", data.UserId), TagType.DuelClub);
            return false;
        }

        private DuelClubPlayerGameData CreateDuelClubData(PlayerGameData data)
        {
            return new DuelClubPlayerGameData(data, 0, _opponentsInfoRequest.Data[data.UserId]);
        }

        protected void FillOpponentsData(HttpRequest request)
        {
            var playerId = DataCenter.PlayerModel.PlayerId;
            // The local player is excluded. If no one else remains, neither the cache nor
            // DataIsReady is touched.
            var opponentsData = Event.OpponentsData.Where(data => data.UserId != playerId).ToList();
            if (opponentsData.Count <= 0)
            {
                return;
            }

            var results = opponentsData.Where(FilterData).Select(CreateDuelClubData).ToList();
            _cachedResults = results;
            OnOpponentsDataRecieved(results);
        }

        private void OnOpponentsDataRecieved(IEnumerable<DuelClubPlayerGameData> opponentsData)
        {
            if (DataIsReady != null)
            {
                DataIsReady(opponentsData);
            }
        }

        /// <summary>
        /// Clearing the subscribers and stopping the request keeps a late completion from reaching
        /// old listeners.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
            DataIsReady = null;
            StopOpponentsInfoRequest();
        }
    }
}
