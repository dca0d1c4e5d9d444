/*
 * Takes only the mini-game entries that carry duel-club data, one DuelClubGameModel each.
 */
using lanvetor.rambo.gameData;

namespace Rambo.Models.Competition.DuelClub
{
    public class DuelClubGamesModel : MiniGamesModel<DuelClubGameModel>
    {
        protected override bool CanProcess(MiniGameData gameData)
        {
            return gameData.duelClub != null;
        }
    }
}
