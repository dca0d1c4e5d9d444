/*
 * Detaches a hero from a carrier in stored player data. useResult finds the hero under self.heroes
 * by the payload's heroId and deletes the hero's mapItemId, mapId and placeTime fields. The rest
 * of the hero record is kept. Only storage is held, and the time argument is not read.
 */
using System;
using evtedor.core;
using evtedor.client;

namespace evtedor.services.handlers
{
	public class RemoveHeroFromCarrierServiceHandler : global::haxe.lang.HxObject, global::evtedor.services.IServiceHandler
	{
		
		public RemoveHeroFromCarrierServiceHandler(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public RemoveHeroFromCarrierServiceHandler(global::evtedor.core.DataStorage storage)
		{
			unchecked
			{
				global::evtedor.services.handlers.RemoveHeroFromCarrierServiceHandler.__hx_ctor_evtedor_services_handlers_RemoveHeroFromCarrierServiceHandler(this, storage);
			}
		}
		
		
		protected static void __hx_ctor_evtedor_services_handlers_RemoveHeroFromCarrierServiceHandler(global::evtedor.services.handlers.RemoveHeroFromCarrierServiceHandler __hx_this, global::evtedor.core.DataStorage storage)
		{
			unchecked
			{
				__hx_this.storage = storage;
			}
		}
		
		
		/// <summary>
		/// Player data; hero records sit under self.heroes, keyed by hero id as a string.
		/// </summary>
		public global::evtedor.core.DataStorage storage;
		
		public virtual void useResult(double a, object data)
		{
			object self = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object heroes = ( ( self != null ) ? global::haxe.lang.Runtime.getField(self, "heroes", 138740456, true) : null );
			// heroId is read as a number, cast to int and turned into a string key, so 12.0
			// becomes "12" and 12.7 also becomes "12".
			object heroInfo = ( ( heroes != null ) ? global::haxe.root.Reflect.field(heroes, global::haxe.root.Std.@string(((object) (((int) (global::haxe.lang.Runtime.getField_f(data, "heroId", 138734197, true)) )) ))) : null );
			// A hero that is not stored, or an absent self or heroes object, gives null, and no
			// field is deleted.
			if (( heroInfo != null ))
			{
				// The three deletes use the same key path; each one is a separate storage call.
				this.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (((int) (global::haxe.lang.Runtime.getField_f(data, "heroId", 138734197, true)) )) )), "mapItemId"}));
				this.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (((int) (global::haxe.lang.Runtime.getField_f(data, "heroId", 138734197, true)) )) )), "mapId"}));
				this.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (((int) (global::haxe.lang.Runtime.getField_f(data, "heroId", 138734197, true)) )) )), "placeTime"}));
			}
		}
		
		/// <summary>
		/// Writes the storage field by its name hash; any other hash goes to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			unchecked
			{
				int field1 = hash;
				if (( field1 == 1151917883 ))
				{
					return this.storage = ((global::evtedor.core.DataStorage) (value) );
				}
				else
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
			}
		}
		
		
		/// <summary>
		/// Returns a bound useResult closure or the storage field; other hashes go to the base
		/// class.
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
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Converts the first argument to a double, passes the second through, and returns null.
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
		/// Adds "storage" ahead of the base class's field names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			unchecked
			{
				baseArr.push("storage");
				{
					base.__hx_getFields(baseArr);
				}
			}
		}
		
		
	}
}
