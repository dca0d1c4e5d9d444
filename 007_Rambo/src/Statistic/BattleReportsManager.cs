using System;
using System.Collections.Generic;
using System.Linq;
using Rambo.Clan;
using Rambo.SharedLogic;
using lanvetor.rambo.battleReport;

namespace Rambo.Statistic
{
    /// <summary>
    /// Watches the player's battle reports: counts the ones not yet viewed, marks them viewed,
    /// gives the clan war reports and announces a clan war's end report once.
    /// </summary>
    public class BattleReportsManager
    {
        private const string WarEndType = "clanWarEnd";
        private const string CarrierBattleType = "clanWarBattleCarrier";
        private const string BaseBattleType = "clanWarBattleBase";

        private static readonly string[] ClanReportTypes = { "clanWarBegin", WarEndType, CarrierBattleType, BaseBattleType };

        private readonly ISharedLogic _logic;
        private lanvetor.DispatchingDictionary<int, BattleReport, BattleReport> _reports;
        private bool _initializerDone;

        public BattleReportsManager(ISharedLogic logic)
        {
            _logic = logic;
        }

        public event Action ReportsCountChanged;
        public event Action<BattleReport> WarEndReportReceived;

        /// <summary>
        /// Runs each time the data arrives; the reports of the earlier data are let go.
        /// </summary>
        public void Init()
        {
            if (_reports != null)
            {
                _reports.ItemChanged -= OnReportChanged;
            }

            // The player's data comes anew (self) with each switch back to his own map.
            _logic.Data.selfChanged -= OnSelfChanged;
            _logic.Data.selfChanged += OnSelfChanged;
            _reports = _logic.Data.self.battleReports;
            _reports.ItemChanged += OnReportChanged;
            RaiseReportsCountChanged();
        }

        private void OnSelfChanged(lanvetor.rambo.gameData.PlayerData self)
        {
            Init();
        }

        /// <summary>
        /// A war end report that came while the game was loading is announced now.
        /// </summary>
        public void OnInitializerDone()
        {
            _initializerDone = true;
            var warEnd = _reports.Values.Where(IsNew).FirstOrDefault(r => r.type == WarEndType);
            if (warEnd != null)
            {
                AnnounceWarEnd(warEnd);
            }
        }

        public int NewBattleReportsCount()
        {
            return _reports == null ? 0 : _reports.Values.Count(IsNew);
        }

        /// <summary>
        /// Marks every report viewed, by the types of those still new.
        /// </summary>
        public void MarkReportsAsViewed()
        {
            var types = _reports.Values.Where(IsNew).Select(r => r.type).Distinct().ToArray();
            if (types.Length == 0)
            {
                return;
            }

            _logic.Commands.MarkReportsAsViewed(types, RaiseReportsCountChanged);
        }

        /// <summary>
        /// The reports of the clan war battles (on bases and on carriers).
        /// </summary>
        public List<BattleReport> GetClanBattleReports()
        {
            return _reports.Values.Where(r => r.type == CarrierBattleType || r.type == BaseBattleType).ToList();
        }

        /// <summary>
        /// Removes every clan war report, as when the player leaves the clan.
        /// </summary>
        public void RemoveAllClanBattleReports()
        {
            _logic.Commands.RemoveBattleReports(ClanReportTypes, RaiseReportsCountChanged);
        }

        /// <summary>
        /// Each player's attacks and defences in the clan war battles since the war began, keyed
        /// by player id.
        /// </summary>
        public Dictionary<string, PlayerBattlesStatistic> GetPlayersBattleReport(double warStartTime)
        {
            var result = new Dictionary<string, PlayerBattlesStatistic>();
            foreach (var report in GetClanBattleReports().Where(r => r.time >= warStartTime))
            {
                var isCarrier = report.type == CarrierBattleType;
                GetStatistic(result, report.aggressorId).PlayerAttacks.Add(new PlayerBattleInfo(report.success, report.targetId, isCarrier, isCarrier ? (float)report.damage.GetValueOrDefault() : 0f));
                if (!isCarrier)
                {
                    GetStatistic(result, report.targetId).PlayerDefends.Add(new PlayerBattleInfo(!report.success, report.aggressorId));
                }
            }

            return result;
        }

        private static PlayerBattlesStatistic GetStatistic(Dictionary<string, PlayerBattlesStatistic> statistics, string userId)
        {
            PlayerBattlesStatistic statistic;
            if (!statistics.TryGetValue(userId, out statistic))
            {
                statistic = new PlayerBattlesStatistic();
                statistics[userId] = statistic;
            }

            return statistic;
        }

        private void OnReportChanged(int id, BattleReport report)
        {
            RaiseReportsCountChanged();
            if (_initializerDone && report != null && report.type == WarEndType && IsNew(report))
            {
                AnnounceWarEnd(report);
            }
        }

        /// <summary>
        /// The end report is marked viewed as it is announced, so it is announced once.
        /// </summary>
        private void AnnounceWarEnd(BattleReport report)
        {
            _logic.Commands.MarkReportsAsViewed(new[] { WarEndType }, RaiseReportsCountChanged);
            if (WarEndReportReceived != null)
            {
                WarEndReportReceived(report);
            }
        }

        private static bool IsNew(BattleReport report)
        {
            return report.viewed != true;
        }

        private void RaiseReportsCountChanged()
        {
            if (ReportsCountChanged != null)
            {
                ReportsCountChanged();
            }
        }
    }
}
