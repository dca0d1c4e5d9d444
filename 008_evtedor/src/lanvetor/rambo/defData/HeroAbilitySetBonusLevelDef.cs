using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// One rank of a set bonus: the card level it takes and its effects.
	/// </summary>
	public class HeroAbilitySetBonusLevelDef
	{
		public HeroAbilitySetBonusLevelDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "abilitiesLevel"))
			{
				this._abilitiesLevel = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "abilitiesLevel", 518538204, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "effects"))
			{
				this._effects = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "effects", 776725698, true), (v) => global::haxe.lang.Runtime.toString(v));
			}
			
		}
		
		public int abilitiesLevel { get { return this._get_abilitiesLevel(); } }
		protected int _get_abilitiesLevel() { return this._abilitiesLevel; }
		
		public string[] effects { get { return this._get_effects(); } }
		protected string[] _get_effects() { return this._effects; }
		
		protected int _abilitiesLevel;
		protected string[] _effects;
	}
}
