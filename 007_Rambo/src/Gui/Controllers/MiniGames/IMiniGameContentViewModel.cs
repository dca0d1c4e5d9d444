/*
 * Mini game content view model, initialized by game id and showing a localized title.
 */
using Elravan.Common;
using Elravan.Locale;

namespace Rambo.Gui.Controllers.MiniGames;

public interface IMiniGameContentViewModel : IViewModel
{
    LocalizedString Title { get; }

    void Initialize(string gameId);
}
