/*
 * Implements RareskillRestriction by handing a skill definition's restriction entry to the
 * RestrictionsModule. A definition without such an entry passes. resolved is the only decision
 * point. The constructor stores mapStorage and restrictions, and both, together with resolved, are
 * reachable through the hash-keyed dynamic field, invoke and field-list overrides.
 */
using System;


namespace evtedor.modules.heroskills.restrictions
{
	#pragma warning disable
	public class HeadquarterLevelRareSkillRestriction : global::haxe.lang.HxObject, global::evtedor.modules.heroskills.restrictions.RareskillRestriction
	{
		/// <summary>
		/// Leaves both references null, so resolved then fails on any definition that carries a
		/// restriction, because restrictions is dereferenced.
		/// </summary>
		public    HeadquarterLevelRareSkillRestriction(global::haxe.lang.EmptyObject empty){
		}
		
		
		public    HeadquarterLevelRareSkillRestriction(global::evtedor.StateMapStorage mapStorage, global::evtedor.modules.RestrictionsModule restrictions){
			global::evtedor.modules.heroskills.restrictions.HeadquarterLevelRareSkillRestriction.__hx_ctor_evtedor_modules_heroskills_restrictions_HeadquarterLevelRareSkillRestriction(this, mapStorage, restrictions);
		}
		
		
		/// <summary>
		/// Only copies the two references; nothing is evaluated at construction.
		/// </summary>
		protected static   void __hx_ctor_evtedor_modules_heroskills_restrictions_HeadquarterLevelRareSkillRestriction(global::evtedor.modules.heroskills.restrictions.HeadquarterLevelRareSkillRestriction __hx_this, global::evtedor.StateMapStorage mapStorage, global::evtedor.modules.RestrictionsModule restrictions){
			__hx_this.mapStorage = mapStorage;
			__hx_this.restrictions = restrictions;
		}
		
		
		public  global::evtedor.StateMapStorage mapStorage;
		
		/// <summary>
		/// Gives the verdict for every definition whose restriction entry is present.
		/// </summary>
		public  global::evtedor.modules.RestrictionsModule restrictions;
		
		/// <summary>
		/// Returns true when skillDef has no restriction entry, and otherwise returns whatever
		/// areRestrictionsMet reports for that entry, so unconditioned rare skills always pass.
		/// </summary>
		public virtual   bool resolved(object skillDef){
			object restriction = global::haxe.lang.Runtime.getField(skillDef, "restriction", 996864012, true);
			// Checks the entry as a plain object, so any non-null value, whatever its shape, is
			// passed on unchanged.
			if (( (object) (restriction) != null )) {
				return this.restrictions.areRestrictionsMet(restriction);
			}
			else {
				return true;
			}
		}
		
		
		/// <summary>
		/// Dispatches dynamic writes by field hash, casting the value directly to the field's type;
		/// other hashes go to the base.
		/// </summary>
		public override   object __hx_setField(string @field, int hash, object value, bool handleProperties){
			switch (hash) {
				case 1109859047:
				{
					this.restrictions = ((global::evtedor.modules.RestrictionsModule) (value) );
					return value;
				}
				
				
				case 1698285567:
				{
					this.mapStorage = ((global::evtedor.StateMapStorage) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(@field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Reads restrictions or mapStorage, or builds a fresh Closure over resolved for the
		/// resolved hash.
		/// </summary>
		public override   object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			switch (hash) {
				case 1109859047:
				{
					return this.restrictions;
				}
				
				
				case 1698285567:
				{
					return this.mapStorage;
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
		/// Dynamic calls to resolved use only dynargs[0], so an empty argument array raises
		/// IndexOutOfRangeException.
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
		/// Lists restrictions and mapStorage ahead of the base class's field names.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array baseArr){
			baseArr.push("restrictions");
			baseArr.push("mapStorage");
			{
				base.__hx_getFields(baseArr);
			}
		}
		
		
	}
}
