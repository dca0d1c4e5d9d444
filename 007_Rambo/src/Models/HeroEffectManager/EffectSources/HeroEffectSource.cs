/*
 * Abstract base holding a list of hero effects; subclasses define origin equality, a display name
 * and an empty copy.
 */
#region Usings

using System.Collections.Generic;
using Rambo.Services.ModelServices;

#endregion

namespace Rambo.Models.HeroEffectManager.EffectSources
{
	public abstract class HeroEffectSource : IHeroEffectSourceInfo
	{
		#region Properties

		/// <summary>
		/// Public mutable field; the constructor stores the given list reference, so the caller and
		/// this source share the same list.
		/// </summary>
		public List<MapHeroEffectManager.HeroEffect> Effects;

		#endregion

		#region Life cyle

		public HeroEffectSource(List<MapHeroEffectManager.HeroEffect> _effects)
		{
			Effects = _effects;
		}

		#endregion

		#region Methods

		public abstract bool HasSameOrigin(HeroEffectSource other);
		public abstract string GetSourceName(IDataCenter dataCenter);

		/// <summary>
		/// Implementations return the same origin with an empty effect list.
		/// </summary>
		public abstract HeroEffectSource CopyWithoutEffects();

		#endregion
	}
}
