/*
 * Registers a GUI controller under the "Gui/HUD" resource with no members of its own.
 */
using Rambo;

namespace Rambo.Gui.Controllers
{
    [Rambo.Resource("Gui/HUD")]
    public class ScreenMainHud : GuiController
    {

    }
}
