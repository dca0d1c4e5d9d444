using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// The bonus of a set of ability cards: its name and icon and what each rank gives.
	/// </summary>
	public class HeroAbilitySetBonusDef
	{
		public HeroAbilitySetBonusDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "name"))
			{
				this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "icon"))
			{
				this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "detailedDesc"))
			{
				this._detailedDesc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "detailedDesc", 970597281, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "abilities"))
			{
				this._abilities = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "abilities", 1370543240, true), (v) => global::haxe.lang.Runtime.toString(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "ranks"))
			{
				this._ranks = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.HeroAbilitySetBonusLevelDef>(global::haxe.lang.Runtime.getField(value, "ranks", 1679796551, true), (v) => new global::lanvetor.rambo.defData.HeroAbilitySetBonusLevelDef(v));
			}
			
		}
		
		public string name { get { return this._get_name(); } }
		protected string _get_name() { return this._name; }
		
		public string icon { get { return this._get_icon(); } }
		protected string _get_icon() { return this._icon; }
		
		public string detailedDesc { get { return this._get_detailedDesc(); } }
		protected string _get_detailedDesc() { return this._detailedDesc; }
		
		public string[] abilities { get { return this._get_abilities(); } }
		protected string[] _get_abilities() { return this._abilities; }
		
		public global::lanvetor.rambo.defData.HeroAbilitySetBonusLevelDef[] ranks { get { return this._get_ranks(); } }
		protected global::lanvetor.rambo.defData.HeroAbilitySetBonusLevelDef[] _get_ranks() { return this._ranks; }
		
		protected string _name;
		protected string _icon;
		protected string _detailedDesc;
		protected string[] _abilities;
		protected global::lanvetor.rambo.defData.HeroAbilitySetBonusLevelDef[] _ranks;
	}
}
