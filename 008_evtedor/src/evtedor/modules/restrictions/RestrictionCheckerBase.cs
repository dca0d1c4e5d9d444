/*
 * Shared base for checkers that need game state. It only stores the Context given at construction
 * and exposes it to the Haxe runtime's dynamic field access under the name context. Subclasses
 * call its static constructor helper from their own constructors so that context is set before
 * passes runs.
 */
#pragma warning disable 109
using haxe.lang;
namespace evtedor.modules.restrictions{
	public class RestrictionCheckerBase : global::haxe.lang.HxObject {
		
		
		/// <summary>
		/// This constructor leaves context null. Subclasses pass through it and then set context
		/// through the static helper.
		/// </summary>
		public RestrictionCheckerBase(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public RestrictionCheckerBase(global::evtedor.Context context) {
			global::evtedor.modules.restrictions.RestrictionCheckerBase.__hx_ctor_rambo_modules_restrictions_RestrictionCheckerBase(this, context);
		}
		
		
		protected static void __hx_ctor_rambo_modules_restrictions_RestrictionCheckerBase(global::evtedor.modules.restrictions.RestrictionCheckerBase __hx_this, global::evtedor.Context context) {
			__hx_this.context = context;
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 427267567:{
					this.context = ((global::evtedor.Context) (value) );
					return value;
				}
				
				
				default:{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 427267567:{
					return this.context;
				}
				
				
				default:{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
		
		/// <summary>
		/// Read by subclasses on every passes call.
		/// </summary>
		public global::evtedor.Context context;
		
	}
}
