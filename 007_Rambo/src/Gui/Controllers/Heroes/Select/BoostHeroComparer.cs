using System;
using System.Collections.Generic;
using Rambo.Gui.Data.Heroes;

namespace Rambo.Gui.Controllers.Heroes.Select
{
	/// <summary>
	/// Puts the heroes that the dialog cannot take after the others; the rest of the order is left
	/// to the comparers after it.
	/// </summary>
	public class BoostHeroComparer : IComparer<ScreenHeroSelectData>
	{
		private readonly Func<int?, bool> _isDisabled;

		public BoostHeroComparer(Func<int?, bool> isDisabled)
		{
			_isDisabled = isDisabled;
		}

		public int Compare(ScreenHeroSelectData x, ScreenHeroSelectData y)
		{
			var a = x as HeroData;
			var b = y as HeroData;
			if (a == null || b == null || a.Hero == null || b.Hero == null)
			{
				return 0;
			}

			return _isDisabled(a.HeroId).CompareTo(_isDisabled(b.HeroId));
		}
	}
}
