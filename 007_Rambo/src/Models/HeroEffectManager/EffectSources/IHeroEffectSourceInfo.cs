/*
 * Source of a hero effect that can give its name through the data center.
 */
using Rambo.Services.ModelServices;

namespace Rambo.Models.HeroEffectManager.EffectSources
{
	public interface IHeroEffectSourceInfo
	{
		string GetSourceName(IDataCenter dataCenter);
	}
}
