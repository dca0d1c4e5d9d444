/*
 * Wraps one airport contract slot from the shared player data, exposing its state, timing, cost
 * and rewards as properties read live from the slot and the time provider. The constructor binds
 * to the slot by SlotId, replays its current state through OnStateChanged and then subscribes to
 * stateChanged. On the player's own map, the Empty, Replacing and Processing states schedule a
 * tick at EndTime that sends UpdateContract or FinishContract, and Updated is raised with true.
 * Public actions forward to shared logic commands, and SpeedUpContract cancels any pending tick
 * before it sends its immediate command. Dispose cancels the tick, unsubscribes and clears
 * Updated.
 */
using System;
using System.Collections.Generic;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;
using Elravan.Common;
using Elravan.Log;
using lanvetor.rambo.clanData;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using lanvetor.rambo.defData;
using Rambo.Extension;

namespace Rambo.Models
{
    /// <summary>
    /// String ids that are compared against state.stateId in both switches of ContractModel.
    /// </summary>
    public class ContractStateId
    {
        public const string Empty      = "Empty";
        public const string Replacing  = "Replacing";
        public const string Ready      = "Ready";
        public const string Blocked    = "Blocked";
        public const string Processing = "Processing";
        public const string Finished   = "Finished";
    }
    
    public class ContractModel : IDisposable
    {
        public readonly int SlotId;

        /// <summary>
        /// Null when the slot has no state, while StartTime, EndTime, RemaningTime and ElapsedTime
        /// read state directly and expect it to be non-null.
        /// </summary>
        public string State
        {
            get { return _contractSlotData.state != null ? _contractSlotData.state.stateId : null; }
        }

        public string      Icon            { get { return _contractSlotData.data.icon; } }

        public string ContractType
        {
            get { return _contractSlotData.data != null ? _contractSlotData.data.contractType : string.Empty; }
        }

        public double StartTime
        {
            get { return _contractSlotData.state.startTime; }
        }
        public double EndTime
        {
            get { return _contractSlotData.state.endTime; }
        }

        /// <summary>
        /// endTime minus the current time, for example 1000 - 940 = 60 seconds; the value goes
        /// negative once EndTime has passed.
        /// </summary>
        public double RemaningTime
        {
            get { return _contractSlotData.state.endTime - _logic.TimeProvider.GetTime(); }
        }

        public double     ElapsedTime     { get { return _logic.TimeProvider.GetTime() - _contractSlotData.state.startTime; } }
        /// <summary>
        /// Falls back to 0 when the slot has no contract data, while Cost, rewards and level read
        /// data without a check.
        /// </summary>
        public double     Duration        { get { return _contractSlotData.data != null ? _contractSlotData.data.levelInfo.duration : 0f; } }
        public Dictionary<string,int> Cost { get { return _contractSlotData.data.levelInfo.cost; } }
        
        public ContractRewardResult   BaseReward       { get { return _contractSlotData.data.levelInfo.baseReward; } }
        public ContractRewardResult[] OptionalReward   { get { return _contractSlotData.data.levelInfo.optionalRewards; } }
        public int                    ContractLevel    { get { return _contractSlotData.data.levelInfo.totalValue; } }

        public event Action<bool> Updated;

        private readonly lanvetor.rambo.gameData.ContractSlotData _contractSlotData;

        private readonly ISharedLogic _logic;

        private ITickEvent _contractTick;
        protected ITickScheduler _tickScheduler;

        public ContractModel(ISharedLogic logic, ITickScheduler tickScheduler, int slotId)
        {
            _logic        = logic;
            SlotId        = slotId;
            // The slot object is fetched once and kept, so every property and handler reads
            // through this one reference.
            _contractSlotData = _logic.Data.self.airport.contractSlots[SlotId];
            _tickScheduler = tickScheduler;

            // Replaying an existing state makes sure a timer is scheduled for a contract that was
            // already running or replacing before this model was created.
            if (_contractSlotData.state != null)
            {
                OnStateChanged(_contractSlotData.state);
            }
            _contractSlotData.stateChanged += OnStateChanged;
        }

        private void OnStateChanged(ContractState state)
        {
            // Timers and Updated only apply when the current map's owner is the player; on another
            // player's map the handler returns before doing anything.
            var isPlayerOwnFreeGround = _logic.Data.map.owner == _logic.Data.self.userId;

            if (!isPlayerOwnFreeGround) return;

            switch (state.stateId)
            {
                // Empty and Replacing both wait until EndTime and then request UpdateContract;
                // calling DisposeTick first keeps a single pending tick per slot.
                case ContractStateId.Replacing:
                case ContractStateId.Empty:
                DisposeTick();
                _contractTick = _tickScheduler.AddAt(EndTime, OnReplacingComplete);
                break;
                case ContractStateId.Ready:
                break;
                case ContractStateId.Blocked:
                break;
                // A running contract is finished through FinishContract when the tick at EndTime
                // fires.
                case ContractStateId.Processing:
                DisposeTick();
                _contractTick = _tickScheduler.AddAt(EndTime, OnContractComplete);
                break;
                case ContractStateId.Finished:
                break;
                default:
                break;
            }

            if (Updated != null)
                Updated(true);
        }

        public void Collect(Action<CollectContractRewardResult> callback)
        {
            _logic.Commands.CollectContractReward(SlotId, callback);
        }

        public void StartContract(bool spendReal)
        {
            _logic.Commands.StartContract(SlotId, spendReal);
        }

        /// <summary>
        /// Each case cancels or skips the scheduled tick so its callback cannot send a second
        /// command after the forced one; the last argument is true here and false in the tick
        /// callbacks. An Empty slot instead resets the completed contracts count, and other states
        /// do nothing.
        /// </summary>
        public void SpeedUpContract()
        {
            switch (State)
            {
                case ContractStateId.Empty:
                _logic.Commands.ResetCompletedContractsCount();
                break;
                case ContractStateId.Replacing:
                DisposeTick();
                _logic.Commands.UpdateContract(SlotId, false, true);
                break;
                case ContractStateId.Processing:
                DisposeTick();
                _logic.Commands.FinishContract(SlotId, true);
                break;
                default:
                break;
            }
        }

        private void DisposeTick()
        {
            if (_contractTick != null)
            {
                _contractTick.Dispose();
                _contractTick = null;
            }
        }

        public void ReplaceContract()
        {
            _logic.Commands.ReplaceContract(SlotId);
        }

        /// <summary>
        /// Tick callback for Empty and Replacing slots: the natural end of the wait, sent as
        /// UpdateContract with both flags false.
        /// </summary>
        private void OnReplacingComplete()
        {
            _contractTick.Dispose();
            _logic.Commands.UpdateContract(SlotId, false, false);
        }

        /// <summary>
        /// Tick callback for Processing: finishes the contract without the speed-up flag.
        /// </summary>
        private void OnContractComplete()
        {
            _contractTick.Dispose();
            _logic.Commands.FinishContract(SlotId, false);
        }

        /// <summary>
        /// Prices skipping the remaining time against the state's full duration. Example:
        /// Processing with a duration of 600 and EndTime 150 seconds away calls GetSpeedUpCost(150,
        /// 600, "contracts"). Empty uses the remaining time as both values, and any other state
        /// logs an error and passes 0 as the duration.
        /// </summary>
        public PlayerResources GetSpeedUpCost()
        {
            var remainingTime = EndTime - _logic.TimeProvider.GetTime();
            double initialDuration;

            switch (State)
            {
                case ContractStateId.Empty:
                initialDuration = remainingTime;
                break;
                case ContractStateId.Replacing:
                initialDuration = _logic.Defs.commonVariables.manuallyReplaceContractDelay;
                break;
                case ContractStateId.Processing:
                initialDuration = _contractSlotData.data.levelInfo.duration;
                break;
                default:
                TRACE.STACKTRACE.ERROR($"Unproper state {State} for getting duration");
                initialDuration = 0;
                break;
            }

            var gemsCost = _logic.Queries.GetSpeedUpCost(remainingTime, initialDuration, "contracts");

            return PlayerResources.Create(gemsCost);
        }

        /// <summary>
        /// Cancels the pending tick, detaches from the slot's stateChanged and drops all Updated
        /// listeners.
        /// </summary>
        public void Dispose()
        {
            DisposeTick();
             _contractSlotData.stateChanged -= OnStateChanged;
            Updated = null;
        }
    }
}
