/*
 * Adds duel club data to the preview screen view model: unit visibility, a prohibited-units flag,
 * modifier, power attack and energy view models, and a state-changed flag with the title, text and
 * OK label for its window.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Elravan.Locale;
using Rambo.Gui.Controllers.MiniGames.DuelClub;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.PreviewScreens {
    public interface IScreenDuelClubPreviewViewModel : IScreenPreviewViewModel {
        bool UnitsVisible { get; }
        bool HasProhibitedUnits { get; }
        List<DecoratedModifierViewModel> ModifierModels { get; }
        PowerAttackViewModel PowerAttackViewModel { get; }
        EnergyViewModel EnergyViewModel { get; }
        bool StateChanged { get; }
        LocalizedString StateChangedWindowTitle { get; }
        LocalizedString StateChangedWindowText { get; }
        LocalizedString StateChangedWindowOkText { get; }
    }
}
