/*
 * Builds an ability card from a loosely typed object. The HeroBoostConsumableDef constructor first
 * reads the shared consumable keys, then this constructor reads the card's own keys, each only
 * when present. Levels become an array of HeroAbilityCardLevelDef, one per element.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// A hero ability card: a hero boost consumable (name, icon, description, restriction) with its
	/// ability type and set, what it sells for and its levels.
	/// </summary>
	public class HeroAbilityCardDef : global::lanvetor.rambo.defData.HeroBoostConsumableDef
	{
		public HeroAbilityCardDef(object value) : base(value)
		{
			if (global::haxe.root.Reflect.hasField(value, "abilityType"))
			{
				this._abilityType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "abilityType", 1780915588, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "setId"))
			{
				this._setId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "setId", 2049935389, true));
			}
			
			// This sellCost hides the base member of the same name. The base constructor already
			// filled its own copy from the same key, so which dictionary a caller sees depends on
			// whether it holds a HeroAbilityCardDef or a HeroBoostConsumableDef reference.
			if (global::haxe.root.Reflect.hasField(value, "sellCost"))
			{
				this._sellCost = global::lanvetor.DataConvert.dictionary<string, int>(global::haxe.lang.Runtime.getField(value, "sellCost", 605071103, true), (k) => k, (v) => global::haxe.lang.Runtime.toInt(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "levels"))
			{
				// Each element of levels is handed to the HeroAbilityCardLevelDef constructor in
				// order, so index i of the array is the i-th entry of the data.
				this._levels = global::lanvetor.DataConvert.array<global::lanvetor.rambo.defData.HeroAbilityCardLevelDef>(global::haxe.lang.Runtime.getField(value, "levels", 609205871, true), (v) => new global::lanvetor.rambo.defData.HeroAbilityCardLevelDef(v));
			}
			
		}
		
		public string abilityType { get { return this._get_abilityType(); } }
		protected string _get_abilityType() { return this._abilityType; }
		
		public string setId { get { return this._get_setId(); } }
		protected string _get_setId() { return this._setId; }
		
		public global::System.Collections.Generic.Dictionary<string, int> sellCost { get { return this._get_sellCost(); } }
		protected global::System.Collections.Generic.Dictionary<string, int> _get_sellCost() { return this._sellCost; }
		
		public global::lanvetor.rambo.defData.HeroAbilityCardLevelDef[] levels { get { return this._get_levels(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityCardLevelDef[] _get_levels() { return this._levels; }
		
		protected string _abilityType;
		protected string _setId;
		protected global::System.Collections.Generic.Dictionary<string, int> _sellCost;
		protected global::lanvetor.rambo.defData.HeroAbilityCardLevelDef[] _levels;
	}
}
