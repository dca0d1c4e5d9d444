/*
 * Selects whether an energy display is the main view or a preview.
 */
namespace Rambo.Gui.Controllers.MiniGames.DuelClub {


    public enum EnergyViewType {
        Main = 0,
        Preview = 1
    }
}
