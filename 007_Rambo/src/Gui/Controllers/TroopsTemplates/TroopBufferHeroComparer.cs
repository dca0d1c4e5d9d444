/*
 * Orders entries on the hero select screen for one squad of a troop buffer. Entries that are not
 * HeroData sort last, and heroes already in any squad sort after heroes that are not. Within each
 * of those groups, the squad's current hero sorts after the rest. In an ascending sort, x in the
 * troop and y not gives 1, which places x after y.
 */
using System.Collections.Generic;
using System.Linq;
using Rambo.Gui.Data.Heroes;
using Rambo.Models;

namespace Rambo.Gui.Controllers.TroopsTemplates
{
    public class TroopBufferHeroComparer : IComparer<ScreenHeroSelectData>
    {
        /// <summary>
        /// The buffer is queried on each comparison rather than copied at construction.
        /// </summary>
        private TroopBuffer _troopBuffer;
        private int? _currentHeroId;

        public TroopBufferHeroComparer(TroopBuffer troopBuffer, int? currentHeroId)
        {
            _troopBuffer = troopBuffer;
            _currentHeroId = currentHeroId;
        }

        /// <summary>
        /// Not a strict total order. Two troop members where neither is the current hero compare
        /// equal. If both are current, they compare equal.
        /// </summary>
        public int Compare(ScreenHeroSelectData x, ScreenHeroSelectData y)
        {
            var heroDataX = x as HeroData;
            var heroDataY = y as HeroData;

            if (heroDataX == null && heroDataY == null)
            {
                return 0;
            }

            if (heroDataX == null)
            {
                return 1;
            }

            if (heroDataY == null)
            {
                return -1;
            }

            var troopContainsX = TroopContains(heroDataX);
            var troopContainsY = TroopContains(heroDataY);

            if (troopContainsX && !troopContainsY)
            {
                return 1;
            }

            if (!troopContainsX && troopContainsY)
            {
                return -1;
            }

            if (IsCurrentHero(heroDataX))
            {
                return IsCurrentHero(heroDataY) ? 0 : 1;
            }

            if (IsCurrentHero(heroDataY))
            {
                return -1;
            }

            return 0;
        }

        private bool TroopContains(HeroData heroData)
        {
            return _troopBuffer.Any(squadBuffer =>
            {
                var heroId = squadBuffer.HeroId;
                // A squad with no hero never matches.
                return heroId == heroData.HeroId && heroId != null;
            });
        }

        private bool IsCurrentHero(HeroData heroData)
        {
            // A null current hero id matches no hero, even one whose id is 0.
            return heroData.HeroId == (_currentHeroId ?? 0) && _currentHeroId != null;
        }
    }
}
