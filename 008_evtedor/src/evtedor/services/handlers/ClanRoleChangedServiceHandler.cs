/*
 * Stores a new clan role for the player when the notice's clanId equals the player's stored
 * clanId. Notices for another clan, or for a player without a clan, change nothing. The handler
 * depends only on the DataStorage given to its constructor. It reads self.clanId and writes
 * self.clanRole, and the time argument plays no part. The __hx_ overrides expose the storage field
 * and useResult through their name hashes.
 */
namespace evtedor.services.handlers
{
	/// <summary>
	/// Applies a role change for the player's own clan.
	/// </summary>
	public class ClanRoleChangedServiceHandler : haxe.lang.HxObject, haxe.lang.IHxObject, evtedor.services.IServiceHandler
	{
		public ClanRoleChangedServiceHandler(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ClanRoleChangedServiceHandler(global::evtedor.core.DataStorage storage) : this(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) ))
		{
			global::evtedor.services.handlers.ClanRoleChangedServiceHandler.__hx_ctor_rambo_services_ClanRoleChangedServiceHandler(this, storage);
		}
		
		
		public static void __hx_ctor_rambo_services_ClanRoleChangedServiceHandler(global::evtedor.services.handlers.ClanRoleChangedServiceHandler __hx_this, global::evtedor.core.DataStorage storage)
		{
			__hx_this.storage = storage;
		}
		
		
		public global::evtedor.core.DataStorage storage;
		
		/// <summary>
		/// Example: with a stored clanId of "c1", data carrying clanId "c1" and a role overwrites
		/// self.clanRole. Data with clanId "c2" leaves the stored role as it was. The comparison is
		/// ordinal and case-sensitive.
		/// </summary>
		public virtual void useResult(double time, object data)
		{
			string playerClan = haxe.lang.Runtime.toString(this.storage._get(new haxe.root.Array<object>(new object[]{"self", "clanId"})));
			// The change is ignored when the player has no clan or the change is for a different
			// clanId. The role is stored as received, with no check.
			if (( ( ! (string.Equals(playerClan, default(string))) ) && string.Equals(playerClan, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(data, "clanId", 84724049, true))) ))
			{
				this.storage._set(new haxe.root.Array<object>(new object[]{"self", "clanRole"}), haxe.lang.Runtime.getField(data, "role", 1269754742, true));
			}
			
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 1151917883:
				{
					this.storage = ((global::evtedor.core.DataStorage) (value) );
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
				case 1151917883:
				{
					return this.storage;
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
		
		
		/// <summary>
		/// Dynamic calls convert argument 0 to double and pass argument 1 through unchanged as the
		/// data object. null is returned because useResult returns nothing.
		/// </summary>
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
			baseArr.push("storage");
			base.__hx_getFields(baseArr);
		}
		
	}
}
