/*
 * Base for the attack options offered in the duel club. Each entry exposes a description, button
 * text, cost and enabled flag, and runs its action in Launch. Callers set GameId and OpponentId
 * before use. Model looks up the game model by GameId on every access, so SetGameId must be called
 * first.
 */
using Rambo.Common;
using Rambo.Models.Competition.DuelClub;
using Rambo.Services.ModelServices;
using Elravan.Locale;
using UnityEngine;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public abstract class AttackEntry : ContainerDependent
    {
        #region Own properties

        protected string GameId { get; private set; }

        /// <summary>
        /// May stay null; subclasses check it where an opponent is required.
        /// </summary>
        protected string OpponentId { get; private set; }

        protected DuelClubGameModel Model { get {return Use<IDataCenter>().DuelClubGamesModel[GameId]; }}

        #endregion
        
        #region Abstract properties
        
        public abstract LocalizedString DescriptionText { get; }

        public abstract LocalizedString ButtonText { get; }

        public abstract int Cost { get; }

        public abstract bool IsButtonEnabled { get; }

        #endregion

        #region Public members

        public void SetGameId(string gameId)
        {
            GameId = gameId;
        }

        public void SetOpponentId(string opponentId)
        {
            OpponentId = opponentId;
        }

        public abstract void Launch();

        #endregion
    }
}
