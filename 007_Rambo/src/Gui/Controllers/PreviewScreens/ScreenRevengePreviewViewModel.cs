/*
 * Fills the preview for a revenge attack from a stored battle report. Init looks up the report,
 * takes the aggressor's name, level and rating and the report's battle reward, then calls the base
 * Init. TryAttack starts the battle for that report on the stored map.
 */
using Rambo.Models;
using lanvetor.rambo.battleReport;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.PreviewScreens
{
    public class ScreenRevengePreviewViewModel : ScreenPreviewViewModel
    {
        #region Static fields

        /// <summary>
        /// Static, like _mapId, so Reinit can rebuild the screen from the last report id.
        /// </summary>
        private static int _battleReportId;

        #endregion

        #region Fields

        private BattleReport _report;

        #endregion
        
        public ScreenRevengePreviewViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        public void Init(int battleReportId, string id)
        {
            CanRefreshBindings = true;
            
            _mapId = id;
            _battleReportId = battleReportId;
            
            _report = Logic.Data.self.battleReports[_battleReportId];
            var data = Logic.Data.owner;
            var useData = data != null;
            // When owner data is loaded, its experience (null counted as 0) and rating are used;
            // otherwise the values saved in the report are used.
            var level = useData ? Logic.Queries.GetLevel(data.player.exp ?? 0) : _report.aggressorLevel;
            var name = _report.aggressorName;
            var rating = useData ? data.player.rating ?? 0 : _report.aggressorRating;
            var reward = Logic.Data.self.battleReports[_battleReportId].battleReward;

            Init(name, level, rating, reward);
        }

        public override void Reinit()
        {
            Init(_battleReportId, _mapId);
        }

        public override void TryAttack()
        {
            GameStateManager.StartBattleReportBattle(_battleReportId, _mapId);
        }

        protected override int GetClanChestRewardFromDef()
        {
            return Logic.Defs.clanChest.pointsPerWin.revenge;
        }

        protected override PlayerResources GetTotalResources()
        {
            // The total includes the bonus, so each reward row shows the stake plus the part of
            // the bonus beyond it.
            return PlayerResources.Create(Logic.Queries.CalculateBattleReportRewardWithBonus(_battleReportId).resources);
        }
    }
}
