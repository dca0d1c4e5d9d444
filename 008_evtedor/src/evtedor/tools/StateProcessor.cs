/*
 * Loads, inspects and edits a player state outside the service handlers. The constructor creates
 * one DataStorage and one DefStorage and hands those same instances to StateSquads, TestMapStorage
 * and the LayoutManager, so all of them work on the same data. setState and setDefs fill the
 * storages from JSON text and must come before the getters, which throw when a required value is
 * missing. getState serializes the whole state back to JSON, and the other methods set or strip
 * single self and map paths.
 */
using System;

using evtedor.modules.maplayouts;

namespace evtedor {
	namespace tools {
		public class StateProcessor {
			
			public StateProcessor() {
				// LayoutManager is built last because it takes the map storage created on the line
				// before it.
				this.storage = new global::evtedor.core.DataStorage();
				this.defs = new global::evtedor.core.DefStorage();
				this.squads = new global::evtedor.tools.StateSquads(this.storage, this.defs);
				this.mapStorage = new TestMapStorage(this.storage, this.defs);
				this.layoutManager = new global::evtedor.modules.maplayouts.LayoutManager(this.mapStorage, this.storage, this.defs);
			}
			
			
			public virtual void setState(string state) {
				// parseRec builds a dynamic object tree from the JSON text, and the tree is then
				// handed to the storage through setData.
				object stateData = new global::haxe.format.JsonParser(state).parseRec();
				this.storage.setData(stateData);
			}
			
			
			public virtual void setDefs(string defsdata) {
				object defsData = new global::haxe.format.JsonParser(defsdata).parseRec();
				this.defs.setData(defsData);
			}
			
			
			public virtual string getMapId() {
				string primaryMap = global::haxe.lang.Runtime.toString(this.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "primaryMap"})));
				// A missing primaryMap ends in an error here rather than a null return.
				if (primaryMap == null) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/tools/StateProcessor.hx:38: characters 20-55)");
				}
				
				return primaryMap;
			}
			
			
			public virtual object getTournament() {
				object obj = this.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "tournament"}));
				if (obj != null) {
					return obj;
				}
				else {
					return null;
				}
				
			}
			
			
			public virtual void setTournament(object t) {
				this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "tournament"}), t);
			}
			
			
			public virtual void setUserId(string userId, string mapId) {
				// userId goes to both self.userId and map.owner, and mapId to both map.id and
				// self.primaryMap, so getMapId afterwards returns the mapId given here.
				this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "userId"}), userId);
				this.storage._set(new global::haxe.root.Array<object>(new object[]{"map", "owner"}), userId);
				this.storage._set(new global::haxe.root.Array<object>(new object[]{"map", "id"}), mapId);
				this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "primaryMap"}), mapId);
			}
			
			
			/// <summary>
			/// Unlike getTournament, a missing randomSeed is an error, not a null result.
			/// getRegDate treats registerDate the same way.
			/// </summary>
			public virtual double getSeed() {
				object obj = this.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "randomSeed"}));
				if (obj != null) {
					return global::haxe.lang.Runtime.toDouble(obj);
				}
				else {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/tools/StateProcessor.hx:57: characters 45-80)");
				}
				
			}
			
			
			public virtual void setSeed(double seed) {
				this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "randomSeed"}), seed);
			}
			
			
			public virtual double getRegDate() {
				object obj = this.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "registerDate"}));
				if (obj != null) {
					return global::haxe.lang.Runtime.toDouble(obj);
				}
				else {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/tools/StateProcessor.hx:59: characters 47-84)");
				}
				
			}
			
			
			public virtual void setRegDate(double date) {
				this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "registerDate"}), date);
			}
			
			
			public virtual string getState() {
				global::evtedor.core.DataStorage dataStorage = this.storage;
				// Unset data is rejected before printing. The JSON is printed from the result of
				// copyObjectDynamic, with no replacer and no indentation.
				if (dataStorage.data == null) {
					throw haxe.lang.HaxeException.wrap("Clan data is not set");
				}
				
				return global::haxe.format.JsonPrinter.print(global::evtedor.core.CopyObject.copyObjectDynamic(dataStorage.data), null, null);
			}
			
			
			public virtual void cleanupProdState() {
				// inboxMessages and battleReports are reset to empty objects so that their paths
				// still exist, while clanId, tournament and chestUrns are removed outright.
				this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "inboxMessages"}), new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}));
				this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "battleReports"}), new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}));
				this.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "clanId"}));
				this.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "tournament"}));
				this.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "chestUrns"}));
			}
			
			
			public virtual void saveLayout(int slot) {
				this.layoutManager.saveToSlot(slot);
			}
			
			
			public virtual void addLinkToGlobalMap(string playerId, string mapId) {
				// The cells are edited on the result of copyObjectDynamic and written back in a
				// single _set after the loop. Missing openCells throws instead.
				object globalMapCoords = this.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells"}));
				if (globalMapCoords != null) {
					object map = global::evtedor.core.CopyObject.copyObjectDynamic(globalMapCoords);
					global::haxe.root.Array<object> fields = global::haxe.root.Reflect.fields(map);
					{
						int index = 0;
						while (index < fields.length) {
							string key = global::haxe.lang.Runtime.toString(fields[index]);
							index++;
							object obj = global::haxe.root.Reflect.field(map, key);
							// Cells that have npcMapId keep their contents, and every other cell
							// gets playerId and playerMapId overwritten. For cells a with npcMapId
							// and b without, only b is linked. Each cell is logged through
							// haxe.Log.trace with an npc or ok prefix.
							bool has = global::haxe.root.Reflect.hasField(obj, "npcMapId");
							if (has) {
								global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat("npc ", key), 0.0, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"addLinkToGlobalMap", "rambo.tools.StateProcessor", "StateProcessor.hx"}, new int[]{1981972957}, new double[]{84.0}));
							}
							else {
								global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat("ok ", key), 0.0, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"addLinkToGlobalMap", "rambo.tools.StateProcessor", "StateProcessor.hx"}, new int[]{1981972957}, new double[]{86.0}));
								global::haxe.lang.Runtime.setField(obj, "playerId", 1213433244, playerId);
								global::haxe.lang.Runtime.setField(obj, "playerMapId", 167693942, mapId);
							}
							
						}
					}
					
					this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells"}), map);
				}
				else {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/tools/StateProcessor.hx:79: characters 82-126)");
				}
				
			}
			
			public global::evtedor.core.DataStorage storage;
			
			public global::evtedor.core.DefStorage defs;
			
			public MapStorage mapStorage;
			
			public global::evtedor.tools.StateSquads squads;
			
			public global::evtedor.modules.maplayouts.LayoutManager layoutManager;
			
		}
	}
}
