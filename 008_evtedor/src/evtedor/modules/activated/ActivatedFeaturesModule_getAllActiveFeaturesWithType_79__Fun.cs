/*
 * Predicate for getAllActiveFeaturesWithType that keeps a feature id when the type in its
 * definition equals the captured type.
 */
using System;
using haxe.lang;

namespace evtedor.modules.activated {
	public class ActivatedFeaturesModule_getAllActiveFeaturesWithType_79__Fun : Function {
		public ActivatedFeaturesModule_getAllActiveFeaturesWithType_79__Fun(string type, global::evtedor.modules.activated.ActivatedFeaturesModule _gthis) : base(1, 0) {
			this.type = type;
			this._gthis = _gthis;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// The id arrives as a dynamic value or, when that is undefined, as a number that is
			// converted to a string.
			string id = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(((object) (__fn_dyn1) )));
			return global::haxe.lang.Runtime.toString(this._gthis.defs._get(new global::haxe.root.Array(new object[]{"activatedFeatures", "features", id, "type"}))) == this.type;
		}
		
		
		public string type;
		
		public global::evtedor.modules.activated.ActivatedFeaturesModule _gthis;
	}
}
