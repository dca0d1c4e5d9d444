/*
 * Preview view model for one of the player's own base candidates, chosen by BaseIndex. It shows
 * that candidate's map data and level under the player's own name, with no energy, no power attack
 * and units always hidden.
 */
using System;
using Elravan.Common;
using Rambo.Gui.Controllers.MiniGames.DuelClub;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.PreviewScreens
{
    public class ScreenDuelClubPreviewCandidateViewModel : ScreenDuelClubPreviewViewModelBase<DuelClubPreviewCandidateInitParams>
    {
        public ScreenDuelClubPreviewCandidateViewModel(IViewModelFactory factory) : base(factory) { }

        protected override bool IsEnergyRequired => false;
        protected override bool IsPowerAttackRequired => false;

        public override void TryAttack()
        {
            // A candidate base can't be attacked, so every call throws InvalidOperationException.
            throw new InvalidOperationException("Can't attack candidate base");
        }

        protected override DuelClubMapData GetMapData(DuelClubPreviewCandidateInitParams initParams)
        {
            return Model.GetOwnBaseCandidate(initParams.BaseIndex);
        }

        protected override int? GetEnemyLevel(DuelClubPreviewCandidateInitParams initParams)
        {
            return GetMapData(initParams).level;
        }

        protected override string GetEnemyName(DuelClubPreviewCandidateInitParams initParams)
        {
            return DataCenter.PlayerModel.Name;
        }

        protected override bool GetUnitsVisible()
        {
            return false;
        }
    }
}
