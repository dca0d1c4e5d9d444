/*
 * Forwards a tournament-end result to the tournament module. The tournamentId as a string, plus
 * the finishing position and the total as integers, go to
 * context.modules.tournament.endTournament. The other members let the Haxe runtime read useResult
 * and context, call useResult by name, list context and assign it.
 */
using System;

namespace evtedor {
	namespace services {
		public class TournamentEndServiceHandler : haxe.lang.HxObject, evtedor.services.IServiceHandler {
			
			/// <summary>
			/// Builds an instance with no context. useResult dereferences a null context until one
			/// is assigned.
			/// </summary>
			public TournamentEndServiceHandler(haxe.lang.EmptyObject empty) {
			}
			
			
			public TournamentEndServiceHandler(global::evtedor.Context ctx) {
				global::evtedor.services.TournamentEndServiceHandler.__hx_ctor_rambo_services_TournamentEndServiceHandler(this, ctx);
			}
			
			
			public static void __hx_ctor_rambo_services_TournamentEndServiceHandler(global::evtedor.services.TournamentEndServiceHandler __hx_this, global::evtedor.Context ctx) {
				__hx_this.context = ctx;
			}
			
			
			public virtual void useResult(double time, object data) {
				// position and total are read as numbers and cut toward zero by the int cast: 3.0
				// and 50.0 become 3 and 50, and 2.9 would become 2. The handler writes nothing to
				// storage itself.
				this.context.modules.tournament.endTournament(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "tournamentId", 1467181604, true)), ((int) (global::haxe.lang.Runtime.getField_f(data, "position", 1257939113, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(data, "total", 338842564, true)) ));
			}
			
			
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
							// genericCast lets a dynamic assignment replace context. The value is
							// returned so that the assignment can be used as an expression.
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
