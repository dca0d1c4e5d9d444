using System.Collections.Generic;
using Rambo.Gui.Data.Heroes;
using Rambo.Services.ModelServices;

namespace Rambo.Gui.Controllers.Heroes.Select
{
    /// <summary>
    /// Orders the heroes offered for an ability set bonus: those with the free slots the set
    /// needs first, and among them the higher level first; entries other than heroes are left to
    /// the comparers after it.
    /// </summary>
    public class HeroBonusSetComparer : IComparer<ScreenHeroSelectData>
    {
        private readonly BonusSetHeroDisabler _disabler;

        public HeroBonusSetComparer(IDataCenter dataCenter, BonusSetHeroDisabler disabler)
        {
            _disabler = disabler;
        }

        public int Compare(ScreenHeroSelectData x, ScreenHeroSelectData y)
        {
            var a = x as HeroData;
            var b = y as HeroData;
            if (a == null || b == null || a.Hero == null || b.Hero == null)
            {
                return 0;
            }

            var byDisabled = _disabler.IsDisabled(a.HeroId).CompareTo(_disabler.IsDisabled(b.HeroId));
            if (byDisabled != 0)
            {
                return byDisabled;
            }

            var levelA = a.Hero.Data.level;
            var levelB = b.Hero.Data.level;
            return levelB.CompareTo(levelA);
        }
    }
}
