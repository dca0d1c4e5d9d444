using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The builders' base; its levels are BuildersBaseLevelDef.
	/// </summary>
	public class BuildersBaseDef : global::lanvetor.rambo.defData.MapItemDef
	{
		public BuildersBaseDef(object value) : base(value)
		{
		}
		
		/// <summary>
		/// The base constructor calls this override, so it must not rely on any fields of this class
		/// being set yet.
		/// </summary>
		protected override global::lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value)
		{
			global::haxe.root.Array levelsSource = ((global::haxe.root.Array) (value) );
			int levelCount = levelsSource.length;
			global::lanvetor.rambo.defData.BuildersBaseLevelDef[] levels = new global::lanvetor.rambo.defData.BuildersBaseLevelDef[levelCount];
			while (((levelCount)-- > 0))
			{
				levels[levelCount] = new global::lanvetor.rambo.defData.BuildersBaseLevelDef(levelsSource.__get(levelCount));
			}
			return levels;
		}
	}
}
