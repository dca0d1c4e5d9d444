using System.Collections.Generic;
using System.Linq;
using Rambo.Gui.Data.Heroes;

namespace Rambo.Gui.Controllers.Heroes.Select
{
	/// <summary>
	/// The hero order of a clan war squad: the squad's current hero first, then the free heroes,
	/// then those placed in the other squads, and last those that have already fought.
	/// </summary>
	public class ClanWarHeroComparer : IComparer<ScreenHeroSelectData>
	{
		private readonly HashSet<int> _usedHeroes;
		private readonly HashSet<int> _selectedHeroes;
		private readonly int? _currentHero;

		public ClanWarHeroComparer(IEnumerable<int> usedHeroes, IEnumerable<int> selectedHeroes, int? currentHero)
		{
			_usedHeroes = new HashSet<int>(usedHeroes ?? Enumerable.Empty<int>());
			_selectedHeroes = new HashSet<int>(selectedHeroes ?? Enumerable.Empty<int>());
			_currentHero = currentHero;
		}

		public int Compare(ScreenHeroSelectData x, ScreenHeroSelectData y)
		{
			var a = x as HeroData;
			var b = y as HeroData;
			if (a == null || b == null || a.Hero == null || b.Hero == null)
			{
				return 0;
			}

			return GetRank(a.HeroId).CompareTo(GetRank(b.HeroId));
		}

		private int GetRank(int heroId)
		{
			if (_currentHero == heroId)
			{
				return 0;
			}

			if (_usedHeroes.Contains(heroId))
			{
				return 3;
			}

			return _selectedHeroes.Contains(heroId) ? 2 : 1;
		}
	}
}
