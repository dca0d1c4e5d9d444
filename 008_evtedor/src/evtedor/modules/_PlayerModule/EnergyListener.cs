/*
 * Keeps the player's energy at self.player.energy in step with command-post items on the map. Each
 * callback looks up the item's definition by defId and acts only when it casts to a command-post
 * definition. It then passes a signed energy change to changeEnergy, which adds that change to the
 * stored value and writes the sum back. Placing an item adds its current level's energy, removing
 * it subtracts that energy, and a level change adds the difference between the new and old levels.
 * The building state is not checked here, so a command post counts from the moment it is placed.
 */
using System;


namespace evtedor.modules._PlayerModule
{
	public  class EnergyListener : haxe.lang.HxObject, IMapChangeListener
	{
		/// <summary>
		/// Data tree holding self.player.energy, read and written by changeEnergy.
		/// </summary>
		public    evtedor.core.DataStorage storage;
		
		/// <summary>
		/// Definitions giving each command post's per-level energy under mapItems.
		/// </summary>
		public    evtedor.core.DefStorage defs;
		
		/// <summary>
		/// Runtime-only constructor that leaves both fields unset.
		/// </summary>
		public EnergyListener(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public EnergyListener(evtedor.core.DataStorage storage, evtedor.core.DefStorage defs)
		{
			evtedor.modules._PlayerModule.EnergyListener.__hx_ctor_rambo_modules__PlayerModule_EnergyListener(this, storage, defs);
		}
		
		
		protected static void __hx_ctor_rambo_modules__PlayerModule_EnergyListener(evtedor.modules._PlayerModule.EnergyListener __hx_this, evtedor.core.DataStorage storage, evtedor.core.DefStorage defs)
		{
			__hx_this.storage = storage;
			__hx_this.defs = defs;
		}
		
		
		/// <summary>
		/// Adds the current level's energy for a newly placed command post; other item kinds pass
		/// through unchanged.
		/// </summary>
		public   virtual   void itemAdded(object item)
		{
			object defAny = this.defs._get(new haxe.root.Array(new object[]{"mapItems", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
			
			object def = ((object) (defAny) );
			if (def != null)
			{
			}
			
			else
			{
				// A defId with no entry under mapItems throws, even for items that are not command
				// posts.
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:978: characters 19-56)");
			}
			
			
			object asedDef = ((object) (evtedor.CastTools.as_CommandPostDef(((object) (def) ))) );
			if (asedDef != null)
			{
				// The level is truncated to an index and the energy value to an int, so a level
				// with energy 12.7 adds 12.
				this.changeEnergy(((int) (((double) (haxe.lang.Runtime.getField_f(((haxe.root.Array) (haxe.lang.Runtime.getField(asedDef, "levels", 609205871, true)) ).__get(((int) (((double) (haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )) )), "energy", 2067310792, true)) )) ));
			}
		
		}
		
		
		/// <summary>
		/// Subtracts the energy for the removed item's current level, which assumes earlier level
		/// changes were all reported.
		/// </summary>
		public   virtual   void itemRemoved(object item)
		{
			object defAny = this.defs._get(new haxe.root.Array(new object[]{"mapItems", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
			
			object def = ((object) (defAny) );
			if (def != null)
			{
			}
			
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:984: characters 19-56)");
			}
			
			
			object asedDef = ((object) (evtedor.CastTools.as_CommandPostDef(((object) (def) ))) );
			if (asedDef != null)
			{
				this.changeEnergy(- ((int) (((double) (haxe.lang.Runtime.getField_f(((haxe.root.Array) (haxe.lang.Runtime.getField(asedDef, "levels", 609205871, true)) ).__get(((int) (((double) (haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )) )), "energy", 2067310792, true)) )) ));
			}
		
		}
		
		
		/// <summary>
		/// Applies only the difference between levels, so energy already counted is not added
		/// twice.
		/// </summary>
		public   virtual   void itemLevelChanged(object item, int oldLevel)
		{
			object defAny = this.defs._get(new haxe.root.Array(new object[]{"mapItems", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
			
			object def = ((object) (defAny) );
			if (def != null)
			{
			}
			
			else
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:990: characters 19-56)");
			}
			
			
			object asedDef = ((object) (evtedor.CastTools.as_CommandPostDef(((object) (def) ))) );
			if (asedDef != null)
			{
				// New minus old: going from energy 10 at level 1 to 25 at level 3 passes 15; a
				// level drop passes a negative change.
				this.changeEnergy(((int) (((double) (haxe.lang.Runtime.getField_f(((haxe.root.Array) (haxe.lang.Runtime.getField(asedDef, "levels", 609205871, true)) ).__get(((int) (((double) (haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )) )), "energy", 2067310792, true)) )) ) - ((int) (((double) (haxe.lang.Runtime.getField_f(((haxe.root.Array) (haxe.lang.Runtime.getField(asedDef, "levels", 609205871, true)) ).__get(oldLevel), "energy", 2067310792, true)) )) ));
			}
		
		}
		
		
		/// <summary>
		/// State changes do not alter energy, since the add and remove callbacks already count
		/// command posts whatever their state.
		/// </summary>
		public   virtual   void itemStateChanged(object _, object __)
		{
		}
		
		
		public   virtual   void itemMoved(object item)
		{
		}
		
		
		/// <summary>
		/// Read-modify-write on self.player.energy: missing self, player or energy counts as 0, so
		/// a first change of 10 stores 10.
		/// </summary>
		public   virtual   void changeEnergy(int delta)
		{
			object self1 = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			
			object player = ((object) ((self1 != null?haxe.lang.Runtime.getField(self1, "player", 934865761, true):((object) (null)))) );
			
			// getField_f yields a number that is boxed here, so energy is null only when player
			// itself is missing.
			object energy = ((object) ((player != null?((object) (haxe.lang.Runtime.getField_f(player, "energy", 2067310792, true))):((object) (null)))) );
			
			// The sum is written even when it falls below zero; nothing here clamps it.
			this.storage._set(new haxe.root.Array(new object[]{"self", "player", "energy"}), ((object) (((energy != null) ? haxe.lang.Runtime.toInt(energy) : 0) + delta) ));
		}
		
		
		/// <summary>
		/// Name-hash setter for defs and storage; any other hash goes to the base class.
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
		/// Name-hash getter; changeEnergy and the callbacks are returned as closures bound to this
		/// instance.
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
				
				
				case 1650877016:
				{
					return new haxe.lang.Closure(this, "changeEnergy", 1650877016);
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
		/// Name-hash dispatch; integer arguments for changeEnergy and itemLevelChanged go through
		/// toInt first, and null is returned afterwards.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 1650877016:
				{
					this.changeEnergy(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
					break;
				}
				
				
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
		/// Only the two data fields are listed before the base class adds its own.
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
