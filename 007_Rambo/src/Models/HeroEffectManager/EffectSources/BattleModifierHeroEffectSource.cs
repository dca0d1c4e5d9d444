/*
 * Hero effect source keyed by a battle modifier id; two sources share an origin only when both are
 * this type with equal ids.
 */
#region Usings

using System.Collections.Generic;
using Rambo.Services.ModelServices;

#endregion

namespace Rambo.Models.HeroEffectManager.EffectSources
{
	public class BattleModifierHeroEffectSource : HeroEffectSource
	{
		#region Properties

		public readonly string BattleModifierId;

		#endregion

		#region Life cycle

		public BattleModifierHeroEffectSource(List<MapHeroEffectManager.HeroEffect> _effects, string battleModifierId) : base(_effects)
		{
			BattleModifierId = battleModifierId;
		}

		#endregion

		#region Overrides

		public override bool HasSameOrigin(HeroEffectSource other)
		{
			var cast = other as BattleModifierHeroEffectSource;
			// String == compares by value, so two null ids also match.
			return cast != null && cast.BattleModifierId == BattleModifierId;
		}

		public override string GetSourceName(IDataCenter dataCenter)
		{
			// Returns the raw id as the name; the data center is not used.
			return BattleModifierId;
		}

		public override HeroEffectSource CopyWithoutEffects()
		{
			// Keeps the id but starts with a fresh empty list, so the copy shares no effects with
			// the original.
			return new BattleModifierHeroEffectSource(new List<MapHeroEffectManager.HeroEffect>(), BattleModifierId);
		}

		#endregion
	}
}
