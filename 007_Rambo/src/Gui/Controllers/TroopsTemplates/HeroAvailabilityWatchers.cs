/*
 * Two watcher variants differ only in which checkers they build. The NPC chain variant uses five,
 * including a restriction checker set to its chain id, and the player squads variant uses three.
 * List order matters, because the base watcher takes disabled-card parameters from the first
 * unavailable checker.
 */
using System.Collections.Generic;

namespace Rambo.Gui.Controllers.TroopsTemplates
{
    public class NpcChainHeroAvailabilityWatcher : HeroAvailabilityWatcher
    {
        private string _chainId;

        public NpcChainHeroAvailabilityWatcher(string chainId)
        {
            _chainId = chainId;
        }
        
        protected override IList<HeroAvailabilityChecker> CreateCheckers()
        {
            var restrictionChecker = CreateChecker<NpcChainRestrictionChecker>();
            // The chain id is set here, before the base watcher receives the checker and gives it
            // a hero id.
            restrictionChecker.SetNpcChainId(_chainId);

            return new List<HeroAvailabilityChecker>()
            {
                CreateChecker<NpcChainChecker>(),
                CreateChecker<ClanWarChecker>(),
                CreateChecker<AliveChecker>(),
                restrictionChecker,
                CreateChecker<HeroRentableChecker>(),
            };
        }
    }
    
    public class PlayerSquadsHeroAvailabilityWatcher : HeroAvailabilityWatcher
    {
        protected override IList<HeroAvailabilityChecker> CreateCheckers()
        {
            return new List<HeroAvailabilityChecker>()
            {
                CreateChecker<NpcChainChecker>(),
                CreateChecker<ClanWarChecker>(),
                CreateChecker<HeroRentableChecker>(),
            };
        }
    }
}
