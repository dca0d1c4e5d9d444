/*
 * Mirrors the end times of weapon storage items into the data storage. While such an item is idle,
 * self.unitMutators.<unitMutatorId> holds its state's endTime. On each event, the item's def is
 * fetched from defs at mapItems.<defId> and passed through CastTools.as_WeaponStorageDef, and
 * items whose def does not cast are ignored. An item that is added while idle, or that changes to
 * idle, writes the endTime; one that turns expired, or is removed in any other state, deletes the
 * entry. A missing def throws a HaxeException before the cast, whatever kind of item it is.
 */
using System;

namespace evtedor.modules
{
	public class UnitMutatorListener : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::evtedor.modules.IMapChangeListener
	{
		
		/// <summary>
		/// Leaves mapStorage, storage and defs unset. Every handler that acts on an event reads
		/// defs and storage.
		/// </summary>
		public UnitMutatorListener(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public UnitMutatorListener(global::evtedor.StateMapStorage mapStorage, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs)
		{
			global::evtedor.modules.UnitMutatorListener.__hx_ctor_rambo_modules_UnitMutatorListener(this, mapStorage, storage, defs);
		}
		
		
		protected static void __hx_ctor_rambo_modules_UnitMutatorListener(global::evtedor.modules.UnitMutatorListener __hx_this, global::evtedor.StateMapStorage mapStorage, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs)
		{
			__hx_this.mapStorage = mapStorage;
			__hx_this.storage = storage;
			__hx_this.defs = defs;
		}
		
		
		public global::evtedor.StateMapStorage mapStorage;
		
		
		public global::evtedor.core.DataStorage storage;
		
		
		public global::evtedor.core.DefStorage defs;
		
		
		public virtual void itemAdded(object item)
		{
			// Only an item that is already idle when added is recorded here. An item added in any
			// other state gets its entry later, when itemStateChanged sees idle.
			if (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", (( int )(67859985) ), true), "stateId", (( int )(912399436) ), true)) == "idle") 
			{
				// endTime is read from the state before the def lookup, and it is the value
				// stored. An idle state ending at 1500 stores 1500 under the mutator id.
				double endTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(item, "state", (( int )(67859985) ), true), "endTime", (( int )(790726024) ), true);
				object weaponDef = this.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", (( int )(1461859584) ), true))}));
				if (weaponDef != null)
				{
				}
				else
				{
					// An item with no def under mapItems stops the handler with an exception
					// instead of being skipped.
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:516: characters 19-51)");
				}
				
				object weaponStorageDef = global::evtedor.CastTools.as_WeaponStorageDef(weaponDef);
				// A null cast result means the def is not a weapon storage, so nothing is written.
				// Items whose defs share one unitMutatorId use the same storage key.
				if (weaponStorageDef != default(object))
				{
					this.storage._set(new global::haxe.root.Array(new object[]{"self", "unitMutators", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(weaponStorageDef, "unitMutatorId", (( int )(1768295481) ), true))}), ((object) (endTime) ));
				}
				
			}
			
		}
		
		
		public virtual void itemRemoved(object item)
		{
			// An expired item is skipped because itemStateChanged deletes its entry when the state
			// turns expired.
			if (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", (( int )(67859985) ), true), "stateId", (( int )(912399436) ), true)) == "expired") 
			{
				return ;
			}
			
			// Any other state leads to a delete of the mutator key, including states for which
			// nothing was ever written.
			object weaponDef = this.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", (( int )(1461859584) ), true))}));
			if (weaponDef != null)
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:509: characters 19-51)");
			}
			
			object weaponStorageDef = global::evtedor.CastTools.as_WeaponStorageDef(weaponDef);
			if (weaponStorageDef != default(object))
			{
				this.storage._delete(new global::haxe.root.Array(new object[]{"self", "unitMutators", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(weaponStorageDef, "unitMutatorId", (( int )(1768295481) ), true))}));
			}
			
		}
		
		
		public virtual void itemStateChanged(object item, object oldState)
		{
			// Switches on the new state only and ignores oldState. So a repeated change into idle
			// rewrites the entry with the newer endTime.
			switch (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", (( int )(67859985) ), true), "stateId", (( int )(912399436) ), true)))
			{
				// Removes the entry in the same way as itemRemoved, with the same exception when
				// the def is missing.
				case "expired":
				{
					object weaponDef = this.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", (( int )(1461859584) ), true))}));
					if (weaponDef != null)
					{
					}
					else
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:509: characters 19-51)");
					}
					
					object weaponStorageDef = global::evtedor.CastTools.as_WeaponStorageDef(weaponDef);
					if (weaponStorageDef != default(object))
					{
						this.storage._delete(new global::haxe.root.Array(new object[]{"self", "unitMutators", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(weaponStorageDef, "unitMutatorId", (( int )(1768295481) ), true))}));
					}
					
					break;
				}
				
				
				// Writes the entry in the same way as itemAdded: the new idle state's endTime is
				// stored under the mutator id.
				case "idle":
				{
					double endTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(item, "state", (( int )(67859985) ), true), "endTime", (( int )(790726024) ), true);
					object weaponDef = this.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", (( int )(1461859584) ), true))}));
					if (weaponDef != null)
					{
					}
					else
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:516: characters 19-51)");
					}
					
					object weaponStorageDef = global::evtedor.CastTools.as_WeaponStorageDef(weaponDef);
					if (weaponStorageDef != default(object))
					{
						this.storage._set(new global::haxe.root.Array(new object[]{"self", "unitMutators", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(weaponStorageDef, "unitMutatorId", (( int )(1768295481) ), true))}), ((object) (endTime) ));
					}
					
					break;
				}
				
				
				// Other states leave the stored entry as it is, so it stays until the item expires
				// or is removed.
				default:
				{
					break;
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Level changes and moves do not affect unit mutators, so these handlers do nothing.
		/// </summary>
		public virtual void itemLevelChanged(object _, int _1)
		{
		}
		
		
		public virtual void itemMoved(object item)
		{
		}
		
		
		/// <summary>
		/// Maps field-name hashes to the three dependency fields for dynamic assignment. Unknown
		/// hashes go to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case (( int )(1114002190) ):
				{
					this.defs = ((global::evtedor.core.DefStorage) (value) );
					return value;
				}
				
				
				case (( int )(1151917883) ):
				{
					this.storage = ((global::evtedor.core.DataStorage) (value) );
					return value;
				}
				
				
				case (( int )(1698285567) ):
				{
					this.mapStorage = ((global::evtedor.StateMapStorage) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Besides the fields, each handler hash returns a Closure bound to this instance.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case (( int )(1114002190) ):
				{
					return this.defs;
				}
				
				
				case (( int )(1151917883) ):
				{
					return this.storage;
				}
				
				
				case (( int )(1698285567) ):
				{
					return this.mapStorage;
				}
				
				
				case (( int )(206647840) ):
				{
					return new global::haxe.lang.Closure(this, "itemMoved", 206647840);
				}
				
				
				case (( int )(698948995) ):
				{
					return new global::haxe.lang.Closure(this, "itemLevelChanged", 698948995);
				}
				
				
				case (( int )(144021654) ):
				{
					return new global::haxe.lang.Closure(this, "itemStateChanged", 144021654);
				}
				
				
				case (( int )(1359125197) ):
				{
					return new global::haxe.lang.Closure(this, "itemRemoved", 1359125197);
				}
				
				
				case (( int )(472857261) ):
				{
					return new global::haxe.lang.Closure(this, "itemAdded", 472857261);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dispatches a dynamic call by hash, converting the second argument of itemLevelChanged
		/// with Runtime.toInt. A matched call returns null because every handler is void.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case (( int )(206647840) ):
				{
					this.itemMoved(((object) (dynargs[0]) ));
					break;
				}
				
				
				case (( int )(698948995) ):
				{
					this.itemLevelChanged(((object) (dynargs[0]) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ));
					break;
				}
				
				
				case (( int )(144021654) ):
				{
					this.itemStateChanged(((object) (dynargs[0]) ), ((object) (dynargs[1]) ));
					break;
				}
				
				
				case (( int )(1359125197) ):
				{
					this.itemRemoved(((object) (dynargs[0]) ));
					break;
				}
				
				
				case (( int )(472857261) ):
				{
					this.itemAdded(((object) (dynargs[0]) ));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Adds the three field names before the base class appends its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("defs");
			baseArr.push("storage");
			baseArr.push("mapStorage");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
