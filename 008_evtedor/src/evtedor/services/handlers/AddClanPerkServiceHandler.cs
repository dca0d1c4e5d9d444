/*
 * Applies a clan perk grade from a service result. useResult reads treeId, packId and gradeIndex
 * from the dynamic data and passes them to the ClanPerksModule injected at construction. Unlike
 * handlers that hold a whole Context, this one keeps only that module. The runtime overrides map
 * the clanPerks field and useResult to their hashes, so dynamic code can read, replace or invoke
 * them.
 */
namespace evtedor.services.handlers
{
	public class AddClanPerkServiceHandler : haxe.lang.HxObject, haxe.lang.IHxObject, evtedor.services.IServiceHandler
	{
		public AddClanPerkServiceHandler(haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// This constructor chains to the empty overload, which sets nothing, and then runs the
		/// static body that stores clanPerks.
		/// </summary>
		public AddClanPerkServiceHandler(global::evtedor.modules.ClanPerksModule clanPerks) : this(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) ))
		{
			global::evtedor.services.handlers.AddClanPerkServiceHandler.__hx_ctor_rambo_services_AddClanPerkServiceHandler(this, clanPerks);
		}
		
		
		public static void __hx_ctor_rambo_services_AddClanPerkServiceHandler(global::evtedor.services.handlers.AddClanPerkServiceHandler __hx_this, global::evtedor.modules.ClanPerksModule clanPerks)
		{
			__hx_this.clanPerks = clanPerks;
		}
		
		
		public global::evtedor.modules.ClanPerksModule clanPerks;
		
		public virtual void useResult(double time, object data)
		{
			// Each value is looked up by name and hash. treeId and packId are converted to
			// strings. gradeIndex is read as a double and truncated by the int cast, so 2.9
			// becomes 2.
			this.clanPerks.addGrade(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(data, "treeId", 1210281177, true)), haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(data, "packId", 1670922004, true)), ((int) (haxe.lang.Runtime.getField_f(data, "gradeIndex", 1799625403, true)) ));
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 1152336911:
				{
					this.clanPerks = ((global::evtedor.modules.ClanPerksModule) (value) );
					// Assigning through the hash replaces the module that later useResult calls
					// will use.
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
				case 1152336911:
				{
					return this.clanPerks;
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
					// Arguments are taken by position: dynargs[0] becomes the double time and
					// dynargs[1] is the data. The void call returns null below.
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
		
		
		/// <summary>
		/// Only "clanPerks" is listed; the base class adds its own fields after it.
		/// </summary>
		public override void __hx_getFields(haxe.root.Array<object> baseArr)
		{
			baseArr.push("clanPerks");
			base.__hx_getFields(baseArr);
		}
		
	}
}
