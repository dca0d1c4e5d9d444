using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The mercenary center; its levels are MercenaryCenterLevelDef.
	/// </summary>
	public class MercenaryCenterDef : global::lanvetor.rambo.defData.MapItemDef
	{
		public MercenaryCenterDef(object value) : base(value)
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
			global::lanvetor.rambo.defData.MercenaryCenterLevelDef[] levels = new global::lanvetor.rambo.defData.MercenaryCenterLevelDef[levelCount];
			while (((levelCount)-- > 0))
			{
				levels[levelCount] = new global::lanvetor.rambo.defData.MercenaryCenterLevelDef(levelsSource.__get(levelCount));
			}
			return levels;
		}
	}
}
