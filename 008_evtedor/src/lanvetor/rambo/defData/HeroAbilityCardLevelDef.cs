/*
 * Wraps one card level by reading its effects key, when present, into a string array; without the
 * key, effects stays null.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// One level of an ability card: its effects.
	/// </summary>
	public class HeroAbilityCardLevelDef
	{
		public HeroAbilityCardLevelDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "effects"))
			{
				this._effects = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "effects", 776725698, true), (v) => global::haxe.lang.Runtime.toString(v));
			}
			
		}
		
		public string[] effects { get { return this._get_effects(); } }
		protected string[] _get_effects() { return this._effects; }
		
		protected string[] _effects;
	}
}
