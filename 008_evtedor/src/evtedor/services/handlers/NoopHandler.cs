/*
 * A service handler whose useResult ignores its time and data, so passing it a result changes no
 * state. It has no fields, so it overrides only the dynamic lookup and invocation of useResult.
 */
using evtedor.core;
using evtedor.client;

namespace evtedor.services.handlers
{
	public class NoopHandler : global::haxe.lang.HxObject, global::evtedor.services.IServiceHandler
	{
		
		public NoopHandler(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public NoopHandler()
		{
			unchecked
			{
				global::evtedor.services.handlers.NoopHandler.__hx_ctor_evtedor_services_handlers_NoopHandler(this);
			}
		}
		
		
		protected static void __hx_ctor_evtedor_services_handlers_NoopHandler(global::evtedor.services.handlers.NoopHandler __hx_this)
		{
			unchecked
			{
			}
		}
		
		
		/// <summary>
		/// Both parameters are accepted only to match the handler signature; nothing is read,
		/// stored or queued.
		/// </summary>
		public virtual void useResult(double a, object _1)
		{
		}
		
		
		/// <summary>
		/// Only useResult is resolved here, as a bound closure; every other hash goes to the base
		/// class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked
			{
				int field1 = hash;
				if (( field1 == 1057945732 ))
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "useResult", 1057945732) ) );
				}
				else
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}
		
		
		/// <summary>
		/// Converts the first argument to a double before the empty call, matching the other
		/// handlers.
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
		
		
	}
}
