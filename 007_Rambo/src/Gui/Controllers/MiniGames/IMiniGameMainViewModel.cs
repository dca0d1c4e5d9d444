/*
 * Two contracts for mini-games: a main content view model that reports whether the game is over,
 * and a listener view model that is told when the mini-game changes.
 */
using Elravan.Locale;
using Rambo.Models.Competition;
using Rambo.Models.Competition.DuelClub;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.GlobalMap;
using Elravan.Common;
using evtedor.battle;
using Elravan.Server;
using Rambo.Services;

namespace Rambo.Gui.Controllers.MiniGames {
    public interface IMiniGameMainViewModel : IMiniGameContentViewModel {
        bool IsOver { get; }
    }

    public interface IMiniGameMainViewModelListener : IViewModel {
        void OnMiniGameChanged();
    }

}
