/*
 * Tooltip positions around its anchor, plus Auto.
 */
namespace Rambo.Gui.Controllers;

public enum TooltipPlace
{
    Top,
    Right,
    Bottom,
    Left,
    CenterBelow,
    CenterAbove,
    CenterLeft,
    CenterRight,
    Auto
}
