/*
 * Clears a hero's placement when the service reports it removed from a carrier. The heroId in the
 * result data selects self.heroes.<id>. If that entry exists, its mapItemId, mapId and placeTime
 * fields are deleted and the hero entry itself stays. The other members expose useResult and
 * context to the Haxe runtime's reflective lookup, invocation and assignment.
 */
using System;

namespace evtedor {
	namespace services {
		public class RemoveHeroFromCarrierServiceHandler : haxe.lang.HxObject, evtedor.services.IServiceHandler {
			
			/// <summary>
			/// Leaves context unassigned, so useResult cannot run until context is set, for example
			/// through __hx_setField.
			/// </summary>
			public RemoveHeroFromCarrierServiceHandler(haxe.lang.EmptyObject empty) {
			}
			
			
			public RemoveHeroFromCarrierServiceHandler(global::evtedor.Context ctx) {
				global::evtedor.services.RemoveHeroFromCarrierServiceHandler.__hx_ctor_rambo_services_RemoveHeroFromCarrierServiceHandler(this, ctx);
			}
			
			
			public static void __hx_ctor_rambo_services_RemoveHeroFromCarrierServiceHandler(global::evtedor.services.RemoveHeroFromCarrierServiceHandler __hx_this, global::evtedor.Context ctx) {
				__hx_this.context = ctx;
			}
			
			
			public virtual void useResult(double time, object data) {
				global::evtedor.services.RemoveHeroFromCarrierServiceHandler _gthis = this;
				// heroId arrives as a number and is truncated to int before it becomes a path key,
				// so 7.0 gives the key "7". If the hero is missing, nothing is deleted.
				if (this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "heroes", global::haxe.root.Std.@string(((int) (global::haxe.lang.Runtime.getField_f(data, "heroId", 138734197, true)) ))})) != null) {
					_gthis.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "heroes", global::haxe.root.Std.@string(((int) (global::haxe.lang.Runtime.getField_f(data, "heroId", 138734197, true)) )), "mapItemId"}));
					_gthis.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "heroes", global::haxe.root.Std.@string(((int) (global::haxe.lang.Runtime.getField_f(data, "heroId", 138734197, true)) )), "mapId"}));
					_gthis.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "heroes", global::haxe.root.Std.@string(((int) (global::haxe.lang.Runtime.getField_f(data, "heroId", 138734197, true)) )), "placeTime"}));
				}
				
			}
			
			
			/// <summary>
			/// Dispatches on the precomputed name hash. The useResult case returns a closure bound
			/// to this instance, the context case returns the field, and any other hash goes to the
			/// base lookup.
			/// </summary>
			public override  object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
				unchecked {
					switch (hash) {
						case 1057945732:
						{
							return new haxe.lang.Closure(this, "useResult", 1057945732);
						}
						
						
						case 427267567:
						{
							return this.context;
						}
						
						
						default:
						{
							return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
						}
						
					}
					
				}
			}
			
			public override  object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
				unchecked {
					switch (hash) {
						case 1057945732:
						{
							// Dynamic callers pass the time first and the data second. The result
							// is null because useResult returns nothing.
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
			
			public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
				// Lists context ahead of the base class's fields when the runtime enumerates this
				// object.
				baseArr.push("context");
				{
					base.__hx_getFields(baseArr);
				}
				
			}
			
			public override  object __hx_setField(string field, int hash, object @value, bool handleProperties) {
				unchecked {
					switch (hash) {
						case 427267567:
						{
							this.context = ((global::evtedor.Context) (global::haxe.lang.Runtime.genericCast<object>(@value)) );
							return @value;
						}
						
						
						default:
						{
							return base.__hx_setField(field, hash, @value, handleProperties);
						}
						
					}
					
				}
			}
			
			
			public global::evtedor.Context context;
			
		}
	}
}
