/*
 * Orders hero selection entries by delegating to a ClanWarHeroComparer built from an empty set of
 * used heroes, the heroes currently placed in the troop buffer's squads, and the optional current
 * hero.
 */
using Rambo.Common;
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.Gui.Data.Heroes;
using Rambo.Models;
using System.Collections.Generic;
using System.Linq;

namespace Rambo.Gui.Controllers
{
	public class NpcChainHeroComparer : IComparer<ScreenHeroSelectData>
	{
		readonly ClanWarHeroComparer clanWarHeroComparer;

		public NpcChainHeroComparer(TroopBuffer troopBuffer, int? currentHero)
		{
			var usedHeroes = GetUsedHeroes();
			var selectedHeroes = GetSelectedHeroes(troopBuffer);

			clanWarHeroComparer = new ClanWarHeroComparer(usedHeroes, selectedHeroes, currentHero);
		}

		/// <summary>
		/// Always empty, so no hero counts as used by this comparer.
		/// </summary>
		static IEnumerable<int> GetUsedHeroes()
		{
			return Enumerable.Empty<int>();
		}

		static IEnumerable<int> GetSelectedHeroes(TroopBuffer troopBuffer)
		{
			// Squads without a hero are skipped, so GetValueOrDefault only reads ids that are
			// present.
			return from squadBuffer in troopBuffer
			       where squadBuffer.HasHero
			       select squadBuffer.HeroId.GetValueOrDefault();
		}

		public int Compare(ScreenHeroSelectData x, ScreenHeroSelectData y)
		{
			return clanWarHeroComparer.Compare(x, y);
		}
	}
}
