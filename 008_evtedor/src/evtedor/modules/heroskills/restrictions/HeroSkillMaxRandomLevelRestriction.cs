/*
 * Accepts a skill definition only when its level does not exceed a fixed cap given at
 * construction. resolved reads the definition's level dynamically and compares it with maxLevel.
 * The remaining overrides expose maxLevel and resolved by field hash for dynamic reads, numeric
 * reads and writes, invocation and field listing.
 */
using System;


namespace evtedor.modules.heroskills.restrictions
{
	#pragma warning disable
	public class HeroSkillMaxRandomLevelRestriction : global::haxe.lang.HxObject, global::evtedor.modules.heroskills.restrictions.HeroskillRestriction
	{
		/// <summary>
		/// Leaves maxLevel at 0, so only definitions of level 0 or below would pass.
		/// </summary>
		public    HeroSkillMaxRandomLevelRestriction(global::haxe.lang.EmptyObject empty){
		}
		
		
		public    HeroSkillMaxRandomLevelRestriction(int maxLevel){
			global::evtedor.modules.heroskills.restrictions.HeroSkillMaxRandomLevelRestriction.__hx_ctor_evtedor_modules_heroskills_restrictions_HeroSkillMaxRandomLevelRestriction(this, maxLevel);
		}
		
		
		protected static   void __hx_ctor_evtedor_modules_heroskills_restrictions_HeroSkillMaxRandomLevelRestriction(global::evtedor.modules.heroskills.restrictions.HeroSkillMaxRandomLevelRestriction __hx_this, int maxLevel){
			__hx_this.maxLevel = maxLevel;
		}
		
		
		/// <summary>
		/// Inclusive cap: with maxLevel 3, a level of 3 passes and a level of 4 fails.
		/// </summary>
		public  int maxLevel;
		
		/// <summary>
		/// Truncates the level through the int cast before comparing, so with maxLevel 3 a stored
		/// level of 3.7 becomes 3 and passes.
		/// </summary>
		public virtual   bool resolved(object skillDef){
			return ((int) (global::haxe.lang.Runtime.getField_f(skillDef, "level", 1919096196, true)) ) <= ((int) (this.maxLevel) );
		}
		
		
		/// <summary>
		/// Numeric writes to maxLevel are truncated to int, so 5.9 stores 5.
		/// </summary>
		public override   double __hx_setField_f(string @field, int hash, double value, bool handleProperties){
			switch (hash) {
				case 478177344:
				{
					this.maxLevel = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(@field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Object writes convert through Runtime.toInt, while unknown hashes go to the base.
		/// </summary>
		public override   object __hx_setField(string @field, int hash, object value, bool handleProperties){
			switch (hash) {
				case 478177344:
				{
					this.maxLevel = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(@field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// The resolved hash yields a new Closure per lookup, and maxLevel is returned boxed.
		/// </summary>
		public override   object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			switch (hash) {
				case 478177344:
				{
					return this.maxLevel;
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
		
		
		public override   double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties){
			switch (hash) {
				case 478177344:
				{
					return ((double) (this.maxLevel) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(@field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Passes only dynargs[0] to resolved.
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
		/// Adds maxLevel before the base class's names.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array baseArr){
			baseArr.push("maxLevel");
			{
				base.__hx_getFields(baseArr);
			}
		}
		
		
	}
}
