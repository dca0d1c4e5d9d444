using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A mine map item: how near an enemy must come to set it off; its levels are MineLevelDef.
	/// </summary>
	public class MineDef : global::lanvetor.rambo.defData.MapItemDef
	{
		public MineDef(object value) : base(value)
		{
			if (global::haxe.root.Reflect.hasField(value, "triggerRange"))
			{
				this._triggerRange = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "triggerRange", 1656083813, true));
			}
		}
		
		public int triggerRange { get { return this._get_triggerRange(); } }
		protected int _get_triggerRange() { return this._triggerRange; }
		
		/// <summary>
		/// The base constructor calls this override, so it must not rely on any fields of this class
		/// being set yet.
		/// </summary>
		protected override global::lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value)
		{
			global::haxe.root.Array levelsSource = ((global::haxe.root.Array) (value) );
			int levelCount = levelsSource.length;
			global::lanvetor.rambo.defData.MineLevelDef[] levels = new global::lanvetor.rambo.defData.MineLevelDef[levelCount];
			while (((levelCount)-- > 0))
			{
				levels[levelCount] = new global::lanvetor.rambo.defData.MineLevelDef(levelsSource.__get(levelCount));
			}
			return levels;
		}
		
		protected int _triggerRange;
	}
}
