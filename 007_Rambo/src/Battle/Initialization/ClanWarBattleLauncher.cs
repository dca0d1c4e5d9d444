/*
 * Launches an NPC battle against the map currently pending in one district during the first period
 * of a clan war. The map id is read once when the launcher is built, the server start command is
 * queued by district, and when the battle ends control returns to the clan global map.
 */
using Elravan.Common;
using Rambo.Battle;
using Rambo.Battle.Initialization;
using Rambo.SharedLogic;
using Rambo.Statistic;
using Rambo.Statistic.Events;

// ReSharper disable once CheckNamespace
namespace Rambo.Battle.Initialization
{
    public class ClanWarBattleLauncher : BattleLauncher
    {
        private readonly int _districtId;
        private readonly string _mapId;

        public ClanWarBattleLauncher(IContainerDependent containerDependent, int districtId)
            : base(containerDependent)
        {
            _districtId = districtId;
            // The map is captured at construction, so a later change to the district's pending map
            // does not affect this launcher.
            _mapId = Logic.Data.self.clanWarFirstPeriod.districts[_districtId].state.pending.currentMap.mapId;
        }

        protected override bool IgnoreShield
        {
            get { return true; }
        }

        protected override bool IsNpc
        {
            get { return true; }
        }

        protected override string MapId
        {
            get { return _mapId;}
        }

        protected override void AddStartBattleTasks(TaskQueue<ICommonTask> queue)
        {
            Common.TaskQueueTools.AddCallbackTask(queue, req => Logic.Commands.StartClanWarFirstPeriodBattle(_districtId, SpendReal, req));
        }

        protected override void BattleEnd()
        {
            GameStateManager.OpenClanGlobalMap();
        }

        /// <summary>
        /// BaseLevel comes from npcBases keyed by MapId, so the pending map id must also be an NPC
        /// base key; DefenceUserId holds the map id because there is no defending user.
        /// </summary>
        protected override void FillEventData(BattleEventBase evt, bool? win)
        {
            evt.BaseLevel = Logic.Defs.npcBases[MapId].level;
            evt.ObjectType = "clanFirstPeriod";
            evt.DefenceUserId = MapId;
        }
    }
}
