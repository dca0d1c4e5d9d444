/*
 * Starts a tournament from a service payload. useResult copies the opponents array and endTime
 * into a new dynamic object, adds one more numeric field set to 0, and passes it to
 * TournamentModule.setCurrentTournament. No other state is touched here, and the time argument is
 * not read.
 */
using System;
using evtedor.core;
using evtedor.modules;
using evtedor.client;

namespace evtedor.services.handlers
{
	public class TournamentStartServiceHandler : global::haxe.lang.HxObject, global::evtedor.services.IServiceHandler
	{
		
		public TournamentStartServiceHandler(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public TournamentStartServiceHandler(global::evtedor.modules.TournamentModule tournament)
		{
			unchecked
			{
				global::evtedor.services.handlers.TournamentStartServiceHandler.__hx_ctor_evtedor_services_handlers_TournamentStartServiceHandler(this, tournament);
			}
		}
		
		
		protected static void __hx_ctor_evtedor_services_handlers_TournamentStartServiceHandler(global::evtedor.services.handlers.TournamentStartServiceHandler __hx_this, global::evtedor.modules.TournamentModule tournament)
		{
			unchecked
			{
				__hx_this.tournament = tournament;
			}
		}
		
		
		/// <summary>
		/// The module that becomes the owner of the new tournament object.
		/// </summary>
		public global::evtedor.modules.TournamentModule tournament;
		
		public virtual void useResult(double a, object data)
		{
			object newTournament = default(object);
			// Unlike the end handler, a missing opponents array is not replaced here, so null is
			// stored as it is.
			global::haxe.root.Array<object> opponents = ( (global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(data, "opponents", 686403638, true)) );
			// getField_f reads endTime as a double.
			double endTime = global::haxe.lang.Runtime.getField_f(data, "endTime", 790726024, true);
			// A fresh object is built on every call, so the module never shares the payload object
			// itself; the extra numeric field always starts at 0.0.
			newTournament = new global::haxe.lang.DynamicObject(new int[]{686403638}, new object[]{opponents}, new int[]{790726024, 2027516754}, new double[]{endTime, 0.0});
			this.tournament.setCurrentTournament(newTournament);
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
		/// Returns the tournament field or a bound useResult closure; unknown hashes go to the base
		/// class.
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
		/// Converts dynargs[0] to a double and returns null after useResult.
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
