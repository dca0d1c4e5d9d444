using System.Collections.Generic;
using Rambo.Gui.Data.Heroes;
using Rambo.Services.ModelServices;

namespace Rambo.Gui.Controllers.Heroes.Select
{
	/// <summary>
	/// The order of the rare hero definitions a player can create: by the headquarters level they
	/// ask for, lowest first.
	/// </summary>
	public class RareHeroComparer : IComparer<ScreenHeroSelectData>
	{
		private readonly RareHeroDefsComparer _defsComparer;

		public RareHeroComparer(IDataCenter dataCenter)
		{
			_defsComparer = new RareHeroDefsComparer(dataCenter);
		}

		public int Compare(ScreenHeroSelectData x, ScreenHeroSelectData y)
		{
			var a = x as HeroData;
			var b = y as HeroData;
			if (a == null || b == null || string.IsNullOrEmpty(a.DefId) || string.IsNullOrEmpty(b.DefId))
			{
				return 0;
			}

			return _defsComparer.Compare(a.DefId, b.DefId);
		}
	}
}
