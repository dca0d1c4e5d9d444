/*
 * Reports the end of a tournament to TournamentModule. useResult reads position, total and an
 * opponents array from the payload. It passes all three to endTournament and puts an empty array
 * in place of a missing opponents list. The time argument is not read.
 */
using System;
using evtedor.core;
using evtedor.modules;
using evtedor.client;

namespace evtedor.services.handlers
{
	public class TournamentEndServiceHandler : global::haxe.lang.HxObject, global::evtedor.services.IServiceHandler
	{
		
		public TournamentEndServiceHandler(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public TournamentEndServiceHandler(global::evtedor.modules.TournamentModule tournament)
		{
			unchecked
			{
				global::evtedor.services.handlers.TournamentEndServiceHandler.__hx_ctor_evtedor_services_handlers_TournamentEndServiceHandler(this, tournament);
			}
		}
		
		
		protected static void __hx_ctor_evtedor_services_handlers_TournamentEndServiceHandler(global::evtedor.services.handlers.TournamentEndServiceHandler __hx_this, global::evtedor.modules.TournamentModule tournament)
		{
			unchecked
			{
				__hx_this.tournament = tournament;
			}
		}
		
		
		/// <summary>
		/// The module that receives both the end call and, in the start handler, the new
		/// tournament.
		/// </summary>
		public global::evtedor.modules.TournamentModule tournament;
		
		public virtual void useResult(double a, object data)
		{
			global::evtedor.modules.TournamentModule tournamentModule = this.tournament;
			// position and total are converted to ints before the call.
			int position = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(data, "position", 1257939113, true));
			int total = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(data, "total", 338842564, true));
			global::haxe.root.Array<object> opponents = ( (global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(data, "opponents", 686403638, true)) );
			// Built on every call so that endTournament never receives null. Example: {position:
			// 3, total: 50} with no opponents calls endTournament(3, 50, []).
			global::haxe.root.Array<object> noOpponents = new global::haxe.root.Array<object>();
			tournamentModule.endTournament(position, total, ((opponents != null) ? opponents : noOpponents));
		}
		
		/// <summary>
		/// Writes the tournament field by its name hash; other hashes go to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			unchecked
			{
				int field1 = hash;
				if (( field1 == 1585520105 ))
				{
					return this.tournament = ((global::evtedor.modules.TournamentModule) (value) );
				}
				else
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
			}
		}
		
		
		/// <summary>
		/// Checks the tournament field before useResult; both return early, and unknown hashes go
		/// to the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1585520105:
					{
						return this.tournament;
					}
					
					
					case 1057945732:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "useResult", 1057945732) ) );
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Converts the first argument to a double, runs useResult, and returns null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			unchecked
			{
				int field1 = hash;
				if (( field1 == 1057945732 ))
				{
					this.useResult(global::haxe.lang.Runtime.toDouble(dynargs[0]), dynargs[1]);
					return default(object);
				}
				else
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
			}
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			unchecked
			{
				baseArr.push("tournament");
				{
					base.__hx_getFields(baseArr);
				}
			}
		}
		
		
	}
}
