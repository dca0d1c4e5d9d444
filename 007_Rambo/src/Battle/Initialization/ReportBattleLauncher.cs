/*
 * Launches a battle from a stored battle report, fitting it into the BattleLauncher flow. It
 * supplies the map and the aggressor's clan, queues the server commands that start the report
 * battle, fills the entry screen with the aggressor's name, level and rating, and tags statistic
 * events as a battle report.
 */
using Elravan.Common;
using Rambo.Statistic.Events;
using Rambo.Common;
using Rambo.Gui.Controllers;
using evtedor.battle;
using Rambo.Statistic;

namespace Rambo.Battle.Initialization
{
	public class ReportBattleLauncher : BattleLauncher
	{
		private readonly int _battleReportId;
		private readonly string _agressorClanId;
		private readonly string _mapId;

		public ReportBattleLauncher(IContainerDependent containerDependent, int battleReportId, string mapId) : base(containerDependent)
		{
			_battleReportId = battleReportId;
			_mapId = mapId;
			// Read at construction, so the report must already be in battleReports when the
			// launcher is created.
			_agressorClanId = Logic.Data.self.battleReports[_battleReportId].aggressorClanId;
		}

		protected override string MapId { get { return _mapId; } }
		protected override string ClanId { get { return _agressorClanId; } }

		protected override void AddStartBattleTasks(TaskQueue<ICommonTask> queue)
		{
			//If reward is not there (means the battle was not finished successfully upon earlier attempt), so we need to re-apply get_battle_report command
			if (Logic.Data.self.battleReports.ContainsKey(_battleReportId) && Logic.Data.self.battleReports[_battleReportId].battleReward == null)
			{
				TaskQueueTools.AddCallbackTask(queue, callback => Logic.Commands.SetBattleReportBattleReward(_battleReportId, callback));
			}
			// Always queued after any reward step; SpendReal comes from BattleLauncher, and each
			// command is wrapped as a callback task in the queue.
			TaskQueueTools.AddCallbackTask(queue, callback => Logic.Commands.StartBattleReportBattle(_battleReportId, SpendReal, callback));
		}

		protected override ScreenBattleEntry CreateScreenBattleEntry()
		{
			var report = Logic.Data.self.battleReports[_battleReportId];
			return new ScreenBattleEntry { EnemyName = report.aggressorName, EnemyLevel = report.aggressorLevel, EnemyRating = report.aggressorRating };
		}

		protected override string GetCloseButtonText()
		{
			return "go_home";
		}

		protected override void FillEventData(BattleEventBase evt, bool? win)
		{
			evt.AttemptNum = 0;
			// A missing exp value is treated as 0 when computing the base level.
			evt.BaseLevel = Logic.Queries.GetLevel(Logic.Data.owner.player.exp ?? 0);
			evt.ObjectType = "battleReport";
			evt.DefenceUserId = Logic.Data.self.battleReports[_battleReportId].aggressorId;
		}
	}
}
