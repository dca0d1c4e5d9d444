/*
 * Shield effect of a generator, built from a map item definition and a level: the icon and
 * description come from the generator definition, and the shield power from the level definition.
 * It applies only to map items whose DefId equals the generator's shieldTarget and that are not
 * ignored in battle.
 */
using lanvetor.rambo.defData;
using Rambo.Battle.Fx;
using Rambo.Extension;

namespace Rambo.Models
{
	public class ShieldZoneEffect : IMapZoneEffect, IMapZoneEffectInfo 
	{
		private readonly ShieldGeneratorDef _generatorDef;
		private readonly ShieldGeneratorLevelDef _generatorLevelDef;

		public ShieldZoneEffect(MapItemDef mapItemDef, int level)
		{
			MapItemLevelDef levelDef = mapItemDef.GetLevelDef(level);
			_generatorDef = mapItemDef as ShieldGeneratorDef;
			_generatorLevelDef = levelDef as ShieldGeneratorLevelDef;
		}
		
		string IMapZoneEffectInfo.Icon => _generatorDef.shieldEffectIcon;
		string IMapZoneEffectInfo.Description => _generatorDef.shieldEffectDescription;
		int IMapZoneEffectInfo.Power => _generatorLevelDef.shieldPower;

		public LocationEffectType EffectType => LocationEffectType.Shield;

		public bool CanAppliedTo(IMapItemModel item) 
			=> !item.IsMapItemIgnoredInBattle() && item.DefId == _generatorDef.shieldTarget;
	}
}
