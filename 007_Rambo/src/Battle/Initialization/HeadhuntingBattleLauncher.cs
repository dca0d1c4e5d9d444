/*
 * Launches a clan headhunting battle against an NPC base described by the parameters passed in.
 * The battle is free and ignores shields, and the server start command receives the base id
 * together with the current user's id. The same parameters later fill the statistics event.
 */
using Elravan.Common;
using Rambo.Common;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Statistic;
using Rambo.Statistic.Events;

namespace Rambo.Battle.Initialization
{
    public class HeadhuntingBattleLauncher : BattleLauncher
	{        
		private readonly string _mapId;
		private readonly ClanBattleHHParams _params;
        
        public HeadhuntingBattleLauncher(IContainerDependent containerDependent, ClanBattleHHParams clanHHparams) : base(containerDependent)
        {
            _mapId = clanHHparams.MapId;
            _params = clanHHparams;
        }

        protected override bool IsNpc
        {
			get { return true; }
		}

        protected override string MapId
        {
			get {return _mapId; }
		}

        protected override bool IgnoreShield
        {
			get { return true; }
		}

		protected override bool IsFreeAttack
		{
			get { return true; }
		}
		        
        /// <summary>
        /// The current user's id is read when the queued task runs, not when the launcher is built.
        /// </summary>
        protected override void AddStartBattleTasks(TaskQueue<ICommonTask> queue)
        {
            TaskQueueTools.AddCallbackTask(queue, req => Logic.ServerCommands.StartHeadhuntingBattle(
                _params.HhBaseId,Logic.Data.self.userId, req));
        }

        /// <summary>
        /// DefenceUserId holds the map id, and UserScore reports the points from the parameters
        /// rather than a value measured from the battle.
        /// </summary>
        protected override void FillEventData(BattleEventBase evt, bool? win)
        {
            evt.ObjectType = "HeadHunterBase";
			evt.BaseLevel = _params.Level;
			evt.DefenceUserId = _params.MapId;
			evt.UserScore = _params.Points;
			evt.uniqueClanHHId = DataCenter.HeadhuntingModel.GetClansGroupString();
        }
    }
}
