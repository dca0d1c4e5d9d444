
namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    /// <summary>
    /// ResId: Gui/MiniGames/DuelClub/GameOverView
    /// </summary>
    [Resource("Gui/MiniGames/DuelClub/GameOverView")]
    public class GameOverView : GuiView<GameOverViewModel>
    { 
    }
}
