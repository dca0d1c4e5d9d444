namespace evtedor.services
{
	/// <summary>
	/// Handles a rejected clan join request.
	/// </summary>
	public class ClanRequestRejectServiceHandler : haxe.lang.HxObject, haxe.lang.IHxObject, elravan.core.IServiceHandler
	{
		public ClanRequestRejectServiceHandler(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ClanRequestRejectServiceHandler(evtedor.Context ctx) : this(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) ))
		{
			global::evtedor.services.ClanRequestRejectServiceHandler.__hx_ctor_rambo_services_ClanRequestRejectServiceHandler(this, ctx);
		}
		
		
		public static void __hx_ctor_rambo_services_ClanRequestRejectServiceHandler(global::evtedor.services.ClanRequestRejectServiceHandler __hx_this, evtedor.Context ctx)
		{
			__hx_this.context = ctx;
		}
		
		
		public evtedor.Context context;
		
		public virtual void useResult(double time, object data)
		{
			string playerRequest = haxe.lang.Runtime.toString(this.context.storage._get(new haxe.root.Array<object>(new object[]{"self", "clanRequestId"})));
			// The pending request is cleared only when it belongs to the rejected clan. A request
			// to another clan stays.
			if (( ( ! (string.Equals(playerRequest, default(string))) ) && string.Equals(playerRequest, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(data, "clanId", 84724049, true))) ))
			{
				this.context.storage._delete(new haxe.root.Array<object>(new object[]{"self", "clanRequestId"}));
			}
			
			// The client event is pushed even if nothing was deleted.
			this.context.storage.changes.push(elravan.core.Change.ClientEvent(evtedor.ClientEvent.ClanRequestRejected));
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 427267567:
				{
					this.context = ((evtedor.Context) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 427267567:
				{
					return this.context;
				}
				
				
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
		
		
		public override object __hx_invokeField(string field, int hash, haxe.root.Array dynargs)
		{
			switch (hash)
			{
				case 1057945732:
				{
					this.useResult(((double) (haxe.lang.Runtime.toDouble(dynargs[0])) ), dynargs[1]);
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
		
		public override void __hx_getFields(haxe.root.Array<object> baseArr)
		{
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
	}
}
