/*
 * Factory whose Create call returns a HelpTooltip.
 */
using JetBrains.Annotations;
using Rambo.Gui.Controllers;

namespace Rambo.Gui.Tooltips {
    public interface ITooltipFactory {
        HelpTooltip Create();
    }
}
