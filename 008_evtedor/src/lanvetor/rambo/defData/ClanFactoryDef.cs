/*
 * Specializes ResGeneratorDef so that its level list is parsed into ClanFactoryLevelDef objects,
 * through an override of _init_levels; the constructor adds nothing of its own.
 */
using System;
namespace lanvetor.rambo.defData
{
	public class ClanFactoryDef : lanvetor.rambo.defData.ResGeneratorDef
	{
		public ClanFactoryDef(object value) : base(value)
		{
		}
		protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value)
		{
			// value must be the raw levels array; anything else fails this cast.
			haxe.root.Array levelsRaw = ((haxe.root.Array)(value));
			int levelIndex = levelsRaw.length;
			lanvetor.rambo.defData.ClanFactoryLevelDef[] levels = new lanvetor.rambo.defData.ClanFactoryLevelDef[levelIndex];
			while (((levelIndex--) > 0))
			{
				levels[levelIndex] = new lanvetor.rambo.defData.ClanFactoryLevelDef(levelsRaw.__get(levelIndex));
			}
			return levels;
		}
	}
}
