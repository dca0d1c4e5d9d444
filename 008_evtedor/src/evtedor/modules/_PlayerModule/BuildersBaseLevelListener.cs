/*
 * Sets the player's builder count at map.builders from the level of the builders-base item. Level
 * changes are the only event acted on; added, removed, moved and state-change callbacks do
 * nothing. On a level change the item is cast to a builders base, and any item that does not cast
 * is ignored. Otherwise the maxBuilders of the definition's current level overwrites map.builders.
 * The __hx_ methods expose fields and methods to the Haxe runtime by name hash,
 * tryUpdateBuildersBase included.
 */
using System;


namespace evtedor.modules._PlayerModule
{
	public  class BuildersBaseLevelListener : haxe.lang.HxObject, IMapChangeListener
	{
		/// <summary>
		/// Data tree whose map.builders value is overwritten.
		/// </summary>
		public    evtedor.core.DataStorage storage;
		
		/// <summary>
		/// Definitions looked up by defId under mapItems for the builders-base level table.
		/// </summary>
		public    evtedor.core.DefStorage defs;
		
		/// <summary>
		/// Runtime-only constructor that sets neither field.
		/// </summary>
		public BuildersBaseLevelListener(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public BuildersBaseLevelListener(evtedor.core.DataStorage storage, evtedor.core.DefStorage defs)
		{
			evtedor.modules._PlayerModule.BuildersBaseLevelListener.__hx_ctor_rambo_modules__PlayerModule_BuildersBaseLevelListener(this, storage, defs);
		}
		
		
		protected static void __hx_ctor_rambo_modules__PlayerModule_BuildersBaseLevelListener(evtedor.modules._PlayerModule.BuildersBaseLevelListener __hx_this, evtedor.core.DataStorage storage, evtedor.core.DefStorage defs)
		{
			__hx_this.storage = storage;
			__hx_this.defs = defs;
		}
		
		
		public   virtual   void itemAdded(object _)
		{
		}
		
		
		public   virtual   void itemRemoved(object _)
		{
		}
		
		
		public   virtual   void itemStateChanged(object _, object __)
		{
		}
		
		
		public   virtual   void itemMoved(object item)
		{
		}
		
		
		/// <summary>
		/// A level change on any other item type casts to null, and tryUpdateBuildersBase then does
		/// nothing.
		/// </summary>
		public   virtual   void itemLevelChanged(object item, int oldLevel)
		{
			this.tryUpdateBuildersBase(((object) (evtedor.CastTools.as_BuildersBase(((object) (item) ))) ));
		}
		
		
		/// <summary>
		/// Returns true after writing map.builders, or false when given null, so callers can tell
		/// whether the item was a builders base.
		/// </summary>
		public   virtual   bool tryUpdateBuildersBase(object buildersBase)
		{
			if (buildersBase != null)
			{
				// A known builders base whose defId is missing from mapItems throws instead of
				// returning false.
				object defAny = this.defs._get(new haxe.root.Array(new object[]{"mapItems", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(buildersBase, "defId", 1461859584, true))}));
				
				object def = ((object) (defAny) );
				if (def != null)
				{
				}
				
				else
				{
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PlayerModule.hx:1044: characters 23-68)");
				}
				
				
				// The value is set outright, not added, so only the current level counts: at level
				// 2 map.builders becomes levels[2].maxBuilders.
				this.storage._set(new haxe.root.Array(new object[]{"map", "builders"}), ((object) (haxe.lang.Runtime.getField_f(((haxe.root.Array) (haxe.lang.Runtime.getField(evtedor.CastTools.as_BuildersBaseDef(((object) (def) )), "levels", 609205871, true)) ).__get(((int) (((double) (haxe.lang.Runtime.getField_f(buildersBase, "level", 1919096196, true)) )) )), "maxBuilders", 1233840060, true)) ));
				return true;
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Name-hash setter for defs and storage; others go to the base class.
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
		/// Name-hash getter; methods come back as closures bound to this instance.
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
				
				
				case 1306951917:
				{
					return new haxe.lang.Closure(this, "tryUpdateBuildersBase", 1306951917);
				}
				
				
				case 698948995:
				{
					return new haxe.lang.Closure(this, "itemLevelChanged", 698948995);
				}
				
				
				case 206647840:
				{
					return new haxe.lang.Closure(this, "itemMoved", 206647840);
				}
				
				
				case 144021654:
				{
					return new haxe.lang.Closure(this, "itemStateChanged", 144021654);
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
		/// tryUpdateBuildersBase returns its boolean through this path; the void callbacks yield
		/// null.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 1306951917:
				{
					return this.tryUpdateBuildersBase(dynargs[0]);
				}
				
				
				case 698948995:
				{
					this.itemLevelChanged(dynargs[0], ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ));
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
		/// Lists the two data fields ahead of the base class's fields.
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
