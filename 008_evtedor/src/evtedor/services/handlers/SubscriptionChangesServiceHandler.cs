/*
 * Passes subscription changes from the service to SubscriptionsModule. useResult hands the raw
 * payload and the time to applySubscriptionChange and tags them with
 * SubscriptionChangeSource.Service, so the module can tell these changes apart from other sources.
 * All validation and state changes happen inside the module. The handler also holds a DataStorage,
 * which is reachable only through dynamic field access.
 */
using System;
using evtedor.core;
using evtedor.modules;
using evtedor.client;

namespace evtedor.services.handlers
{
	public class SubscriptionChangesServiceHandler : global::haxe.lang.HxObject, global::evtedor.services.IServiceHandler
	{
		
		public SubscriptionChangesServiceHandler(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public SubscriptionChangesServiceHandler(global::evtedor.core.DataStorage storage, global::evtedor.modules.SubscriptionsModule subscriptions)
		{
			unchecked
			{
				global::evtedor.services.handlers.SubscriptionChangesServiceHandler.__hx_ctor_evtedor_services_handlers_SubscriptionChangesServiceHandler(this, storage, subscriptions);
			}
		}
		
		
		/// <summary>
		/// Stores both dependencies exactly as passed; neither is checked for null.
		/// </summary>
		protected static void __hx_ctor_evtedor_services_handlers_SubscriptionChangesServiceHandler(global::evtedor.services.handlers.SubscriptionChangesServiceHandler __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.modules.SubscriptionsModule subscriptions)
		{
			unchecked
			{
				__hx_this.storage = storage;
				__hx_this.subscriptions = subscriptions;
			}
		}
		
		
		/// <summary>
		/// Reachable through dynamic field get and set; useResult does not use it.
		/// </summary>
		public global::evtedor.core.DataStorage storage;
		
		/// <summary>
		/// Receives every payload this handler is given.
		/// </summary>
		public global::evtedor.modules.SubscriptionsModule subscriptions;
		
		/// <summary>
		/// The payload is not inspected here; time is the handler's time argument, not a field of
		/// data.
		/// </summary>
		public virtual void useResult(double time, object data)
		{
			this.subscriptions.applySubscriptionChange(data, global::evtedor.modules.SubscriptionChangeSource.Service, time);
		}
		
		/// <summary>
		/// Assigns storage or subscriptions by name hash, casting value to the field's type; other
		/// hashes go to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1151917883:
					{
						return this.storage = ((global::evtedor.core.DataStorage) (value) );
					}
					
					
					case 182336182:
					{
						return this.subscriptions = ((global::evtedor.modules.SubscriptionsModule) (value) );
					}
					
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Returns a bound useResult closure or one of the two fields; unknown hashes go to the
		/// base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1057945732:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "useResult", 1057945732) ) );
					}
					
					
					case 1151917883:
					{
						return this.storage;
					}
					
					
					case 182336182:
					{
						return this.subscriptions;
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
		
		
		/// <summary>
		/// Pushes subscriptions, then storage, then the base class's names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			unchecked
			{
				baseArr.push("subscriptions");
				baseArr.push("storage");
				{
					base.__hx_getFields(baseArr);
				}
			}
		}
		
		
	}
}
