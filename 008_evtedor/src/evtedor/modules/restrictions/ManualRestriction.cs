/*
 * Lets a restriction record be switched off directly. A present isActive value decides the result,
 * and an absent one passes. This is the only built-in checker that takes no Context, so it extends
 * HxObject directly rather than RestrictionCheckerBase.
 */
#pragma warning disable 109
using haxe.lang;
namespace evtedor.modules.restrictions{
	public class ManualRestriction : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::evtedor.modules.restrictions.RestrictionChecker {
		
		
		public ManualRestriction(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public ManualRestriction() {
			global::evtedor.modules.restrictions.ManualRestriction.__hx_ctor_rambo_modules_restrictions_ManualRestriction(this);
		}
		
		
		protected static void __hx_ctor_rambo_modules_restrictions_ManualRestriction(global::evtedor.modules.restrictions.ManualRestriction __hx_this) {
		}
		
		
		public virtual bool passes(object restriction) {
			// Runtime.toBool converts the stored value, so isActive false fails the record and
			// true passes it. A null value counts as absent and passes.
			object isManual = global::haxe.lang.Runtime.getField(restriction, "isActive", 1857019216, true);
			if (( isManual != default(object) )) {
				return global::haxe.lang.Runtime.toBool(isManual);
			}
			
			return true;
		}
		
		
		/// <summary>
		/// Returns the same message whatever record is passed.
		/// </summary>
		public virtual object getException(object r) {
			return "Выключено в дефах";
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1492167897:{
					return new global::haxe.lang.Closure(this, "getException", 1492167897);
				}
				
				
				case 1848759167:{
					return new global::haxe.lang.Closure(this, "passes", 1848759167);
				}
				
				
				default:{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 1492167897:{
					return this.getException(dynargs[0]);
				}
				
				
				case 1848759167:{
					return this.passes(dynargs[0]);
				}
				
				
				default:{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
		}
		
		
	}
}
