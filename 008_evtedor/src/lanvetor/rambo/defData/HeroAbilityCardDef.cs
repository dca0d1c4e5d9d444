using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A hero ability card: its name, icon, ability type and set, and what it sells for.
	/// </summary>
	public class HeroAbilityCardDef
	{
		public HeroAbilityCardDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "name"))
			{
				this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "icon"))
			{
				this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "abilityType"))
			{
				this._abilityType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "abilityType", 1780915588, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "setId"))
			{
				this._setId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "setId", 2049935389, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "sellCost"))
			{
				this._sellCost = global::lanvetor.DataConvert.dictionary<string, int>(global::haxe.lang.Runtime.getField(value, "sellCost", 605071103, true), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "desc"))
			{
				this._desc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "restriction"))
			{
				this._restriction = new global::lanvetor.rambo.defData.RestrictionsDef(global::haxe.lang.Runtime.getField(value, "restriction", 996864012, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "levels"))
			{
				this._levels = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.HeroAbilityCardLevelDef>(global::haxe.lang.Runtime.getField(value, "levels", 609205871, true), (v) => new global::lanvetor.rambo.defData.HeroAbilityCardLevelDef(v));
			}
			
		}
		
		public string name { get { return this._get_name(); } }
		protected string _get_name() { return this._name; }
		
		public string icon { get { return this._get_icon(); } }
		protected string _get_icon() { return this._icon; }
		
		public string abilityType { get { return this._get_abilityType(); } }
		protected string _get_abilityType() { return this._abilityType; }
		
		public string setId { get { return this._get_setId(); } }
		protected string _get_setId() { return this._setId; }
		
		public global::System.Collections.Generic.Dictionary<string, int> sellCost { get { return this._get_sellCost(); } }
		protected global::System.Collections.Generic.Dictionary<string, int> _get_sellCost() { return this._sellCost; }
		
		public string desc { get { return this._get_desc(); } }
		protected string _get_desc() { return this._desc; }
		
		public global::lanvetor.rambo.defData.RestrictionsDef restriction { get { return this._get_restriction(); } }
		protected global::lanvetor.rambo.defData.RestrictionsDef _get_restriction() { return this._restriction; }
		
		public global::lanvetor.rambo.defData.HeroAbilityCardLevelDef[] levels { get { return this._get_levels(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityCardLevelDef[] _get_levels() { return this._levels; }
		
		protected string _name;
		protected string _icon;
		protected string _abilityType;
		protected string _setId;
		protected global::System.Collections.Generic.Dictionary<string, int> _sellCost;
		protected string _desc;
		protected global::lanvetor.rambo.defData.RestrictionsDef _restriction;
		protected global::lanvetor.rambo.defData.HeroAbilityCardLevelDef[] _levels;
	}
}
