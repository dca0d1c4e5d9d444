/*
 * Reads an effect definition from a loosely typed object, filling hint, desc and effect only for
 * keys that exist, so any of them can be null.
 */
using haxe.lang;

namespace lanvetor.rambo.defData
{
	/// <summary>
	/// An effect of hero abilities: its hint and descriptions and the effect it has.
	/// </summary>
	public class HeroAbilityEffectDef
	{
		public HeroAbilityEffectDef(object value)
		{
			if (global::haxe.root.Reflect.hasField(value, "hint"))
			{
				this._hint = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "hint", 1158561159, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "desc"))
			{
				// desc here is a list of strings, one per element of the data, unlike the single
				// desc string of HeroAbilitySetBonusDef.
				this._desc = global::lanvetor.DataConvert.array<string>(global::haxe.lang.Runtime.getField(value, "desc", 1114005073, true), (v) => global::haxe.lang.Runtime.toString(v));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "effect"))
			{
				// The effect key is parsed by HeroAbilityEffect, which also reads the inherited
				// skill-effect keys from the same nested value.
				this._effect = new global::lanvetor.rambo.defData.HeroAbilityEffect(global::haxe.lang.Runtime.getField(value, "effect", 1621318289, true));
			}
			
		}
		
		public string hint { get { return this._get_hint(); } }
		protected string _get_hint() { return this._hint; }
		
		public string[] desc { get { return this._get_desc(); } }
		protected string[] _get_desc() { return this._desc; }
		
		public global::lanvetor.rambo.defData.HeroAbilityEffect effect { get { return this._get_effect(); } }
		protected global::lanvetor.rambo.defData.HeroAbilityEffect _get_effect() { return this._effect; }
		
		protected string _hint;
		protected string[] _desc;
		protected global::lanvetor.rambo.defData.HeroAbilityEffect _effect;
	}
}
