/*
 * Preview parameters that add an opponent id, kept in a readonly field, to the inherited mini game
 * id.
 */
namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class DuelClubPreviewOpponentInitParams : DuelClubPreviewInitParams
    {
        public readonly string OpponentId;

        public DuelClubPreviewOpponentInitParams(string miniGameId, string opponentId) : base(miniGameId)
        {
            OpponentId = opponentId;
        }
    }
}
