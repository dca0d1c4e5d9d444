using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A level of the builders' base: how many builders the map has at it.
	/// </summary>
	public class BuildersBaseLevelDef : global::lanvetor.rambo.defData.MapItemLevelDef
	{
		public BuildersBaseLevelDef(object value) : base(value)
		{
			if (global::haxe.root.Reflect.hasField(value, "maxBuilders"))
			{
				this._maxBuilders = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "maxBuilders", 1233840060, true));
			}
		}
		
		public int maxBuilders { get { return this._get_maxBuilders(); } }
		protected int _get_maxBuilders() { return this._maxBuilders; }
		
		protected int _maxBuilders;
	}
}
