/*
 * Checks a restriction record's openCell requirement by asking the global map module whether the
 * cell with the record's id is open. Records without openCell pass. getException returns one fixed
 * message for every failure.
 */
#pragma warning disable 109
using haxe.lang;
namespace evtedor.modules.restrictions{
	public class OpenCellRestriction : global::evtedor.modules.restrictions.RestrictionCheckerBase, global::haxe.lang.IHxObject, global::evtedor.modules.restrictions.RestrictionChecker {
		
		
		public OpenCellRestriction(global::haxe.lang.EmptyObject empty):base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public OpenCellRestriction(global::evtedor.Context context):base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.modules.restrictions.OpenCellRestriction.__hx_ctor_rambo_modules_restrictions_OpenCellRestriction(this, context);
		}
		
		
		protected static void __hx_ctor_rambo_modules_restrictions_OpenCellRestriction(global::evtedor.modules.restrictions.OpenCellRestriction __hx_this, global::evtedor.Context context) {
			global::evtedor.modules.restrictions.RestrictionCheckerBase.__hx_ctor_rambo_modules_restrictions_RestrictionCheckerBase(__hx_this, context);
		}
		
		
		public virtual bool passes(object r) {
			bool result = true;
			object cell = global::haxe.lang.Runtime.getField(r, "openCell", 1660485260, true);
			if (( cell != default(object) )) {
				// The id is converted with Runtime.toString before the lookup, so a numeric id in
				// defs is passed in its string form. The decision rests entirely on
				// globalMap.isCellOpen, and no storage is read here directly.
				result = this.context.modules.globalMap.isCellOpen(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "id", 23515, true)));
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Returns the same message whatever record is passed.
		/// </summary>
		public virtual object getException(object r) {
			return "Необходимая ячейка еще не открыта или не в нужном стейте";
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
