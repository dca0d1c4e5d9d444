/*
 * Supplies the localized title of the duel club game-over content, with no other state.
 */
using Elravan.Locale;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class GameOverViewModel : DuelClubViewModel, IMiniGameContentViewModel
    {
        public GameOverViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        public Elravan.Locale.LocalizedString Title
        {
            get
            {
                return "duel_club_game_over_title".Localize();
            }
        }
    }
}
