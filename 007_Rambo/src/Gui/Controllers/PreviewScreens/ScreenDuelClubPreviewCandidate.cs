/*
 * Preview screen for one of the player's own base candidates. It uses the same preview resource
 * path as the other duel club previews and passes attack requests to a view model whose TryAttack
 * throws.
 */
using Elravan.Common;
using Rambo.Gui.Controllers.MiniGames.DuelClub;
using Rambo.Models.Competition.DuelClub;
using Rambo.Services.ModelServices.Events;
using lanvetor.rambo.gameData;
using Localization = Elravan.Locale.LocalizedStringExtensions;
using LocalizedString = Elravan.Locale.LocalizedString;

namespace Rambo.Gui.Controllers.PreviewScreens
{
    [Resource("Gui/Preview/ScreenPreview")]
    public class ScreenDuelClubPreviewCandidate : ScreenDuelClubPreview<ScreenDuelClubPreviewCandidateViewModel>
    {
        protected override void StartAttack()
        {
            ViewModel.TryAttack();
        }
    }
}
