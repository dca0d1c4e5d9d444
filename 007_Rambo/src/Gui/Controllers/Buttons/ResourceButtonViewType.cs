/*
 * Layout of a resource button: vertical or horizontal.
 */
namespace Rambo.Gui.Controllers.Buttons;

public enum ResourceButtonViewType
{
    Vertical,
    Horizontal
}
