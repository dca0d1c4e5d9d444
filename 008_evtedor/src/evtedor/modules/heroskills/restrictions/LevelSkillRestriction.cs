/*
 * Matches skill-slot settings whose level equals one fixed value. resolved reads the settings'
 * level, truncates it to int and tests it for equality with the stored level. The overrides expose
 * level and resolved by field hash for dynamic reads, numeric reads and writes, invocation and
 * field listing.
 */
using System;


namespace evtedor.modules.heroskills.restrictions
{
	#pragma warning disable
	public class LevelSkillRestriction : global::haxe.lang.HxObject, global::evtedor.modules.heroskills.restrictions.HeroskillRestriction
	{
		/// <summary>
		/// Leaves level at 0, so only settings with level 0 match.
		/// </summary>
		public    LevelSkillRestriction(global::haxe.lang.EmptyObject empty){
		}
		
		
		public    LevelSkillRestriction(int level){
			global::evtedor.modules.heroskills.restrictions.LevelSkillRestriction.__hx_ctor_evtedor_modules_heroskills_restrictions_LevelSkillRestriction(this, level);
		}
		
		
		protected static   void __hx_ctor_evtedor_modules_heroskills_restrictions_LevelSkillRestriction(global::evtedor.modules.heroskills.restrictions.LevelSkillRestriction __hx_this, int level){
			__hx_this.level = level;
		}
		
		
		/// <summary>
		/// Exact target: with level 2, settings at level 2 pass and settings at levels 1 or 3 fail.
		/// </summary>
		public  int level;
		
		/// <summary>
		/// Compares exactly, not as a bound, and the int cast truncates first, so a stored 2.5
		/// counts as 2.
		/// </summary>
		public virtual   bool resolved(object skillSlotSettings){
			return ((int) (global::haxe.lang.Runtime.getField_f(skillSlotSettings, "level", 1919096196, true)) ) == this.level;
		}
		
		
		/// <summary>
		/// Numeric writes to level truncate to int.
		/// </summary>
		public override   double __hx_setField_f(string @field, int hash, double value, bool handleProperties){
			switch (hash) {
				case 1919096196:
				{
					this.level = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(@field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Object writes convert through Runtime.toInt, and other hashes go to the base.
		/// </summary>
		public override   object __hx_setField(string @field, int hash, object value, bool handleProperties){
			switch (hash) {
				case 1919096196:
				{
					this.level = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(@field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns the boxed level, or a fresh Closure over resolved.
		/// </summary>
		public override   object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			switch (hash) {
				case 1919096196:
				{
					return this.level;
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
				case 1919096196:
				{
					return ((double) (this.level) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(@field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Calls resolved with dynargs[0] only.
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
		/// Adds level before the base class's names.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array baseArr){
			baseArr.push("level");
			{
				base.__hx_getFields(baseArr);
			}
		}
		
		
	}
}
