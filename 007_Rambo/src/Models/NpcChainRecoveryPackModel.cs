/*
 * Keeps one global tick scheduled at the next recovery pack spawn time of one NPC chain slot and
 * sends CheckNpcChainsCharge when it fires. Each change to the slot's consumables reschedules the
 * tick and raises recoveryPacksChanged, while the getters read counts and times through the
 * NpcChain queries. Dispose detaches from the chain data and cancels the pending tick.
 */
using System;
using Elravan.Common;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    public class NpcChainRecoveryPackModel : IDisposable
    {
        private readonly ISharedLogic _logic;
        private readonly string _npcChainSlotId;
        private ITickEvent _nextSpawnTick;
        private ChainEvent _eventData;

        public NpcChainRecoveryPackModel(string npcChainSlotId, ISharedLogic logic)
        {
            _npcChainSlotId = npcChainSlotId;
            _logic = logic;

            _eventData = _logic.Data.self.npcChains[_npcChainSlotId];
            _eventData.consumablesChanged += OnRecoveryPacksChanged;
            AddTickOnNextSpawn();
        }

        public event Action recoveryPacksChanged;

        public double GetNextSpawnTime()
        {
            // The next spawn time is computed relative to the current time.
            var time = _logic.TimeProvider.GetTime();
            return _logic.Queries.NpcChain.GetNextSpawnTime(_npcChainSlotId, time);
        }

        public int GetRecoveryPacksNumber()
        {
            return _logic.Queries.NpcChain.GetRecoveryPacksNumber(_npcChainSlotId);
        }

        public int GetRecoveryPacksCapacity()
        {
            return _logic.Queries.NpcChain.GetRecoveryPacksCapacity(_npcChainSlotId);
        }

        /// <summary>
        /// The tick does not reschedule itself; a new tick comes only from construction or a
        /// consumables change.
        /// </summary>
        private void OnNextSpawnTimeTick()
        {
            _logic.Commands.CheckNpcChainsCharge();
        }

        private void AddTickOnNextSpawn()
        {
            // The previous tick is disposed first so only one is ever pending.
            DisposeTick();
            _nextSpawnTick = _logic.GlobalTicks.AddAt(GetNextSpawnTime(), OnNextSpawnTimeTick);
        }

        private void OnRecoveryPacksChanged(NpcChainsConsumableRecord a)
        {
            AddTickOnNextSpawn();
            if (recoveryPacksChanged != null)
                recoveryPacksChanged();
        }

        private void DisposeTick()
        {
            if (_nextSpawnTick != null)
                _nextSpawnTick.Dispose();

            _nextSpawnTick = null;
        }

        public void Dispose()
        {
            _eventData.consumablesChanged -= OnRecoveryPacksChanged;
            DisposeTick();
        }
    }
}
