/*
 * Accepts a rare-skill entry only when its skill definition has a given type. Like the hero-skill
 * type check, it looks the skillId up under heroSkills in defs, throws when no definition exists,
 * and compares the definition's type string with the configured one. It implements
 * RareskillRestriction rather than the hero-skill interface. The overrides expose type, defs and
 * resolved by hash.
 */
using System;


namespace evtedor.modules.heroskills.restrictions
{
	#pragma warning disable
	public class RareSkillTypeRestriction : global::haxe.lang.HxObject, global::evtedor.modules.heroskills.restrictions.RareskillRestriction
	{
		/// <summary>
		/// Leaves defs and type null, so resolved would fail at the defs lookup.
		/// </summary>
		public    RareSkillTypeRestriction(global::haxe.lang.EmptyObject empty){
		}
		
		
		public    RareSkillTypeRestriction(global::evtedor.core.DefStorage defs, string type){
			global::evtedor.modules.heroskills.restrictions.RareSkillTypeRestriction.__hx_ctor_evtedor_modules_heroskills_restrictions_RareSkillTypeRestriction(this, defs, type);
		}
		
		
		protected static   void __hx_ctor_evtedor_modules_heroskills_restrictions_RareSkillTypeRestriction(global::evtedor.modules.heroskills.restrictions.RareSkillTypeRestriction __hx_this, global::evtedor.core.DefStorage defs, string type){
			__hx_this.defs = defs;
			__hx_this.type = type;
		}
		
		
		/// <summary>
		/// Holds the definition tree searched under heroSkills, for rare skills too.
		/// </summary>
		public  global::evtedor.core.DefStorage defs;
		
		public  string type;
		
		/// <summary>
		/// Converts the entry's skillId with Runtime.toString and uses it as the key under
		/// heroSkills.
		/// </summary>
		public virtual   bool resolved(object skillDef){
			object skill = this.defs._get(new global::haxe.root.Array<object>(new object[]{"heroSkills", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(skillDef, "skillId", 857480140, true))}));
			// A missing definition throws, so every rare skill checked must have a heroSkills
			// entry.
			if (( skill == null )) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/heroskills/restrictions/RareSkillTypeRestriction.hx:11: characters 24-69)");
			}
			// Uses an ordinal, case-sensitive string comparison, so only an exact type string
			// passes.
			return ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(skill, "type", 1292432058, true)) == this.type );
		}
		
		
		/// <summary>
		/// Writes to type go through Runtime.toString, while writes to defs are cast directly.
		/// </summary>
		public override   object __hx_setField(string @field, int hash, object value, bool handleProperties){
			switch (hash) {
				case 1292432058:
				{
					this.type = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 1114002190:
				{
					this.defs = ((global::evtedor.core.DefStorage) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(@field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns the fields, or builds a new Closure for resolved on each lookup.
		/// </summary>
		public override   object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			switch (hash) {
				case 1292432058:
				{
					return this.type;
				}
				
				
				case 1114002190:
				{
					return this.defs;
				}
				
				
				case 212892664:
				{
					return ((global::haxe.lang.Closure) (new global::haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("resolved"), 212892664)) );
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Forwards the first dynamic argument to resolved.
		/// </summary>
		public override   object __hx_invokeField(string @field, int hash, object[] dynargs){
			switch (hash) {
				case 212892664:
				{
					return this.resolved(dynargs[0]);
				}
				
				
				default:
				{
					return base.__hx_invokeField(@field, hash, dynargs);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Lists type and defs, then defers to the base.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array baseArr){
			baseArr.push("type");
			baseArr.push("defs");
			{
				base.__hx_getFields(baseArr);
			}
		}
		
		
	}
}
