/*
 * Records that a mine cell on the global map has been lost. getCellId turns the payload's mapId
 * into a cellId by scanning self.globalMap.openCells for a matching playerMapId. When it returns
 * null, useResult stops without changing anything. When a cell is found, useResult updates or
 * removes the cell's playerId, writes the name if one is given, clears heroes from that map, and
 * notifies the tutorial and command-event modules.
 */
using System;
using evtedor.core;
using evtedor.client;

namespace evtedor.services.handlers
{
	public class MineLostServiceHandler : global::haxe.lang.HxObject, global::evtedor.services.IServiceHandler
	{
		
		public MineLostServiceHandler(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public MineLostServiceHandler(global::evtedor.Context context)
		{
			unchecked
			{
				global::evtedor.services.handlers.MineLostServiceHandler.__hx_ctor_evtedor_services_handlers_MineLostServiceHandler(this, context);
			}
		}
		
		
		protected static void __hx_ctor_evtedor_services_handlers_MineLostServiceHandler(global::evtedor.services.handlers.MineLostServiceHandler __hx_this, global::evtedor.Context context)
		{
			unchecked
			{
				__hx_this.context = context;
			}
		}
		
		
		/// <summary>
		/// Shared Context that supplies storage and the heroes, tutorial and commandEvents modules.
		/// </summary>
		public global::evtedor.Context context;
		
		/// <summary>
		/// The time argument is passed on to clearHeroesFromMap.
		/// </summary>
		public virtual void useResult(double time, object data)
		{
			string cellId = this.getCellId(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "mapId", 52439447, true)));
			if (( cellId == null ))
			{
				return;
			}
			// A payload userId is written as the cell's new holder; if it is absent, the stored
			// playerId is deleted instead.
			if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "userId", 1106197254, true)) != null ))
			{
				global::evtedor.core.DataStorage storage = this.context.storage;
				string userId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "userId", 1106197254, true));
				if (( userId == null ))
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/services/handlers/MineLostServiceHandler.hx:16: characters 76-94)");
				}
				storage._set(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId, "playerId"}), userId);
			}
			else
			{
				this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId, "playerId"}));
			}
			string name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "name", 1224700491, true));
			// If name is absent, the stored name is kept rather than cleared.
			if (( name != null ))
			{
				this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId, "name"}), name);
			}
			// Uses the original mapId, not the resolved cellId, because heroes are cleared per
			// map.
			this.context.modules.heroes.clearHeroesFromMap(time, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "mapId", 52439447, true)));
			this.context.modules.tutorial.mineLost(cellId);
			// The LoseCell event is added to the commandEvents module's own events list, not to a
			// transaction change list.
			this.context.modules.commandEvents.events.push(Event.LoseCell(cellId));
		}
		
		/// <summary>
		/// Precondition: self.globalMap.openCells must exist, or a HaxeException is thrown.
		/// Example: openCells {"5": {playerMapId: "m1"}, "7": {playerMapId: "m2"}} with mapId "m2"
		/// returns "7".
		/// </summary>
		public virtual string getCellId(string mapId)
		{
			unchecked
			{
				string cellId = default(string);
				object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object globalMapData = ( ( self != null ) ? global::haxe.lang.Runtime.getField(self, "globalMap", 1487753465, true) : null );
				object openCells = ( ( globalMapData != null ) ? global::haxe.lang.Runtime.getField(globalMapData, "openCells", 921025639, true) : null );
				if (( openCells == null ))
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/services/handlers/MineLostServiceHandler.hx:30: characters 21-73)");
				}
				// Keys are visited in orderedKeys order, so when several cells share a playerMapId
				// the first in that order wins.
				var keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
				{
					int current = 0;
					while (( current < keys.length ))
					{
						string key = global::haxe.lang.Runtime.toString(keys.__get(current));
						current++;
						string playerMapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(openCells, key), "playerMapId", 167693942, true));
						if (( ( playerMapId != null ) && ( playerMapId == mapId ) ))
						{
							cellId = key;
						}
						// Returns on the first match instead of finishing the scan.
						if (( cellId != default(string) ))
						{
							return cellId;
						}
					}
				}
				// With no match, a trace message naming the mapId is logged before null is
				// returned.
				global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat("Undefined global map cell ", mapId), 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"getCellId", "evtedor.services.handlers.MineLostServiceHandler", "MineLostServiceHandler.hx"}, new int[]{1981972957}, new double[]{39.0}));
				return null;
			}
		}
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			unchecked
			{
				int field1 = hash;
				if (( field1 == 427267567 ))
				{
					return this.context = ((global::evtedor.Context) (value) );
				}
				else
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
			}
		}
		
		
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
					
					
					case 14227283:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getCellId", 14227283) ) );
					}
					
					
					case 427267567:
					{
						return this.context;
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// getCellId returns its string; useResult falls out of the switch and the method returns
		/// null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			unchecked
			{
				switch (hash)
				{
					case 1057945732:
					{
						this.useResult(global::haxe.lang.Runtime.toDouble(dynargs[0]), dynargs[1]);
						break;
					}
					
					
					case 14227283:
					{
						return this.getCellId(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
				return default(object);
			}
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			unchecked
			{
				baseArr.push("context");
				{
					base.__hx_getFields(baseArr);
				}
			}
		}
		
		
	}
}
