using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A unit the player trains: the space it takes, its battle type and prefab, and what it needs.
	/// </summary>
	public class UnitDef : global::lanvetor.rambo.defData.UnitDefBase
	{
		public UnitDef(object value) : base(value)
		{
			if (global::haxe.root.Reflect.hasField(value, "requiredSpace"))
			{
				this._requiredSpace = ( (global::haxe.lang.Runtime.getField(value, "requiredSpace", 975901415, true) == default(object)) ? default(int?) : ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "requiredSpace", 975901415, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "battleType"))
			{
				this._battleType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "battleType", 1517674514, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "prefab"))
			{
				this._prefab = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "prefab", 783733380, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "restriction"))
			{
				this._restriction = new global::lanvetor.rambo.defData.RestrictionsDef(global::haxe.lang.Runtime.getField(value, "restriction", 996864012, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "levels"))
			{
				this._levels = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.UnitLevelDef>(global::haxe.lang.Runtime.getField(value, "levels", 609205871, true), (v) => new global::lanvetor.rambo.defData.UnitLevelDef(v));
			}
			
		}
		
		public int? requiredSpace { get { return this._get_requiredSpace(); } }
		protected int? _get_requiredSpace() { return this._requiredSpace; }
		
		public string battleType { get { return this._get_battleType(); } }
		protected string _get_battleType() { return this._battleType; }
		
		public string prefab { get { return this._get_prefab(); } }
		protected string _get_prefab() { return this._prefab; }
		
		public global::lanvetor.rambo.defData.RestrictionsDef restriction { get { return this._get_restriction(); } }
		protected global::lanvetor.rambo.defData.RestrictionsDef _get_restriction() { return this._restriction; }
		
		public global::lanvetor.rambo.defData.UnitLevelDef[] levels { get { return this._get_levels(); } }
		protected global::lanvetor.rambo.defData.UnitLevelDef[] _get_levels() { return this._levels; }
		
		protected int? _requiredSpace;
		protected string _battleType;
		protected string _prefab;
		protected global::lanvetor.rambo.defData.RestrictionsDef _restriction;
		protected global::lanvetor.rambo.defData.UnitLevelDef[] _levels;
	}
}
