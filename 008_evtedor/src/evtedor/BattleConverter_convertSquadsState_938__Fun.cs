/*
 * Returns, as a double, the level of the hero with the given id as stored under self.units in the
 * context's storage data. It returns 0 when self, units or that hero's entry is missing.
 */
using haxe.lang;
using evtedor;
using evtedor.battle;

namespace evtedor {
	public class BattleConverter_convertSquadsState_938__Fun : Function {
		
		public BattleConverter_convertSquadsState_938__Fun(Context context) : base(1, 1) {
			this.context = context;
		}
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			string heroId = __fn_dyn1 == Runtime.undefined ? ( (( global::haxe.lang.Runtime.toString(((double) (__fn_float1))) ))) : global::haxe.lang.Runtime.toString(__fn_dyn1);
			int heroLevel = ((int) (0) );
			object value = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", (((int) (1280347020))), true);
			// A null self yields a null units object rather than a failed lookup.
			object tmp = ( (( (( (value != null )) ? ( global::haxe.lang.Runtime.getField(value, "units", (((int) (652700015))), true) ) : ( default(object) ) )) ));
			object tmp1 = ( (( (( (tmp != null )) ? ( tmp ) : ( default(object) ) )) ));
			if (tmp1 != null) {
				// An id with no field in units leaves heroLevel at 0. For example, "42" absent
				// from units returns 0.
				if (global::haxe.root.Reflect.hasField(tmp1, heroId)) {
					// The stored level is truncated to int before being returned as a double.
					heroLevel = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(tmp1, heroId), "level", (((int) (1919096196))), true) ));
				}
			}
			return heroLevel;
		}
		
		public Context context;
	}
}
