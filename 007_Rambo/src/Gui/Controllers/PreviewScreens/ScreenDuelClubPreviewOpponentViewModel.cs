/*
 * Preview view model for a duel club opponent. It reads the opponent's map data and name from the
 * game model by opponent id. Energy, power attack and units appear only while the game is in the
 * Competition state.
 */
using Elravan.Common;
using Rambo.Gui.Controllers.MiniGames.DuelClub;
using Rambo.Models.Competition.DuelClub;
using Rambo.Social;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.PreviewScreens
{
    public class ScreenDuelClubPreviewOpponentViewModel : ScreenDuelClubPreviewViewModelBase<DuelClubPreviewOpponentInitParams>
    {
        public ScreenDuelClubPreviewOpponentViewModel(IViewModelFactory factory) : base(factory) { }

        protected override bool IsEnergyRequired => Model.State == DuelClubState.Competition;
        protected override bool IsPowerAttackRequired => Model.State == DuelClubState.Competition;

        protected override DuelClubMapData GetMapData(DuelClubPreviewOpponentInitParams initParams)
        {
            return GetOpponentData(initParams.OpponentId).MapData;
        }

        protected override int? GetEnemyLevel(DuelClubPreviewOpponentInitParams initParams)
        {
            return GetMapData(initParams).level;
        }

        protected override string GetEnemyName(DuelClubPreviewOpponentInitParams initParams)
        {
            return GetOpponentData(initParams.OpponentId).Name;
        }

        protected override PowerAttackViewModel CreatePowerAttackViewModel(DuelClubPreviewOpponentInitParams initParams)
        {
            // The base creates the power attack view model and initializes it with the mini game
            // id; the opponent id is then set on it as well.
            PowerAttackViewModel viewModel = base.CreatePowerAttackViewModel(initParams);
            viewModel.SetOpponentId(initParams.OpponentId);
            return viewModel;
        }

        protected override bool GetUnitsVisible()
        {
            // Units show only in the Competition state and only when at least one squad is not
            // empty; the state is checked first.
            return Model.State == DuelClubState.Competition && base.GetUnitsVisible();
        }

        protected DuelClubPlayerGameData GetOpponentData(string opponentId) => Model.GetOpponentData(opponentId);
    }
}
