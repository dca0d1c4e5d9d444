/*
 * Hero effect source keyed by hero id. Its display name is read from the current location's
 * heroes.
 */
#region Usings

using System.Collections.Generic;
using Rambo.Services.ModelServices;

#endregion

namespace Rambo.Models.HeroEffectManager.EffectSources
{
	public class HeroHeroEffectSource : HeroEffectSource
	{
		#region Properties

		public readonly int HeroId;

		#endregion

		#region Life cycle

		public HeroHeroEffectSource(List<MapHeroEffectManager.HeroEffect> _effects, int heroId) : base(_effects)
		{
			HeroId = heroId;
		}

		#endregion

		#region Overrides

		public override bool HasSameOrigin(HeroEffectSource other)
		{
			var cast = other as HeroHeroEffectSource;
			// Matches only another hero source with the same id; other source types never match.
			return cast != null && cast.HeroId == HeroId;
		}

		public override string GetSourceName(IDataCenter dataCenter)
		{
			// Looks the id up in CurrentLocationHeroes and returns that hero's def name.
			return dataCenter.HeroesModel.CurrentLocationHeroes[HeroId].Def.name;
		}

		public override HeroEffectSource CopyWithoutEffects()
		{
			// Same hero id with a new empty list, independent of this source's effects.
			return new HeroHeroEffectSource(new List<MapHeroEffectManager.HeroEffect>(), HeroId);
		}

		#endregion
	}
}
