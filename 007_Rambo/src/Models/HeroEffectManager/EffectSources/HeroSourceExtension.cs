/*
 * Finds the first hero-backed source in a list of effect sources whose HeroId matches, or returns
 * null when none matches.
 */
using System.Collections.Generic;

namespace Rambo.Models.HeroEffectManager.EffectSources
{
    public static class HeroSourceExtension
    {
        public static HeroHeroEffectSource FindHeroId(this List<HeroEffectSource> list, int heroId)
        {
            return list.Find(s => s is HeroHeroEffectSource heroSource && heroSource.HeroId == heroId) as HeroHeroEffectSource;
        }
    }
}
