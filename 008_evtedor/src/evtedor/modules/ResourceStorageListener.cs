/*
 * Keeps the player's storage limits, stored at self.resourceLimits, in step with storage buildings
 * on the map. Each callback finds the item's definition through defId and ignores definitions that
 * do not cast to a resource storage definition. It then adds or subtracts the capacity of the
 * item's current level through ResourceTools. Items still being built are left out. Their capacity
 * joins the limits when their state moves away from building and leaves again when the finished
 * item is removed. The __hx_ methods give the Haxe runtime name-hash access to the two fields and
 * five callbacks.
 */
using System;


namespace evtedor.modules
{
	public  class ResourceStorageListener : haxe.lang.HxObject, IMapChangeListener
	{
		/// <summary>
		/// Player data tree whose self.resourceLimits node is read and replaced on every update.
		/// </summary>
		public    evtedor.core.DataStorage storage;
		
		/// <summary>
		/// Definition tree that gives each defId its per-level capacity table under mapItems.
		/// </summary>
		public    evtedor.core.DefStorage defs;
		
		/// <summary>
		/// Runtime-only constructor that assigns nothing, for callers that set the fields
		/// afterwards.
		/// </summary>
		public ResourceStorageListener(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ResourceStorageListener(evtedor.core.DataStorage storage, evtedor.core.DefStorage defs)
		{
			evtedor.modules.ResourceStorageListener.__hx_ctor_rambo_modules_ResourceStorageListener(this, storage, defs);
		}
		
		
		/// <summary>
		/// Static constructor body, shared so subclasses can run the same setup.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_ResourceStorageListener(evtedor.modules.ResourceStorageListener __hx_this, evtedor.core.DataStorage storage, evtedor.core.DefStorage defs)
		{
			__hx_this.storage = storage;
			__hx_this.defs = defs;
		}
		
		
		/// <summary>
		/// Adds a finished storage building's capacity to the player's limits when it is placed.
		/// </summary>
		public   virtual   void itemAdded(object item)
		{
			// A building-state item is skipped here because itemStateChanged adds its capacity
			// once construction ends; adding now would count it twice.
			if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true)) == "building")
			{
				return;
			}
			
			// A defId missing from mapItems throws below, while a definition of another kind only
			// makes the method return.
			object defAny = this.defs._get(new haxe.root.Array(new object[]{"mapItems", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
			
			object def = ((object) (defAny) );
			if (def != null)
			{
			}
			
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:914: characters 19-56)");
			}
			
			
			object asedDef = ((object) (evtedor.CastTools.as_ResourceStorageBaseDef(((object) (def) ))) );
			if (asedDef == null)
			{
				return;
			}
			
			
			// With no self node or no resourceLimits yet, an empty object stands in, so the first
			// storage building starts from nothing.
			object self1 = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			
			object resourceLimits = ((object) ((self1 != null?haxe.lang.Runtime.getField(self1, "resourceLimits", 404853830, true):((object) (null)))) );
			if (resourceLimits == null)
			{
				resourceLimits = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			}
			
			// The float level is truncated to index levels: level 1.0 reads levels[1].capacity,
			// and ResourceTools.add's result overwrites self.resourceLimits.
			this.storage._set(new haxe.root.Array(new object[]{"self", "resourceLimits"}), evtedor.ResourceTools.add(((object) (resourceLimits) ), ((object) (haxe.lang.Runtime.getField(((haxe.root.Array) (haxe.lang.Runtime.getField(asedDef, "levels", 609205871, true)) ).__get(((int) (((double) (haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )) )), "capacity", 1136329018, true)) )));
		}
		
		
		/// <summary>
		/// Takes a finished building's capacity off the limits; a building-state item never had
		/// capacity added, so it returns early.
		/// </summary>
		public   virtual   void itemRemoved(object item)
		{
			if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true)) == "building")
			{
				return;
			}
			
			object defAny = this.defs._get(new haxe.root.Array(new object[]{"mapItems", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
			
			object def = ((object) (defAny) );
			if (def != null)
			{
			}
			
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:926: characters 19-56)");
			}
			
			
			object asedDef = ((object) (evtedor.CastTools.as_ResourceStorageBaseDef(((object) (def) ))) );
			if (asedDef == null)
			{
				return;
			}
			
			
			object self1 = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			
			object resourceLimits = ((object) ((self1 != null?haxe.lang.Runtime.getField(self1, "resourceLimits", 404853830, true):((object) (null)))) );
			if (resourceLimits == null)
			{
				resourceLimits = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			}
			
			// Capacity is read at the current level, so the amount removed equals the amount held
			// only if level changes were all reported through itemLevelChanged.
			this.storage._set(new haxe.root.Array(new object[]{"self", "resourceLimits"}), evtedor.ResourceTools.sub(((object) (resourceLimits) ), ((object) (haxe.lang.Runtime.getField(((haxe.root.Array) (haxe.lang.Runtime.getField(asedDef, "levels", 609205871, true)) ).__get(((int) (((double) (haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )) )), "capacity", 1136329018, true)) )));
		}
		
		
		public   virtual   void itemLevelChanged(object item, int oldLevel)
		{
			// Like added and removed, this skips an item still in the building state, which has no
			// capacity added yet. Otherwise the old level's capacity is swapped for the new level's.
			if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true)) == "building")
			{
				return;
			}
			
			object defAny = this.defs._get(new haxe.root.Array(new object[]{"mapItems", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
			
			object def = ((object) (defAny) );
			if (def != null)
			{
			}
			
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:935: characters 19-56)");
			}
			
			
			object asedDef = ((object) (evtedor.CastTools.as_ResourceStorageBaseDef(((object) (def) ))) );
			if (asedDef == null)
			{
				return;
			}
			
			
			object self1 = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			
			object resourceLimits = ((object) ((self1 != null?haxe.lang.Runtime.getField(self1, "resourceLimits", 404853830, true):((object) (null)))) );
			if (resourceLimits == null)
			{
				resourceLimits = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			}
			
			// Subtracting levels[oldLevel].capacity before adding the current level's keeps the
			// total equal to one entry per building; a move from level 2 to 3 swaps levels[2] for
			// levels[3].
			this.storage._set(new haxe.root.Array(new object[]{"self", "resourceLimits"}), evtedor.ResourceTools.add(evtedor.ResourceTools.sub(((object) (resourceLimits) ), ((object) (haxe.lang.Runtime.getField(((haxe.root.Array) (haxe.lang.Runtime.getField(asedDef, "levels", 609205871, true)) ).__get(oldLevel), "capacity", 1136329018, true)) )), ((object) (haxe.lang.Runtime.getField(((haxe.root.Array) (haxe.lang.Runtime.getField(asedDef, "levels", 609205871, true)) ).__get(((int) (((double) (haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )) )), "capacity", 1136329018, true)) )));
		}
		
		
		/// <summary>
		/// Only the end of construction matters: when the old state was building, the current
		/// level's capacity is added, and any other state change returns immediately.
		/// </summary>
		public   virtual   void itemStateChanged(object item, object oldState)
		{
			if (!(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(oldState, "stateId", 912399436, true)) == "building"))
			{
				return;
			}
			
			object defAny = this.defs._get(new haxe.root.Array(new object[]{"mapItems", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
			
			object def = ((object) (defAny) );
			if (def != null)
			{
			}
			
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:947: characters 19-56)");
			}
			
			
			object asedDef = ((object) (evtedor.CastTools.as_ResourceStorageBaseDef(((object) (def) ))) );
			if (asedDef == null)
			{
				return;
			}
			
			
			object self1 = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			
			object resourceLimits = ((object) ((self1 != null?haxe.lang.Runtime.getField(self1, "resourceLimits", 404853830, true):((object) (null)))) );
			if (resourceLimits == null)
			{
				resourceLimits = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			}
			
			// A building finishing at level 1 contributes levels[1].capacity from this point on.
			this.storage._set(new haxe.root.Array(new object[]{"self", "resourceLimits"}), evtedor.ResourceTools.add(((object) (resourceLimits) ), ((object) (haxe.lang.Runtime.getField(((haxe.root.Array) (haxe.lang.Runtime.getField(asedDef, "levels", 609205871, true)) ).__get(((int) (((double) (haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )) )), "capacity", 1136329018, true)) )));
		}
		
		
		/// <summary>
		/// Position has no effect on capacity, so moves are ignored.
		/// </summary>
		public   virtual   void itemMoved(object item)
		{
		}
		
		
		/// <summary>
		/// Name-hash setter for defs and storage; unknown hashes fall through to the base class.
		/// </summary>
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 1114002190:
				{
					this.defs = ((evtedor.core.DefStorage) (value) );
					return value;
				}
				
				
				case 1151917883:
				{
					this.storage = ((evtedor.core.DataStorage) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Name-hash getter; each callback is handed out as a closure bound to this instance under
		/// the same hash.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1114002190:
				{
					return this.defs;
				}
				
				
				case 1151917883:
				{
					return this.storage;
				}
				
				
				case 206647840:
				{
					return new haxe.lang.Closure(this, "itemMoved", 206647840);
				}
				
				
				case 144021654:
				{
					return new haxe.lang.Closure(this, "itemStateChanged", 144021654);
				}
				
				
				case 698948995:
				{
					return new haxe.lang.Closure(this, "itemLevelChanged", 698948995);
				}
				
				
				case 1359125197:
				{
					return new haxe.lang.Closure(this, "itemRemoved", 1359125197);
				}
				
				
				case 472857261:
				{
					return new haxe.lang.Closure(this, "itemAdded", 472857261);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Name-hash call dispatch; itemLevelChanged's second argument is converted with toInt, and
		/// null is returned after void calls.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 206647840:
				{
					this.itemMoved(dynargs[0]);
					break;
				}
				
				
				case 144021654:
				{
					this.itemStateChanged(dynargs[0], dynargs[1]);
					break;
				}
				
				
				case 698948995:
				{
					this.itemLevelChanged(dynargs[0], ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ));
					break;
				}
				
				
				case 1359125197:
				{
					this.itemRemoved(dynargs[0]);
					break;
				}
				
				
				case 472857261:
				{
					this.itemAdded(dynargs[0]);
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
		/// Only defs and storage are listed before the base class adds its own fields.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("defs");
			baseArr.push("storage");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
