/*
 * Turns a HeroDisabler into a function from HeroData to card parameters. Data with HeroId -1 and a
 * definition id uses the definition-id overloads, and all other data uses the hero-id overloads.
 * Enabled heroes get parameters with a null text, and disabled ones get the disabler's parameters
 * or the defaults.
 */
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data.Heroes;
using System;

public static class HeroDisablerAdapterUtils
{
    public static Func<HeroData, DisabledHeroCardParams> GetOldfasionDisabler(this HeroDisabler source)
    {
        return (HeroData hdata) =>
        {
            if (hdata.HeroId == -1 && !string.IsNullOrEmpty(hdata.DefId))
            {
                if (!source.IsDisabled(hdata.DefId))
                {
                    return DisabledHeroCardParams.CreateCommonParams(null);
                }

                return source.GetDisabledHeroCardParams(hdata.DefId) ?? DisabledHeroCardParams.Default;
            }

            if (!source.IsDisabled(hdata.HeroId))
            {
                return DisabledHeroCardParams.CreateCommonParams(null);
            }

            return source.GetDisabledHeroCardParams(hdata.HeroId) ?? DisabledHeroCardParams.Default;
        };
    }
}
