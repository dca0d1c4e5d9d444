/*
 * Simple dialog layouts: none, OK, yes/no or timer.
 */
namespace Rambo.Gui.Controllers
{
    public enum SimpleDialogType
    {
        None,
        Ok,
        YesNo,
        Timer
    }
}
