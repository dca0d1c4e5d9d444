/*
 * Accepts the unlock-map service result without acting on it. useResult is empty, the handler
 * keeps no context, and its reflective members resolve and invoke only useResult.
 */
using System;

namespace evtedor {
	namespace services {
		public class UnlockMapServiceHandler : haxe.lang.HxObject, evtedor.services.IServiceHandler {
			
			public UnlockMapServiceHandler(haxe.lang.EmptyObject empty) {
			}
			
			
			public UnlockMapServiceHandler() {
				global::evtedor.services.UnlockMapServiceHandler.__hx_ctor_rambo_services_UnlockMapServiceHandler(this);
			}
			
			
			public static void __hx_ctor_rambo_services_UnlockMapServiceHandler(global::evtedor.services.UnlockMapServiceHandler __hx_this) {
			}
			
			
			/// <summary>
			/// Ignores both time and data, so this result leaves stored state unchanged.
			/// </summary>
			public virtual void useResult(double time, object data) {
			}
			
			public override  object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
				unchecked {
					switch (hash) {
						case 1057945732:
						{
							return new haxe.lang.Closure(this, "useResult", 1057945732);
						}
						
						
						default:
						{
							return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
						}
						
					}
					
				}
			}
			
			/// <summary>
			/// Calls the empty useResult and returns null. Other names go to the base class.
			/// </summary>
			public override  object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
				unchecked {
					switch (hash) {
						case 1057945732:
						{
							this.useResult(((double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ), ((object) (dynargs[1]) ));
							break;
						}
						
						
						default:
						{
							return base.__hx_invokeField(field, hash, dynargs);
						}
						
					}
					
				}
				
				return null;
			}
			
		}
	}
}
