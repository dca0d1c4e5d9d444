/*
 * Base parameter object for Duel Club previews; it holds only the mini game id, which is set once
 * at construction.
 */
namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class DuelClubPreviewInitParams
    {
        public DuelClubPreviewInitParams(string miniGameId)
        {
            MiniGameId = miniGameId;
        }

        public string MiniGameId { get; private set; }
    }
}
