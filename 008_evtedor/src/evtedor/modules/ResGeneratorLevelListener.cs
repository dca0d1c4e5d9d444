/*
 * Keeps the player's total resource generation rate, stored at self.resourcesRate, in step with
 * resource-generator items on the map. Each callback looks up the item's definition by defId and
 * ignores items whose definition does not cast to a generator definition. It then takes the rate
 * of the item's current level and adds or subtracts it through ResourceTools. An item in the
 * building state contributes nothing. Its rate is first added when its state leaves building, and
 * removed again when the finished item goes away. The __hx_ methods let the Haxe runtime read, set
 * and call these members by name hash.
 */
using System;


namespace evtedor.modules
{
	public  class ResGeneratorLevelListener : haxe.lang.HxObject, IMapChangeListener
	{
		/// <summary>
		/// Player data tree whose self.resourcesRate node this listener reads and overwrites.
		/// </summary>
		public    evtedor.core.DataStorage storage;
		
		/// <summary>
		/// Definition tree that maps each item's defId to its level table under mapItems.
		/// </summary>
		public    evtedor.core.DefStorage defs;
		
		/// <summary>
		/// Runtime-only constructor that leaves both fields unset; it is used when a subclass or
		/// the runtime fills the fields itself.
		/// </summary>
		public ResGeneratorLevelListener(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ResGeneratorLevelListener(evtedor.core.DataStorage storage, evtedor.core.DefStorage defs)
		{
			evtedor.modules.ResGeneratorLevelListener.__hx_ctor_rambo_modules_ResGeneratorLevelListener(this, storage, defs);
		}
		
		
		/// <summary>
		/// Shared constructor body, kept static so subclass constructors can run the same field
		/// setup.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_ResGeneratorLevelListener(evtedor.modules.ResGeneratorLevelListener __hx_this, evtedor.core.DataStorage storage, evtedor.core.DefStorage defs)
		{
			__hx_this.storage = storage;
			__hx_this.defs = defs;
		}
		
		
		/// <summary>
		/// Adds the rate of a newly placed, already built generator to the player's total.
		/// </summary>
		public   virtual   void itemAdded(object item)
		{
			// A placed item still under construction is skipped; itemStateChanged adds its rate
			// when construction ends, so adding it here would count it twice.
			if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true)) == "building")
			{
				return;
			}
			
			// An unknown defId yields null and throws below, whereas a known non-generator
			// definition only returns early.
			object defAny = this.defs._get(new haxe.root.Array(new object[]{"mapItems", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
			
			object def = ((object) (defAny) );
			if (def != null)
			{
			}
			
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:1059: characters 19-56)");
			}
			
			
			object asedDef = ((object) (evtedor.CastTools.as_ResGeneratorDef(((object) (def) ))) );
			if (asedDef == null)
			{
				return;
			}
			
			
			// A missing self node or resourcesRate is treated as an empty rate object, so the
			// first generator starts from nothing.
			object self1 = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			
			object resourcesRate = ((object) ((self1 != null?haxe.lang.Runtime.getField(self1, "resourcesRate", 162049381, true):((object) (null)))) );
			if (resourcesRate == null)
			{
				resourcesRate = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			}
			
			// The item's level, read as a float and truncated, indexes the definition's levels
			// array; level 2.0 reads levels[2].rate, and the combined result replaces
			// self.resourcesRate.
			this.storage._set(new haxe.root.Array(new object[]{"self", "resourcesRate"}), evtedor.ResourceTools.add(((object) (resourcesRate) ), ((object) (haxe.lang.Runtime.getField(((haxe.root.Array) (haxe.lang.Runtime.getField(asedDef, "levels", 609205871, true)) ).__get(((int) (((double) (haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )) )), "rate", 1269060320, true)) )));
		}
		
		
		/// <summary>
		/// Removes a finished generator's rate; a building item never had its rate added, so it is
		/// skipped.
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
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:1071: characters 19-56)");
			}
			
			
			object asedDef = ((object) (evtedor.CastTools.as_ResGeneratorDef(((object) (def) ))) );
			if (asedDef == null)
			{
				return;
			}
			
			
			object self1 = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			
			object resourcesRate = ((object) ((self1 != null?haxe.lang.Runtime.getField(self1, "resourcesRate", 162049381, true):((object) (null)))) );
			if (resourcesRate == null)
			{
				resourcesRate = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			}
			
			// The subtracted rate is read at the item's current level, so it matches what was last
			// added only if every level change also went through itemLevelChanged.
			this.storage._set(new haxe.root.Array(new object[]{"self", "resourcesRate"}), evtedor.ResourceTools.sub(((object) (resourcesRate) ), ((object) (haxe.lang.Runtime.getField(((haxe.root.Array) (haxe.lang.Runtime.getField(asedDef, "levels", 609205871, true)) ).__get(((int) (((double) (haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )) )), "rate", 1269060320, true)) )));
		}
		
		
		public   virtual   void itemLevelChanged(object item, int oldLevel)
		{
			// Like added and removed, this skips an item still in the building state, which has no
			// rate added yet. Otherwise the old level's rate is swapped for the new level's.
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
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:1080: characters 19-56)");
			}
			
			
			object asedDef = ((object) (evtedor.CastTools.as_ResGeneratorDef(((object) (def) ))) );
			if (asedDef == null)
			{
				return;
			}
			
			
			object self1 = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			
			object resourcesRate = ((object) ((self1 != null?haxe.lang.Runtime.getField(self1, "resourcesRate", 162049381, true):((object) (null)))) );
			if (resourcesRate == null)
			{
				resourcesRate = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			}
			
			// The old level's rate is subtracted before the new level's is added, both read from
			// the same levels table; going from level 1 to 2 removes levels[1].rate and adds
			// levels[2].rate.
			this.storage._set(new haxe.root.Array(new object[]{"self", "resourcesRate"}), evtedor.ResourceTools.add(evtedor.ResourceTools.sub(((object) (resourcesRate) ), ((object) (haxe.lang.Runtime.getField(((haxe.root.Array) (haxe.lang.Runtime.getField(asedDef, "levels", 609205871, true)) ).__get(oldLevel), "rate", 1269060320, true)) )), ((object) (haxe.lang.Runtime.getField(((haxe.root.Array) (haxe.lang.Runtime.getField(asedDef, "levels", 609205871, true)) ).__get(((int) (((double) (haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )) )), "rate", 1269060320, true)) )));
		}
		
		
		/// <summary>
		/// Handles the end of construction: only a change away from the building state adds the
		/// rate, and every other state change returns at once.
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
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:1092: characters 19-56)");
			}
			
			
			object asedDef = ((object) (evtedor.CastTools.as_ResGeneratorDef(((object) (def) ))) );
			if (asedDef == null)
			{
				return;
			}
			
			
			object self1 = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			
			object resourcesRate = ((object) ((self1 != null?haxe.lang.Runtime.getField(self1, "resourcesRate", 162049381, true):((object) (null)))) );
			if (resourcesRate == null)
			{
				resourcesRate = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			}
			
			// The rate of the item's current level is added, so a generator that finishes
			// construction at level 3 contributes levels[3].rate.
			this.storage._set(new haxe.root.Array(new object[]{"self", "resourcesRate"}), evtedor.ResourceTools.add(((object) (resourcesRate) ), ((object) (haxe.lang.Runtime.getField(((haxe.root.Array) (haxe.lang.Runtime.getField(asedDef, "levels", 609205871, true)) ).__get(((int) (((double) (haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )) )), "rate", 1269060320, true)) )));
		}
		
		
		/// <summary>
		/// Moving an item does not change its rate, so there is nothing to update.
		/// </summary>
		public   virtual   void itemMoved(object item)
		{
		}
		
		
		/// <summary>
		/// Sets a field by its name hash; the two known hashes match defs and storage, and anything
		/// else goes to the base class.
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
		/// Reads a member by name hash; method names come back as closures bound to this instance,
		/// carrying the same hash.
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
		/// Calls a method by name hash; the level argument is converted with toInt before the call,
		/// and void methods yield null.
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
		/// Reports only the two data fields, then the base class's fields.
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
