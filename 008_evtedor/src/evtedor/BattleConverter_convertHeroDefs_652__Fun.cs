/*
 * Fills the shared defs map with unit definitions, one per distinct defId found on the second
 * argument of each call. Each missing defId is converted with BattleConverter.convertHeroDef from
 * the matching field of heroDefs and stored under that defId. Ids already in the map are left
 * untouched, so the map is filled in place across calls. The callback returns null.
 */
using haxe.lang;
using evtedor.battle;

namespace evtedor {
	public class BattleConverter_convertHeroDefs_652__Fun : Function {
		
		public BattleConverter_convertHeroDefs_652__Fun(object heroDefs, global::haxe.ds.StringMap defs) : base(3, 0) {
			this.heroDefs = heroDefs;
			this.defs = defs;
		}
		
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3) {
			object def = __fn_dyn3 == Runtime.undefined ? ((object) (__fn_float3)) : __fn_dyn3;
			object k = __fn_dyn2 == Runtime.undefined ? ((object) (__fn_float2)) : __fn_dyn2;
			string defId = __fn_dyn1 == Runtime.undefined ? ( (( global::haxe.lang.Runtime.toString(((double) (__fn_float1))) ))) : global::haxe.lang.Runtime.toString(__fn_dyn1);
			// The map key is taken from the second argument's defId field, not from the first
			// argument.
			string k1 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(k, "defId", (((int) (1461859584))), true));
			bool value = defs.exists(k1);
			// Only a missing key triggers a conversion, so a defId met twice is converted once and
			// the first result stays.
			if (!value) {
				string defId1 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(k, "defId", (((int) (1461859584))), true));
				// The raw definition is looked up on heroDefs by the same defId and handed to
				// convertHeroDef.
				UnitDef value1 = evtedor.BattleConverter.convertHeroDef(global::haxe.root.Reflect.field(this.heroDefs, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(k, "defId", (((int) (1461859584))), true))));
				defs.set(defId1, value1);
			}
			return default(object);
		}
		
		public object heroDefs;
		
		public global::haxe.ds.StringMap defs;
	}
}
