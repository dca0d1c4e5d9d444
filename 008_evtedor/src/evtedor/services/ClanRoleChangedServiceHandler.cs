namespace evtedor.services
{
	/// <summary>
	/// Applies a role change for the player's own clan.
	/// </summary>
	public class ClanRoleChangedServiceHandler : haxe.lang.HxObject, haxe.lang.IHxObject, elravan.core.IServiceHandler
	{
		public ClanRoleChangedServiceHandler(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ClanRoleChangedServiceHandler(evtedor.Context ctx) : this(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) ))
		{
			global::evtedor.services.ClanRoleChangedServiceHandler.__hx_ctor_rambo_services_ClanRoleChangedServiceHandler(this, ctx);
		}
		
		
		public static void __hx_ctor_rambo_services_ClanRoleChangedServiceHandler(global::evtedor.services.ClanRoleChangedServiceHandler __hx_this, evtedor.Context ctx)
		{
			__hx_this.context = ctx;
		}
		
		
		public evtedor.Context context;
		
		public virtual void useResult(double time, object data)
		{
			string playerClan = haxe.lang.Runtime.toString(this.context.storage._get(new haxe.root.Array<object>(new object[]{"self", "clanId"})));
			// The change is ignored when the player has no clan or the change is for a different
			// clanId. The role is stored as received, with no check.
			if (( ( ! (string.Equals(playerClan, default(string))) ) && string.Equals(playerClan, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(data, "clanId", 84724049, true))) ))
			{
				this.context.storage._set(new haxe.root.Array<object>(new object[]{"self", "clanRole"}), haxe.lang.Runtime.getField(data, "role", 1269754742, true));
			}
			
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
