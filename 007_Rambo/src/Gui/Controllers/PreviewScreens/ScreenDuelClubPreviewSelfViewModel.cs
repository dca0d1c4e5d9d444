/*
 * Preview view model for the player's own base. Its map data comes from the own base data and the
 * name shown is the player's. Energy, power attack and units appear only in the BaseModification
 * state.
 */
using Elravan.Common;
using Rambo.Gui.Controllers.MiniGames.DuelClub;
using Rambo.Models.Competition.DuelClub;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.PreviewScreens
{
    public class ScreenDuelClubPreviewSelfViewModel : ScreenDuelClubPreviewViewModelBase<DuelClubPreviewInitParams>
    {
        public ScreenDuelClubPreviewSelfViewModel(IViewModelFactory factory) : base(factory) { }


        protected override bool IsEnergyRequired => Model.State == DuelClubState.BaseModification;

        protected override bool IsPowerAttackRequired => Model.State == DuelClubState.BaseModification;

        protected override DuelClubMapData GetMapData(DuelClubPreviewInitParams initParams)
        {
            return Model.GetOwnBaseData();
        }

        protected override int? GetEnemyLevel(DuelClubPreviewInitParams initParams)
        {
            return GetMapData(initParams).level;
        }

        protected override string GetEnemyName(DuelClubPreviewInitParams initParams)
        {
            return DataCenter.PlayerModel.Name;
        }

        protected override bool GetUnitsVisible()
        {
            // Units show only when the game is in BaseModification and at least one squad is not
            // empty.
            return Model.State == DuelClubState.BaseModification && base.GetUnitsVisible();
        }

    }
}
