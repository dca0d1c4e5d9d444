/*
 * Builds a Freeze action from three arguments: an id string, an ActionDef and an AbilStats, passed
 * in that order. The function object has no instance fields, so one instance can serve every call.
 */
using haxe.io;
namespace evtedor.battle {
	public class State_Anon_218__Fun : global::haxe.lang.Function {
		
		public static global::evtedor.battle.State_Anon_218__Fun __hx_current;
		
		public State_Anon_218__Fun():base(3, 0) {
			unchecked {
				{
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Arguments are unpacked from the third slot back to the first and passed to the Freeze
		/// constructor in their original order; each uses its boxed double when the object slot is
		/// Runtime.undefined.
		/// </summary>
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3) {
			unchecked {
				global::evtedor.battle.AbilStats a = default(global::evtedor.battle.AbilStats);
				if (( __fn_dyn3 == global::haxe.lang.Runtime.undefined )) {
					a = ((global::evtedor.battle.AbilStats) (((object) (__fn_float3) )) );
				}
				else {
					a = ((global::evtedor.battle.AbilStats) (__fn_dyn3) );
				}
				
				global::evtedor.battle.ActionDef b = default(global::evtedor.battle.ActionDef);
				if (( __fn_dyn2 == global::haxe.lang.Runtime.undefined )) {
					b = ((global::evtedor.battle.ActionDef) (((object) (__fn_float2) )) );
				}
				else {
					b = ((global::evtedor.battle.ActionDef) (__fn_dyn2) );
				}
				
				string c = default(string);
				if (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) {
					c = global::haxe.lang.Runtime.toString(__fn_float1);
				}
				else {
					c = global::haxe.lang.Runtime.toString(__fn_dyn1);
				}
				
				return new global::evtedor.battle.actions.Freeze(((string) (c) ), ((global::evtedor.battle.ActionDef) (b) ), ((global::evtedor.battle.AbilStats) (a) ));
			}
			
		}
		
		
	}
}
