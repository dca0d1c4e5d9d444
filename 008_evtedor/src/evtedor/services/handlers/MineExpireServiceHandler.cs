/*
 * Handles the expiry of a mine on the global map. It finds the cell for the payload's mapId and
 * sends the client a GlobalMapCellLost event if the local player held that cell. It then clears
 * the cell's holder fields in storage and queues a findMineOpponents server command for the cell.
 * Its dependencies arrive one by one instead of as a Context. Two separate TransactionManager
 * instances keep the server commands apart from the client events, and useResult writes to both in
 * one pass.
 */
using System;
using evtedor.core;
using evtedor.client;
using evtedor.modules;

namespace evtedor.services.handlers
{
	public class MineExpireServiceHandler : global::haxe.lang.HxObject, global::evtedor.services.IServiceHandler
	{
		
		public MineExpireServiceHandler(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// Both TransactionManager arguments are needed: serverCommands receives the command and
		/// clientEvents receives the event.
		/// </summary>
		public MineExpireServiceHandler(global::evtedor.core.DataStorage storage, global::evtedor.modules.GlobalMapModule globalMap, global::evtedor.core.TransactionManager serverCommands, global::evtedor.core.TransactionManager clientEvents)
		{
			unchecked
			{
				global::evtedor.services.handlers.MineExpireServiceHandler.__hx_ctor_evtedor_services_handlers_MineExpireServiceHandler(this, storage, globalMap, serverCommands, clientEvents);
			}
		}
		
		
		protected static void __hx_ctor_evtedor_services_handlers_MineExpireServiceHandler(global::evtedor.services.handlers.MineExpireServiceHandler __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.modules.GlobalMapModule globalMap, global::evtedor.core.TransactionManager serverCommands, global::evtedor.core.TransactionManager clientEvents)
		{
			unchecked
			{
				__hx_this.storage = storage;
				__hx_this.globalMap = globalMap;
				__hx_this.serverCommands = serverCommands;
				__hx_this.clientEvents = clientEvents;
			}
		}
		
		
		/// <summary>
		/// Player data; the holder fields under self.globalMap.openCells are read and deleted here.
		/// </summary>
		public global::evtedor.core.DataStorage storage;
		
		/// <summary>
		/// Maps a mapId to a cell object that carries a cellId.
		/// </summary>
		public global::evtedor.modules.GlobalMapModule globalMap;
		
		/// <summary>
		/// Its changes list collects ExecuteServerCommand entries.
		/// </summary>
		public global::evtedor.core.TransactionManager serverCommands;
		
		/// <summary>
		/// Its changes list collects ClientEvent entries.
		/// </summary>
		public global::evtedor.core.TransactionManager clientEvents;
		
		/// <summary>
		/// An unknown mapId returns a null cell, and then nothing changes and nothing is queued.
		/// </summary>
		public virtual void useResult(double time, object data)
		{
			object cell = this.globalMap.getCellByMapId(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "mapId", 52439447, true)));
			if (( cell != null ))
			{
				object self = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				string userId = ( ( self != null ) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(self, "userId", 1106197254, true)) : null );
				// self.userId is a precondition: if it is missing, a HaxeException is thrown
				// before any storage change.
				if (( userId == null ))
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/services/handlers/MineExpireServiceHandler.hx:18: characters 26-57)");
				}
				object selfData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object globalMapData = ( ( selfData != null ) ? global::haxe.lang.Runtime.getField(selfData, "globalMap", 1487753465, true) : null );
				object sCells = ( ( globalMapData != null ) ? global::haxe.lang.Runtime.getField(globalMapData, "openCells", 921025639, true) : null );
				// openCells is keyed by the cell's cellId as a string; any missing level of the
				// path gives a null openCell.
				object openCell = ( ( sCells != null ) ? global::haxe.root.Reflect.field(sCells, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "cellId", 75664925, true))) : null );
				string cellOpponentId = ( ( openCell != null ) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(openCell, "playerId", 1213433244, true)) : null );
				// With no open cell entry, cellOpponentId is null while userId is not, so no event
				// is sent and the cleanup below still runs.
				if (( cellOpponentId == userId ))
				{
					this.clientEvents.changes.push(global::evtedor.core.Change.ClientEvent(global::evtedor.client.ClientEvent.GlobalMapCellLost(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "cellId", 75664925, true)))));
				}
				// Removes only playerId and playerMapId, keeping the rest of the cell entry.
				this.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "cellId", 75664925, true)), "playerId"}));
				this.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "cellId", 75664925, true)), "playerMapId"}));
				// The command arguments are the cell id followed by two false flags.
				this.serverCommands.changes.push(global::evtedor.core.Change.ExecuteServerCommand("findMineOpponents", new global::haxe.root.Array<object>(new object[]{global::haxe.lang.Runtime.getField(cell, "cellId", 75664925, true), false, false})));
			}
		}
		
		/// <summary>
		/// Assigns one of the four dependency fields by its name hash, casting value to that
		/// field's type; other hashes go to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			unchecked
			{
				switch (hash)
				{
					case 1151917883:
					{
						return this.storage = ((global::evtedor.core.DataStorage) (value) );
					}
					
					
					case 1487753465:
					{
						return this.globalMap = ((global::evtedor.modules.GlobalMapModule) (value) );
					}
					
					
					case 192656043:
					{
						return this.serverCommands = ((global::evtedor.core.TransactionManager) (value) );
					}
					
					
					case 420206532:
					{
						return this.clientEvents = ((global::evtedor.core.TransactionManager) (value) );
					}
					
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Returns a bound closure for useResult or the current value of a dependency field; other
		/// hashes go to the base class.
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
					
					
					case 1487753465:
					{
						return this.globalMap;
					}
					
					
					case 192656043:
					{
						return this.serverCommands;
					}
					
					
					case 420206532:
					{
						return this.clientEvents;
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Converts dynargs[0] to a double for useResult and returns null; other hashes go to the
		/// base class.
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
		/// Pushes the four field names in reverse order of declaration, then the base class's
		/// names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			unchecked
			{
				baseArr.push("clientEvents");
				baseArr.push("serverCommands");
				baseArr.push("globalMap");
				baseArr.push("storage");
				{
					base.__hx_getFields(baseArr);
				}
			}
		}
		
		
	}
}
