/*
 * Supplies an empty checker list, for uses where no hero availability rule is checked.
 */
namespace Rambo.Gui.Controllers.TroopsTemplates
{
	using System.Collections.Generic;

	public class EmptyHeroAvailabilityWatcher : HeroAvailabilityWatcher
	{
		protected override IList<HeroAvailabilityChecker> CreateCheckers()
		{
			return new List<HeroAvailabilityChecker>();
		}
	}
}
