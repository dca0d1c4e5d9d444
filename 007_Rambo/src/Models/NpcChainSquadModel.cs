/*
 * Supplies the squads of one NPC chain slot to the squad model base, reading them from the slot's
 * chain event in the player's game data. SetChainId unhooks the previous slot, then hooks the new
 * one. The hooks are a handler on the chain's state changes, which sends a statistics event when
 * the chain starts, and a global tick at the chain's end time, which calls the NPC chains model's
 * UpdateNpcChains. The same hooks are made when game data is initialised and removed on dispose;
 * per-squad hero and unit changes are refused.
 */
using System;
using Elravan.Common;
using Rambo.SharedLogic;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    public class NpcChainSquadModel : SquadsModel
    {
        private const int ChainStartedState = 1;
        private const int EmptyHeroId = -1;

        private string _npcChainSlotId = null;
        /// <summary>
        /// Pending tick for the current chain's end; at most one is held, since UpdateFinishTick
        /// disposes the previous one before adding another.
        /// </summary>
        private ITickEvent _finishTick = null;
        
        public NpcChainSquadModel()
        {
        }

        /// <summary>
        /// Only the change to the started state is reported, and nothing is sent if the statistics
        /// system cannot create the event object.
        /// </summary>
        private void OnStateChanged(int state)
        {
            if (state != ChainStartedState)
                return;

            if (!StatisticSystem.TryCreateEvent(out NpcChainStartedEvent evt))
                return;
            
            var queryNpcChain = Logic.Queries.NpcChain;
            var chainData = queryNpcChain.GetChainEvent(_npcChainSlotId);
            var stage = queryNpcChain.GetCurrentStage(_npcChainSlotId);
            var eventType = DataCenter.NpcChainsModel.GetEvenTypeForStat(_npcChainSlotId);
            
            evt.Count = ChainStartedState;
            evt.Difficulty = chainData.difficulty;
            evt.Stage = queryNpcChain.GetCurrentStageIndex(_npcChainSlotId).ToString();
            evt.DefId = stage.chain;
            // Set id, or "none" when the chain def has none, then the stat event type and the slot
            // id, joined with underscores.
            evt.QuestId = $"{Logic.Defs.npcChains.events[_npcChainSlotId].chainsSetId ?? "none"}_{eventType}_{_npcChainSlotId}";
            evt.NavalHq = DataCenter.ClanManager.ClanHeadquartersLevel;
            
            StatisticSystem.SendEvent(evt);
        }

        /// <summary>
        /// Fails when no slot is chosen, game data is not loaded, or the player's chain dictionary
        /// lacks the slot; every hook and GetSquadsData go through this lookup.
        /// </summary>
        private bool TryGetChainData(out ChainEvent chainData)
        {
            chainData = null;
            if (string.IsNullOrEmpty(_npcChainSlotId) || Logic.Data == null)
                return false;
            
            var npcChainDict = Logic.Data.self.npcChains;
            if (npcChainDict == null || !npcChainDict.ContainsKey(_npcChainSlotId))
                return false;
            
            chainData = npcChainDict[_npcChainSlotId];
            return true;
        }

        private void DisposeFinishTick()
        {
            if (_finishTick != null)
            {
                _finishTick.Dispose();
            }
            _finishTick = null;
        }
        
        private void UpdateFinishTick(ChainEvent data)
        {
            DisposeFinishTick();
            _finishTick = Logic.GlobalTicks.AddAt(data.endTime, DataCenter.NpcChainsModel.UpdateNpcChains);
        }
        
        private void Initialize()
        {
            if (!TryGetChainData(out ChainEvent chainData))
                return;
            
            chainData.stateChanged += OnStateChanged;
            UpdateFinishTick(chainData);
        }

        /// <summary>
        /// The tick is dropped even when the chain has left the data, but the handler can only be
        /// removed while the chain is still found.
        /// </summary>
        private void Uninitialize()
        {
            DisposeFinishTick();
            
            if (!TryGetChainData(out ChainEvent chainData))
                return;
            
            chainData.stateChanged -= OnStateChanged;
        }

        protected override DispatchingDictionary<int, Squad, Squad> GetSquadsData()
        {
            return TryGetChainData(out ChainEvent chainData) ? chainData.squads : null;
        }

        protected override void OnDataInited(GameData gameData)
        {
            base.OnDataInited(gameData);
        
            Initialize();
        }
        
        protected override void OnDispose()
        {
            Uninitialize();
            base.OnDispose();
        }
        
        /// <summary>
        /// A repeated id changes nothing; Uninitialize must run while the old id is still set,
        /// because it looks the chain up by that id to unsubscribe.
        /// </summary>
        public void SetChainId(string npcChainSlotId)
        {
            if (_npcChainSlotId == npcChainSlotId)
                return;
            
            //delete old Npc Chain
            Uninitialize();
            
            _npcChainSlotId = npcChainSlotId;
            
            //create new Npc Chain
            ResetData();
            Initialize();
        }

        /// <summary>
        /// A chain's squads can't be edited one at a time, so both single-item setters throw.
        /// </summary>
        public override void SetHero(int squadId, int? heroId, Action callback)
        {
            throw new NotSupportedException("Setting single hero for npc chain is not allowed");
        }

        public override void SetUnits(int squadId, string unitDefId, bool spendReal, bool instant, Action callback)
        {
            throw new NotSupportedException("Setting single unit for npc chain is not allowed");
        }
        
    }
}
