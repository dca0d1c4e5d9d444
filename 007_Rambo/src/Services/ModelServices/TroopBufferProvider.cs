/*
 * Hands out troop buffers, each created on first request and given this service's container. There
 * is one buffer for the player's squads, one per clan war attack index, and one per NPC chain
 * event id. Clan war buffers are filled from the clan manager's squads model when created and
 * again on reset. Reset drops every buffer, so later requests build fresh ones.
 */
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Models;
using ServiceBase = Elravan.Common.ServiceBase;

namespace Rambo.Services.ModelServices
{
    public class TroopBufferProvider : ServiceBase, ITroopBufferProvider
    {
        private TroopBuffer _playerSquadsTroopBuffer;

        private readonly Dictionary<int, TroopBuffer> _clanWarTroopBuffers = new Dictionary<int, TroopBuffer>();
        private readonly Dictionary<string, TroopBuffer> _npcChainTroopBuffers = new Dictionary<string, TroopBuffer>();

        /// <summary>
        /// Created on first read and reused until Reset.
        /// </summary>
        public TroopBuffer PlayerSquadsBuffer => EnsureBuffer(ref _playerSquadsTroopBuffer);

        private TroopBuffer EnsureBuffer(ref TroopBuffer troopBuffer) => troopBuffer ?? (troopBuffer = CreateTroopBuffer());

        private TroopBuffer CreateTroopBuffer()
        {
            var troopBuffer = new TroopBuffer();
            ShareContainer(troopBuffer);
            return troopBuffer;
        }

        public void Reset()
        {
            _playerSquadsTroopBuffer = null;
            _clanWarTroopBuffers.Clear();
            _npcChainTroopBuffers.Clear();
        }

        public void ResetClanWarBuffer(int attackIndex)
        {
            // The buffer must already exist; an unknown index throws KeyNotFoundException.
            var buffer = _clanWarTroopBuffers[attackIndex];
            var squadsModel = Use<IDataCenter>().ClanManager.GetSquadsModel(attackIndex);
            buffer.Init(squadsModel);
        }
        
        public void RefreshClanWarBuffers(int resettableAttackIndex)
        {
            var clanManager = Use<IDataCenter>().ClanManager;
            var squadsModel = clanManager.GetSquadsModel(resettableAttackIndex);
            // Heroes assigned to the reset attack are removed from every other clan war buffer,
            // while that attack's own buffer is refilled from its squads model. If no buffer
            // exists for that index, only the removal happens.
            var heroesFromReset = new HashSet<int>(squadsModel.GetHeroes(null));
            
            foreach (var attackIndex in _clanWarTroopBuffers.Keys)
            {
                if (attackIndex == resettableAttackIndex)
                {
                    ResetClanWarBuffer(resettableAttackIndex);
                    continue;
                }
                
                var troopBuffer = _clanWarTroopBuffers[attackIndex];
                troopBuffer.RemoveHeroes(heroesFromReset);
            }
        }

        private TroopBuffer GetTroopBuffer<T>(IDictionary<T, TroopBuffer> buffers, T bufferId, System.Action<T> initializer = null)
        {
            if (buffers.TryGetValue(bufferId, out var buffer))
                return buffer;

            buffer = CreateTroopBuffer();
            // The buffer is stored before the initializer runs, because ResetClanWarBuffer looks
            // it up in this dictionary.
            buffers[bufferId] = buffer;
            initializer?.Invoke(bufferId);

            return buffer;
        }

        public TroopBuffer GetClanWarBuffer(int attackIndex)
        {
            return GetTroopBuffer(_clanWarTroopBuffers, attackIndex, ResetClanWarBuffer);
        }

        public TroopBuffer GetNpcChainBuffer(string eventId)
        {
            // NPC chain buffers get no initializer, so nothing fills them here.
            return GetTroopBuffer(_npcChainTroopBuffers, eventId);
        }
    }
}
