/*
 * Supplies troop buffers: one for player squads, plus buffers looked up by clan war attack index
 * or NPC chain event id. Clan war buffers can be reset by index or refreshed using a resettable
 * index.
 */
using JetBrains.Annotations;
using Elravan.Common;
using Rambo.Models;
using evtedor.battle;
using lanvetor.rambo.gameData;

namespace Rambo.Services.ModelServices {
    public interface ITroopBufferProvider : IModelService {
        TroopBuffer PlayerSquadsBuffer { get; }

        TroopBuffer GetClanWarBuffer(int attackIndex);

        TroopBuffer GetNpcChainBuffer(string eventId);

        void ResetClanWarBuffer(int attackIndex);

        void RefreshClanWarBuffers(int resettableAttackIndex);
    }
}
