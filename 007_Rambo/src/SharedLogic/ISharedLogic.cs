using System;
using System.Collections.Generic;

using Rambo.Common;
using evtedor.modules.perks;

using Elravan.SharedLogic;
using Elravan.Server;
using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.SharedLogic
{
    public interface ISharedLogic : ISharedLogicBase<GameCommandAPI, QueryAPI, DefData, lanvetor.rambo.gameData.GameData>, Elravan.Common.IContainerDependent
    {
        event Action CommandExecuted;
        event Action<string> CommandFailed;

        event Action<ClanData> ClanChanged;

        event Action<ServerCommandTask> ClanCommandExecute;
        event Action<ServerCommandTask> ClanCommandComplete;
        event Action<ServerCommandTask> ClanCommandError;
        event Action<IProcessingTask> ProcessingQueueError;
        event Action<string> ClanJoined;
        event Action<int> ClanDonateLevelReached;
        event Action<ClanData, bool> ClanRemoved;
        event Action<string> ClanCreateError;

        event Action ClanRequestRejected;
        event Action<string, string> OfferGenerated;
        event Action<string> SubscriptionRenewed;

        ServerCommandAPI<ServerCommandTask> ServerCommands { get; }
        event Action<string, string, int, int> NameChanged;
        event Action<int, string> OfferwallAwardReceived;
        event Action<ChainEvent> ChainEventSpawned;
        event Action<int> HeroAbilitiesChanged;
        event Action<VideoRewardReceivedData> VideoRewardReceived;

#if !NUKEN_SERVER

        ClanData Clan { get; }

#pragma warning disable S3218 // Inner class members should not shadow outer class "static" or type members
        IDisposable DisableBatchAutoSending(string reason);
#pragma warning restore S3218 // Inner class members should not shadow outer class "static" or type members

        IProcessingTask SendBatchForce();
        IProcessingTask SendBatch();

        IProcessingTask Switch(string mapId, bool isNpc);

        void SetClanData(ClanData clanData);
        void SetClanData(object clanData);

        event Action BatchChangesApplied;

#pragma warning disable S2365 // Properties should not make collection or array copies
        evtedor.battle.skills.SkillDef GetBattleHeroSkillDef(string skillId);
#pragma warning restore S2365 // Properties should not make collection or array copies

        string SessionId { get; }
        event Action<string> ServiceUsed;

        IPerksProvider GetTargetPerkProvider();
        IPerksProvider GetSelfPerkProvider();
        IPerksProvider GetClanPerkProvider(Dictionary<string, Dictionary<string, int>> trees);
        IPerksProvider GetEmptyPerkProvider();
#endif

        event Action ApplyChangesStarted;
        event Action ApplyChangesCompleted;

        evtedor.modules.maplayouts.MapLayoutQuerires MapLayoutQuerires { get; }

        Elravan.Common.ITickScheduler GlobalTicks { get; }
        Elravan.Common.ITickScheduler MapTicks { get; }

        string SerializedStateBeforeLastBatch { get; }

        void Init(ProcessingQueue queue);
    }
}
