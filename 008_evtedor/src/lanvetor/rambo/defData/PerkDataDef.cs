/*
 * Builds a read-only perk definition from a loosely typed object. The "desc" field becomes a
 * string, and every field of the "effects" object becomes a PerkEffectDef keyed by that field's
 * name. All parsing happens in the constructor, and the public properties only return what it
 * stored.
 */
using System;
using System.Collections.Generic;
using haxe.lang;

namespace lanvetor.rambo.defData
{
	public class PerkDataDef
	{
		
		public PerkDataDef(object value)
		{
			this._desc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
			object effectsField = global::haxe.lang.Runtime.getField(value, "effects", 776725698, true);
			global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.PerkEffectDef> effects = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.PerkEffectDef>();
			int index = 0;
			// Reflect.fields lists the effect names, so an empty effects object yields an empty
			// dictionary rather than null.
			global::haxe.root.Array keys = global::haxe.root.Reflect.fields(effectsField);
			while (index < keys.length)
			{
				string key = global::haxe.lang.Runtime.toString(keys.__get(index));
				index = index + 1;
				// Each effect object is handed whole to PerkEffectDef, which reads its own
				// required fields.
				effects.Add(key, new global::lanvetor.rambo.defData.PerkEffectDef(global::haxe.root.Reflect.field(effectsField, key)));
			}
			
			this._effects = effects;
		}
		
		
		protected string _desc;
		
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.PerkEffectDef> _effects;
		
		public global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.PerkEffectDef> effects
		{
			get
			{
				return this._get_effects();
			}
		}
		
		
		public string desc
		{
			get
			{
				return this._get_desc();
			}
		}
		
		
		protected string _get_desc()
		{
			return this._desc;
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.PerkEffectDef> _get_effects()
		{
			return this._effects;
		}
		
	}
}
