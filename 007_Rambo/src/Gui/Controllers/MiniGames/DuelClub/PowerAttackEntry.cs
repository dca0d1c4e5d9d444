/*
 * An attack entry for the power attack chosen with SetPowerAttack. Its cost is the model's total
 * attack cost for that attack. Its description lists the effect text of each modifier of that
 * attack. Its button state depends on the model's stage. Launch starts an own-base or an
 * opponent-base battle according to the stage, and logs an error when the stage is missing or is
 * another value.
 */
using Rambo.Gui.Controllers.Elements.BattleModifiers;
using Rambo.Services.ModelServices;
using UnityEngine;
using Elravan.Locale;
using Rambo.Models.Competition.DuelClub;
using Elravan.Log;
using System.Text;
using Rambo.Services.ModelServices.Events;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class PowerAttackEntry : AttackEntry
    {
        #region Private fields

        int _powerAttackId;
        /// <summary>
        /// Optional colour passed to the effect text of each modifier; null is passed along as it
        /// is.
        /// </summary>
        Color? _descriptionValueColor;

        #endregion

        #region Abstract properties

        public override LocalizedString DescriptionText { get { return GetDescriptionText(); } }

        public override LocalizedString ButtonText { get { return "start_battle".Localize(); } }

        public override int Cost { get { return Model.GetTotalAttackCost(_powerAttackId); } }

        public override bool IsButtonEnabled { get { return CanAttack(); } }
        
        #endregion

        #region Public methods

        public void SetPowerAttack(int powerAttackId)
        {
            _powerAttackId = powerAttackId;
        }

        public void SetDescriptionValueColor(Color? descriptionValueColor)
        {
            _descriptionValueColor = descriptionValueColor;
        }

        public override void Launch()
        {
            var stage = Model.Stage;
            if (stage != null)
            {
                // OwnMap attacks the player's own base; Leaderboard attacks the opponent set
                // through SetOpponentId.
                switch (stage.Value)
                {
                    case StageType.OwnMap:
                        GameStateManager.StartDuelClubOwnBaseBattle(GameId, _powerAttackId);
                        return;
                    case StageType.Leaderboard:
                        GameStateManager.StartDuelClubOpponentBaseBattle(GameId, _powerAttackId, OpponentId);
                        return;
                }
            }

            Tracer.LogError("Attempt to start attack at wrong stage!", TagType.Gui);
        }

        LocalizedString GetDescriptionText()
        {
            var sb = new StringBuilder();

            var modifiers = Model.GetPowerAttackModifiers(_powerAttackId);
            // One line per modifier, so two modifiers give two lines joined by a newline.
            foreach (var modifierIdx in modifiers)
            {
                sb.AppendLine(BattleModifierHelper.GetEffectText(Use<SharedLogic.ISharedLogic>(), modifierIdx, _descriptionValueColor));
            }

            // Drops the final newline added by AppendLine; with no modifiers, there is nothing
            // to drop.
            if (sb.Length > 0) sb.Length -= 1; //remove last \n
            return sb.ToString().AsLocalized();
        }

        bool CanAttack()
        {
            var stage = Model.Stage;
            if (stage != null)
            {
                // On the leaderboard stage an attack needs a chosen opponent; any other stage or a
                // missing stage disables the button.
                switch (stage.Value)
                {
                    case StageType.OwnMap:
                        return Model.CanAttackOwnMap;
                    case StageType.Leaderboard:
                        return OpponentId != null;
                }
            }
            return false;
        }

        #endregion
    }
}
