/*
 * Listens to map changes and keeps one squad record per training ground in the data storage, at
 * self.squads.<itemId>. A map item counts as a training ground when the defTypeRegistry entry
 * under "MapItemDef." plus its defId reads "TrainingGroundDef". A squad is written when such an
 * item is added outside the building state, or when it leaves building. It is deleted when the
 * item is removed while not building, and its trainingGroundLevel is updated on every level
 * change. createSquad asks the UnitsModule for the unit def that needs the least space, and writes
 * nothing if that call returns null.
 */
using System;

namespace evtedor.modules
{
	public class TrainingGroundListener : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::evtedor.modules.IMapChangeListener
	{
		
		/// <summary>
		/// Leaves all three fields unset. The handlers need storage, and createSquad also needs
		/// unitsModule.
		/// </summary>
		public TrainingGroundListener(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public TrainingGroundListener(global::evtedor.modules.UnitsModule unitsModule, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs)
		{
			global::evtedor.modules.TrainingGroundListener.__hx_ctor_rambo_modules_TrainingGroundListener(this, unitsModule, storage, defs);
		}
		
		
		protected static void __hx_ctor_rambo_modules_TrainingGroundListener(global::evtedor.modules.TrainingGroundListener __hx_this, global::evtedor.modules.UnitsModule unitsModule, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs)
		{
			__hx_this.unitsModule = unitsModule;
			__hx_this.storage = storage;
			__hx_this.defs = defs;
		}
		
		
		public global::evtedor.modules.UnitsModule unitsModule;
		
		
		public global::evtedor.core.DataStorage storage;
		
		
		public global::evtedor.core.DefStorage defs;
		
		
		public virtual void itemAdded(object item)
		{
			// Both conditions must hold: the item's current stateId is not "building", and its def
			// type is "TrainingGroundDef". For defId "x", the registry key looked up is
			// "MapItemDef.x". An item that is still under construction gets its squad later, from
			// itemStateChanged.
			if (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", (( int )(67859985) ), true), "stateId", (( int )(912399436) ), true)) != "building" && global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(global::evtedor.CastTools.defTypeRegistry, global::haxe.lang.Runtime.concat("MapItemDef.", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", (( int )(1461859584) ), true))))) == "TrainingGroundDef") 
			{
				this.createSquad(item);
			}
			
		}
		
		
		public virtual void itemRemoved(object item)
		{
			if (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", (( int )(67859985) ), true), "stateId", (( int )(912399436) ), true)) != "building" && global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(global::evtedor.CastTools.defTypeRegistry, global::haxe.lang.Runtime.concat("MapItemDef.", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", (( int )(1461859584) ), true))))) == "TrainingGroundDef") 
			{
				// The key is the item's itemId read as a number, cast to int and turned into a
				// string, so itemId 42 gives the path self.squads.42. An item still in building is
				// skipped here, just as itemAdded creates nothing for it in that state.
				this.storage._delete(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((int) (global::haxe.lang.Runtime.getField_f(item, "itemId", (( int )(151629774) ), true)) ))}));
			}
			
		}
		
		
		public virtual void itemStateChanged(object item, object oldState)
		{
			// Checks oldState, not the item's new state. So this fires on the move out of
			// building, which is where a training ground that finishes construction gets its
			// squad.
			if (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(oldState, "stateId", (( int )(912399436) ), true)) == "building" && global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(global::evtedor.CastTools.defTypeRegistry, global::haxe.lang.Runtime.concat("MapItemDef.", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", (( int )(1461859584) ), true))))) == "TrainingGroundDef") 
			{
				this.createSquad(item);
			}
			
		}
		
		
		public virtual void itemLevelChanged(object item, int _)
		{
			// There is no state check here. The level is written to
			// self.squads.<itemId>.trainingGroundLevel whatever state the item is in.
			if (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(global::evtedor.CastTools.defTypeRegistry, global::haxe.lang.Runtime.concat("MapItemDef.", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", (( int )(1461859584) ), true))))) == "TrainingGroundDef") 
			{
				this.storage._set(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((int) (global::haxe.lang.Runtime.getField_f(item, "itemId", (( int )(151629774) ), true)) )), "trainingGroundLevel"}), ((object) (global::haxe.lang.Runtime.getField_f(item, "level", (( int )(1919096196) ), true)) ));
			}
			
		}
		
		
		/// <summary>
		/// Moving an item does not touch its squad, so this handler does nothing.
		/// </summary>
		public virtual void itemMoved(object item)
		{
		}
		
		
		public virtual void createSquad(object item)
		{
			// A null result means no unit def was found. In that case no squad is written and the
			// storage is left as it was.
			string unitDefId = this.unitsModule.getUnitDefIdWithMinRequiredSpace();
			if (unitDefId != null)
			{
				global::haxe.root.Array path = new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((int) (global::haxe.lang.Runtime.getField_f(item, "itemId", (( int )(151629774) ), true)) ))});
				int level = ((int) (global::haxe.lang.Runtime.getField_f(item, "level", (( int )(1919096196) ), true)) );
				// The unit carries the chosen defId and one numeric field that starts at 0.
				object unit = new global::haxe.lang.DynamicObject(new int[]{(( int )(1461859584) )}, new object[]{unitDefId}, new int[]{(( int )(1248019663) )}, new double[]{0});
				// The squad holds the unit in one field and the item's level as a double in
				// another. For itemId 42 at level 3, the squad stored at self.squads.42 has a
				// numeric field of 3.0 next to the unit.
				object squad = new global::haxe.lang.DynamicObject(new int[]{(( int )(652700015) )}, new object[]{unit}, new int[]{(( int )(1854885251) )}, new double[]{((double) (level) )});
				this.storage._set(path, squad);
			}
			
		}
		
		
		/// <summary>
		/// Maps field-name hashes to the three dependency fields, so the haxe runtime can assign
		/// them dynamically. Unknown hashes go to the base class.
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
				
				
				case (( int )(420630395) ):
				{
					this.unitsModule = ((global::evtedor.modules.UnitsModule) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Besides the three fields, each handler hash returns a Closure bound to this instance, so
		/// a handler can be passed around as a value.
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
				
				
				case (( int )(420630395) ):
				{
					return this.unitsModule;
				}
				
				
				case (( int )(731522590) ):
				{
					return new global::haxe.lang.Closure(this, "createSquad", 731522590);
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
		/// Dispatches a dynamic call by hash, converting the level argument with Runtime.toInt.
		/// Every handler returns void, so a matched call yields null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case (( int )(731522590) ):
				{
					this.createSquad(((object) (dynargs[0]) ));
					break;
				}
				
				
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
		/// Adds the three field names before the base class appends its own, for runtime
		/// reflection.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("defs");
			baseArr.push("storage");
			baseArr.push("unitsModule");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
