/*
 * Models one training ground on the map. It tracks the squad stored for this ground in the squads
 * model. From defs, research levels, perks and the map item state it works out capacity, current
 * and training unit counts, training duration and speed-up cost, and it hands recruit queries and
 * commands to shared logic. The constructor loads the current squad and subscribes to squad and
 * unit mutator changes. Each squad change refreshes the squad, the training strategy's duration
 * and a scheduled tick for the next finished unit, then raises UnitsChanged; Dispose drops those
 * subscriptions and the tick.
 */
namespace Rambo.Models {
    using System;
    using System.Collections.Generic;
    using MapItemTickStateStrategies;
    using Elravan.Common;
    using Services.ModelServices;
    using SharedLogic;
    using lanvetor.rambo.defData;
    using lanvetor.rambo.gameData;

    public class TrainingGroundModel : MapItemModel<TrainingGroundDef, TrainingGroundLevelDef> {
        /// <summary>
        /// Current squad of this ground, or null. It is replaced by each SquadChanged for this
        /// ItemId and read by the queries below.
        /// </summary>
        private SquadModel _squad;
        /// <summary>
        /// True once OnMutatorsItemChanged is attached to the unitMutators collection held now; it
        /// keeps SignOnMutatorsItemChange from attaching again.
        /// </summary>
        private bool _signed;
        /// <summary>
        /// Scheduled callback for the moment the next unit finishes training, kept so it can be
        /// disposed before rescheduling or on Dispose.
        /// </summary>
        private ITickEvent _nextUnitTick;

        public TrainingGroundModel(TrainingGround item, TrainingGroundDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, IDataCenter dataCenter) : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter) {
            // Seeds _squad and the next-unit tick from the squad already stored for this ground
            // before subscribing, so the model is usable without waiting for a change event.
            OnUnitsChanged(ItemId, dataCenter.SquadsModel.GetModel(ItemId));
            dataCenter.SquadsModel.SquadChanged += OnUnitsChanged;

            _sharedLogic.Data.self.unitMutatorsChanged += OnMutatorsChanged;
            // Attaches only if the collection exists now; otherwise this waits until
            // unitMutatorsChanged fires.
            SignOnMutatorsItemChange();
        }

        public override bool IsBeyondMap => true;

        public event Action UnitsChanged;

        public UnitDefInfoProvider GetNewUnitDefInfoProvider() {
            return _squad == null ? null : new UnitDefInfoProvider(_squad.defId, UnitLevel, _sharedLogic);
        }

        public string UnitDefId => _squad == null ? null : _squad.defId;

        public int UnitLevel => _dataCenter.ResearchModel.GetUnitLevel(UnitDefId);

        public HeroModel Hero {
            get {
                if( _squad == null || _squad.heroId == null ) {
                    return null;
                }

                return _dataCenter.HeroesModel.Heroes[_squad.heroId.Value];
            }
        }

        public int? HeroId => _squad != null ? _squad.heroId : null;

        public string IconName => UnitDefId == null
            ? null
            : _sharedLogic.Defs.units[UnitDefId].icon;

        /// <summary>
        /// The room the ground has at its level, with what the perks add: the same sum the shared
        /// logic checks hires against.
        /// </summary>
        public int CalculateCapacity() {
            // The perk value is a double truncated by the cast, so level capacity 40 with a perk
            // of 10.7 gives 50.
            return LevelDef.capacity + (int)GetPerkProvider().getValue("TrainingGroundCapacity");
        }

        public int CalculateUnitCapacity() {
            if( _squad == null ) {
                return 0;
            }

            return CalculateUnitCapacity(UnitDefId);
        }
        public int CalculateUnitCapacity(string unitDefId) {
            var unitDef = _sharedLogic.Defs.units[unitDefId];
            var capacity = CalculateCapacity();
            // Integer division: capacity 50 with requiredSpace 3 gives 16 units, and the leftover
            // 2 space is unused.
            return capacity / unitDef.requiredSpace.Value;
        }

        public int CalculateUnitCount() {
            if( _squad == null ) {
                return 0;
            }

            var count = _squad.count;
            // While training, the count grows linearly from State.startTime to State.endTime. For
            // example, count 10, trainingCount 20, start 100, end 300 and now 200 add (int)(20 *
            // 0.5) = 10, giving 20.
            if(State.stateId == "training") {
                if (_squad.trainingCount != null) {
                    // Training in progress
                    double full = State.endTime - State.startTime;
                    double current = _sharedLogic.TimeProvider.GetTime() - State.startTime;
                    var trained = (int)(_squad.trainingCount.Value * (current/full));
                    count += trained;
                }
            }
            return count;
        }

        public int GetTrainingUnitsCount() {
            if( _squad == null ) {
                return 0;
            }

            // Reports the whole batch being trained, not the part already finished; null counts as
            // nothing queued.
            return _squad.trainingCount ?? 0;
        }

        public int EmptyUnitFreeSpace() {
            if( _squad == null ) {
                return 0;
            }

            // Free room is measured in units of the current squad's type, not in space.
            var freeSpace = CalculateUnitCapacity();
            freeSpace -= CalculateUnitCount();
            return freeSpace;
        }

        protected override void InitSpecialStateStrategy(MapItemState state) {
            if( state.stateId == "training" ) {
                // Only the training state gets a special strategy. Its duration comes from the
                // squad at this moment and is refreshed in OnUnitsChanged.
                _tickingStateStrategy = new TrainingStrategy(this, _sharedLogic, _dataCenter, _tickScheduler, GetTrainingDuration());
            }
        }

        public int GetTrainingDuration() {
            if(UnitDefId != null) {
                // UnitDefId being non-null means _squad is non-null here. The duration covers
                // filling the ground from the current count up to capacity, so 16 slots holding 6
                // units take 10 times the level's trainDuration.
                var trainedUnitsCount = CalculateUnitCapacity() - _squad.count;
                return (int)_dataCenter.Defs.units[UnitDefId].levels[UnitLevel].trainDuration * trainedUnitsCount;
            }
            return 0;
        }

        private void SignOnMutatorsItemChange() {
            if( _sharedLogic.Data.self.unitMutators != null && !_signed ) {
                // Removing first keeps the handler from being attached twice to the same
                // collection.
                _sharedLogic.Data.self.unitMutators.ItemChanged -= OnMutatorsItemChanged;
                _sharedLogic.Data.self.unitMutators.ItemChanged += OnMutatorsItemChanged;
                _signed = true;
            }
        }

        private void OnMutatorsItemChanged( string key, double? b ) {
            // Passing null leaves _signed as it is, so an item change only raises UnitsChanged.
            OnMutatorsChanged( null );
        }

        private void OnMutatorsChanged( Dictionary<string, double> mutators = null ) {
            // A non-null dictionary clears _signed, so the next step attaches to whatever
            // collection unitMutators holds now.
            if (mutators != null) {
                _signed = false;
            }
            if (!_signed) {
                SignOnMutatorsItemChange();
            }

            if (UnitsChanged != null) {
                UnitsChanged();
            }
        }

        private void OnUnitsChanged( int groundId, SquadModel value ) {
            // SquadChanged is shared by all grounds, so events for other ids are ignored.
            if (groundId != ItemId) {
                return;
            }

            _squad = value;

            // Keeps a running training strategy's duration in step with the new squad's count and
            // unit level.
            if( _tickingStateStrategy is TrainingStrategy ) {
                _tickingStateStrategy.SetDuration(GetTrainingDuration());
            }

            UpdateNextUnitTick();

            if( UnitsChanged != null ) {
                UnitsChanged();
            }
        }

        private void OnNextUnitTick() {
            if (UnitsChanged != null) {
                UnitsChanged();
            }
            // Rescheduling after each firing keeps UnitsChanged coming once per unit for as long
            // as the state stays training.
            UpdateNextUnitTick();
        }

        public PlayerResources CalculateUnitRecruitCost( string unitDefId, bool instant ) {
            return PlayerResources.Create(_sharedLogic.Queries.CalculatePlayerSquadsUnitRecruitCost(ItemId, unitDefId, instant));
        }

        public PlayerResources CalculateUnitRecruitCost( bool instant ) {
            return CalculateUnitRecruitCost(UnitDefId, instant);
        }

        public int CalculateUnitRecruitCount( string unitDefId ) {
            return _sharedLogic.Queries.CalculateUnitRecruitCount(ItemId, unitDefId);
        }

        public bool CanStrengthenSquad( string unitDefId ) {
            return _sharedLogic.Queries.CanStrengthenSquad(ItemId, unitDefId);
        }

        public void RecruitUnits( string unitDefId, bool spendReal, bool instant ) {
            // The change is made through the squads model rather than on _squad directly.
            _dataCenter.SquadsModel.SetUnits(ItemId, unitDefId, spendReal, instant, null);
        }

        private void UpdateNextUnitTick() {
            // Any earlier tick is dropped first, so at most one stays pending.
            DisposeNextUnitTick();

            if (_squad != null && _squad.defId != null && State.stateId == "training" ) {
                var now = _sharedLogic.TimeProvider.GetTime();
                var startTime = State.startTime;

                double time = now - startTime;
                double unitTrainDuration = _sharedLogic.Defs.units[_squad.defId].levels[UnitLevel].trainDuration;

                // Aligns to the next whole unit counted from startTime. Start 100, now 260 and
                // trainDuration 30 give 160 elapsed and a remainder of 10, so the tick is at 260 -
                // 10 + 30 = 280.
                var toCreateNewUnit = now - time % unitTrainDuration + unitTrainDuration;
                _nextUnitTick = _tickScheduler.AddAt(toCreateNewUnit, OnNextUnitTick);
            }
        }

        private void DisposeNextUnitTick() {
            if( _nextUnitTick != null ) {
                _nextUnitTick.Dispose();
                _nextUnitTick = null;
            }
        }

        public override void Dispose() {
            // Detaches from the collection held now, then releases unitMutatorsChanged,
            // SquadChanged and the pending tick before the base cleanup.
            if( _sharedLogic.Data.self.unitMutators != null ) {
                _sharedLogic.Data.self.unitMutators.ItemChanged -= OnMutatorsItemChanged;
            }
            _sharedLogic.Data.self.unitMutatorsChanged -= OnMutatorsChanged;
            _dataCenter.SquadsModel.SquadChanged -= OnUnitsChanged;

            DisposeNextUnitTick();

            base.Dispose();
        }

        public PlayerResources GetTrainingSpeedUpCost() {
            // With no squad or no training batch, the speed-up costs zero "real".
            if( _squad == null ||
                _squad.trainingCount == null ) {
                return PlayerResources.Create(new Dictionary<string, int> {
                    {"real", 0 }
                });
            }

            var timeProvider = _sharedLogic.TimeProvider;
            var time = timeProvider.GetTime();
            var start = State.startTime;
            var end = State.endTime;

            double delta = time - start;
            double full = end - start;
            // Once the end time has passed, nothing is left to speed up.
            if (delta >= full) {
                return PlayerResources.Create(new Dictionary<string, int> {
                    {"real", 0 }
                });
            }

            var original = _squad.trainingCount.Value;
            // Uses the same proportional estimate as CalculateUnitCount: trainingCount 20 halfway
            // through gives 10 trained and 10 left.
            var alreadyTrained = (int)(original * (delta / full));
            var toBeTrained = original - alreadyTrained;

            var unitDef = _dataCenter.Defs.units[UnitDefId];
            var unitLevelDef = unitDef.levels[UnitLevel];

            double trainingDuration = unitLevelDef.trainDuration;
            var leftTraining = (int)(end - time);

            // Shared logic receives the seconds left, truncated to int, and the per-unit duration
            // times the units still to train, under the key "recruiting".
            return PlayerResources.Create(_sharedLogic.Queries.GetSpeedUpCost(leftTraining, trainingDuration * toBeTrained, "recruiting"));
        }
    }
}
