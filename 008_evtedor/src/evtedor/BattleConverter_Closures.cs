/*
 * Holds three callable objects that BattleConverter passes around as haxe Functions. One forwards
 * a hero function, with the map items and context it captured, to getStateHeroes. One turns a row
 * with x and y fields into a Vec2. One fills a shared StringMap of unit defs by converting each
 * hero def whose defId is not yet a key. Every argument arrives as a double and object pair, and
 * the object slot is read unless it holds Runtime.undefined, in which case the boxed double is
 * used.
 */
using System;
using haxe.io;
using Array = System.Array;
namespace evtedor {
	public class BattleConverter_convertDefsForNpcChain_54__Fun : global::haxe.lang.Function {
		
		/// <summary>
		/// Captures the map items and context for later calls; base(1, 0) declares one argument and
		/// an object-returning invoke.
		/// </summary>
		public BattleConverter_convertDefsForNpcChain_54__Fun(object mapItems1, global::evtedor.Context context1):base(1, 0) {
			unchecked {
				this.mapItems1 = mapItems1;
				this.context1 = context1;
			}
			
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				global::haxe.lang.Function hat = default(global::haxe.lang.Function);
				// Runtime.undefined in the object slot means the argument came in the numeric
				// slot, so the boxed double is cast instead; that cast throws unless the value is
				// a Function.
				if (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) {
					hat = ((global::haxe.lang.Function) (((object) (__fn_float1) )) );
				}
				else {
					hat = ((global::haxe.lang.Function) (__fn_dyn1) );
				}
				
				// The call is made for its effect, and the invoke always returns null.
				global::evtedor.BattleConverter.getStateHeroes(this.context1, this.mapItems1, hat);
				unchecked {
					return default(object);
				}
				
			}
			
		}
		
		
		public object mapItems1;
		
		public global::evtedor.Context context1;
		
	}
	
	public class BattleConverter_convertUnitDef_469__Fun : global::haxe.lang.Function {
		
		public static global::evtedor.BattleConverter_convertUnitDef_469__Fun __hx_current;
		
		public BattleConverter_convertUnitDef_469__Fun():base(1, 0) {
			unchecked {
			}
			
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				object row = default(object);
				if (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) {
					row = ((object) (__fn_float1) );
				}
				else {
					row = ((object) (__fn_dyn1) );
				}
				
				unchecked {
					// Both fields are read dynamically and passed through Runtime.toInt, so a row
					// with x 3 and y 7 becomes Vec2(3, 7).
					return new global::evtedor.battle.Vec2(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(row, "x", 120, true)), global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(row, "y", 121, true)));
				}
				
			}
			
		}
		
		
	}
	
	public class BattleConverter_convertHeroDefs_594__Fun : global::haxe.lang.Function {
		
		public BattleConverter_convertHeroDefs_594__Fun(object heroDefs, global::haxe.ds.StringMap defs):base(3, 0) {
			unchecked {
				this.heroDefs = heroDefs;
				this.defs = defs;
			}
			
		}
		
		
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3) {
			unchecked {
				object hatero = default(object);
				if (( __fn_dyn3 == global::haxe.lang.Runtime.undefined )) {
					hatero = ((object) (__fn_float3) );
				}
				else {
					hatero = ((object) (__fn_dyn3) );
				}
				
				object hathero_def = default(object);
				if (( __fn_dyn2 == global::haxe.lang.Runtime.undefined )) {
					hathero_def = ((object) (__fn_float2) );
				}
				else {
					hathero_def = ((object) (__fn_dyn2) );
				}
				
				string hakey = default(string);
				if (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) {
					hakey = global::haxe.lang.Runtime.toString(__fn_float1);
				}
				else {
					hakey = global::haxe.lang.Runtime.toString(__fn_dyn1);
				}
				
				// Only defIds missing from defs are converted, so several heroes that share one
				// defId cause a single convertHeroDef call, and the first stored def is kept.
				if (( !this.defs.exists(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hathero_def, "defId", 1461859584, true))) )) {
					string haid = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hathero_def, "defId", 1461859584, true));
					global::evtedor.battle.UnitDef hatero_new_def = global::evtedor.BattleConverter.convertHeroDef(global::haxe.root.Reflect.field(this.heroDefs, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hathero_def, "defId", 1461859584, true))));
					this.defs.set(haid, hatero_new_def);
				}
				
				unchecked {
					return default(object);
				}
				
			}
			
		}
		
		
		public object heroDefs;
		
		public global::haxe.ds.StringMap defs;
		
	}
}
