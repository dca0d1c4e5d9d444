/*
 * Preview parameters that add an integer BaseIndex, fixed at construction, to the inherited
 * MiniGameId.
 */
namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class DuelClubPreviewCandidateInitParams : DuelClubPreviewInitParams
    {
        public DuelClubPreviewCandidateInitParams(string miniGameId, int baseIndex) : base(miniGameId)
        {
            BaseIndex = baseIndex;
        }

        public int BaseIndex { get; private set; }
    }
}
