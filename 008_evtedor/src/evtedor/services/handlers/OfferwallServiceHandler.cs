/*
 * Credits offerwall awards. When the payload's currency string contains "offer", the amount is
 * added to the player's "real" resource with an OfferWall reason naming the provider. An
 * OfferwallAwardReceived client event is then pushed onto the transaction's change list. Any other
 * currency leaves the state unchanged.
 */
using System;
using evtedor.core;
using evtedor.client;

namespace evtedor.services.handlers
{
	public class OfferwallServiceHandler : global::haxe.lang.HxObject, global::evtedor.services.IServiceHandler
	{
		
		public OfferwallServiceHandler(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public OfferwallServiceHandler(global::evtedor.Context context)
		{
			unchecked
			{
				global::evtedor.services.handlers.OfferwallServiceHandler.__hx_ctor_evtedor_services_handlers_OfferwallServiceHandler(this, context);
			}
		}
		
		
		protected static void __hx_ctor_evtedor_services_handlers_OfferwallServiceHandler(global::evtedor.services.handlers.OfferwallServiceHandler __hx_this, global::evtedor.Context context)
		{
			unchecked
			{
				__hx_this.context = context;
			}
		}
		
		
		/// <summary>
		/// Shared Context; only its player and transaction modules are used.
		/// </summary>
		public global::evtedor.Context context;
		
		public virtual void useResult(double a, object data)
		{
			// indexOf finds "offer" at any position, so for example "offerCoins" gives 0 and
			// "bonusoffer" gives 5, and both pass; -1 means no match.
			int offerIndex = global::haxe.lang.StringExt.indexOf(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "currency", 457508689, true)), "offer", null);
			if (( offerIndex >= 0 ))
			{
				// The resource credited is always "real", whatever the payload's currency; amount
				// is converted to an int.
				this.context.modules.player.addOneResource("real", global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(data, "amount", 1426264536, true)), ResourceChangeReason.OfferWall(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "provider", 590999857, true))));
				// The event repeats the same int amount and reports the original currency string,
				// not the resource name.
				this.context.modules.transaction.changes.push(global::evtedor.core.Change.ClientEvent(global::evtedor.client.ClientEvent.OfferwallAwardReceived(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(data, "amount", 1426264536, true)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "currency", 457508689, true)))));
			}
		}
		
		/// <summary>
		/// Writes the context field by its name hash; any other hash goes to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			unchecked
			{
				int field1 = hash;
				if (( field1 == 427267567 ))
				{
					return this.context = ((global::evtedor.Context) (value) );
				}
				else
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
			}
		}
		
		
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
		
		
		/// <summary>
		/// Converts dynargs[0] to a double for useResult and returns null; any other hash goes to
		/// the base class.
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
				baseArr.push("context");
				{
					base.__hx_getFields(baseArr);
				}
			}
		}
		
		
	}
}
