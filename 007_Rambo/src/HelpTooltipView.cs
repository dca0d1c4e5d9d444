/*
 * Empty view that binds GuiView to HelpTooltipViewModel; HelpTooltip derives from it.
 */
using Rambo.Gui;

public class HelpTooltipView : GuiView<HelpTooltipViewModel>
{
}
