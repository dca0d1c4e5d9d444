/*
 * Builds the hero checkers used to choose clan war squads: NPC chain use, already used in the clan
 * war, and rentable status, in that order.
 */
using System.Collections.Generic;

namespace Rambo.Gui.Controllers.TroopsTemplates
{
	public class ClanWarHeroAvailabilityWatcher : HeroAvailabilityWatcher
	{
		protected override IList<HeroAvailabilityChecker> CreateCheckers()
		{
			return new List<HeroAvailabilityChecker>
			{
				CreateChecker<NpcChainChecker>(),
				CreateChecker<ClanWarHeroUsedChecker>(),
				CreateChecker<HeroRentableChecker>()
			};
		}
	}
}
