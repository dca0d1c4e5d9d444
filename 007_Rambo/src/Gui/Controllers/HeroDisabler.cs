/*
 * Tells whether a hero, given by numeric id or def id, is disabled, and gives the localized reason
 * and optional card parameters. One overload accepts a nullable hero id.
 */
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;

namespace Rambo.Gui.Controllers
{
    public interface HeroDisabler
    {
        bool IsDisabled(int? heroId);
        bool IsDisabled(string defId);

        LocalizedString AdviseReasonLocaleKey(int heroId);

        LocalizedString AdviseReasonLocaleKey(string defId);

        DisabledHeroCardParams? GetDisabledHeroCardParams(int heroId);

        DisabledHeroCardParams? GetDisabledHeroCardParams(string defId);
    }
}
