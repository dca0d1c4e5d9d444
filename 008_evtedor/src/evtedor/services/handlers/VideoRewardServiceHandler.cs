/*
 * Finishes a rewarded video. useResult asks the ads module to settle the reward for the given
 * time. If a reward comes back, a VideoRewardReceived event carrying it is pushed onto the
 * transaction's change list. The payload data is not read.
 */
using System;
using evtedor.core;
using evtedor.client;

namespace evtedor.services.handlers
{
	public class VideoRewardServiceHandler : global::haxe.lang.HxObject, global::evtedor.services.IServiceHandler
	{
		
		public VideoRewardServiceHandler(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public VideoRewardServiceHandler(global::evtedor.Context context)
		{
			unchecked
			{
				global::evtedor.services.handlers.VideoRewardServiceHandler.__hx_ctor_evtedor_services_handlers_VideoRewardServiceHandler(this, context);
			}
		}
		
		
		protected static void __hx_ctor_evtedor_services_handlers_VideoRewardServiceHandler(global::evtedor.services.handlers.VideoRewardServiceHandler __hx_this, global::evtedor.Context context)
		{
			unchecked
			{
				__hx_this.context = context;
			}
		}
		
		
		/// <summary>
		/// Shared Context; only its ads and transaction modules are used.
		/// </summary>
		public global::evtedor.Context context;
		
		public virtual void useResult(double time, object data)
		{
			// The ads module decides whether a reward is due; a null result means no reward, and
			// no event is sent.
			object videoReward = this.context.modules.ads.handleVideoRewardFinished(time);
			if (( videoReward != null ))
			{
				this.context.modules.transaction.changes.push(global::evtedor.core.Change.ClientEvent(global::evtedor.client.ClientEvent.VideoRewardReceived(videoReward)));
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
				baseArr.push("context");
				{
					base.__hx_getFields(baseArr);
				}
			}
		}
		
		
	}
}
