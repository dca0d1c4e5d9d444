/*
 * An attack entry that previews a map instead of attacking. It costs nothing, and its texts come
 * from fixed locale keys. Launch opens the own-map preview on the OwnMap stage or the opponent's
 * map on the Leaderboard stage, and logs an error otherwise.
 */
using Rambo.Gui.Controllers.Elements.BattleModifiers;
using Rambo.Services.ModelServices;
using UnityEngine;
using Elravan.Locale;
using Rambo.Models.Competition.DuelClub;
using Elravan.Log;
using Rambo.Services.ModelServices.Events;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class PreviewAttackEntry : AttackEntry
    {
        #region Constructor
        public PreviewAttackEntry()
        {
        }

        #endregion

        #region Abstract properties

        public override LocalizedString DescriptionText { get { return "duel_club_power_attack_preview_text".Localize(); } }

        public override LocalizedString ButtonText { get { return "preview_base".Localize(); } }

        public override int Cost { get { return 0; } }

        /// <summary>
        /// Always true, so unlike PowerAttackEntry the button depends neither on the stage nor on
        /// an opponent being set.
        /// </summary>
        public override bool IsButtonEnabled { get { return true; } }

        #endregion

        #region Public methods

        public override void Launch()
        {
            var stage = Model.Stage;
            if (stage != null)
            {
                switch (stage.Value)
                {
                    case StageType.OwnMap:
                        GameStateManager.DuelClubOwnMapPreview(GameId);
                        return;
                    case StageType.Leaderboard:
                        // Passes OpponentId as it was set through SetOpponentId.
                        GameStateManager.DuelClubOpponentMapPreview(GameId, OpponentId);
                        return;
                }
            }

            Tracer.LogError("Attempt to start preview at wrong stage!", TagType.Gui);
        }


        #endregion
    }
}
