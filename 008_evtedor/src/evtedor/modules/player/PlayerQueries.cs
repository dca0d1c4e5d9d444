/*
 * Answers questions about the current player by combining live state under storage.data.self with
 * static definitions looked up by path in defStorage. The questions are whether a name is set, how
 * much a rename costs, how many expertise cards a point total buys, and whether there is a dock,
 * what it holds and how much room is left. Lookups into live data treat a missing self, child
 * object or field as absent instead of throwing, but a missing definition throws. getDockSpace
 * starts from getDockCapacity's result. The hash-switch overrides give dynamic access to the two
 * storage fields and the seven query methods.
 */
using lib = global::haxe.lang;

namespace evtedor {
	namespace modules {
		namespace player {
			public class PlayerQueries : global::haxe.lang.HxObject {
				
				/// <summary>
				/// Leaves storage and defStorage null, so every query fails until both are
				/// assigned, for example through __hx_setField.
				/// </summary>
				public PlayerQueries(global::haxe.lang.EmptyObject empty) {
				}
				
				
				public PlayerQueries(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defStorage) {
					global::evtedor.modules.player.PlayerQueries.__hx_ctor_rambo_modules_player_PlayerQueries(this, storage, defStorage);
				}
				
				
				/// <summary>
				/// Only stores the two references and reads nothing, so each query sees whatever
				/// the storage holds at the time of the call.
				/// </summary>
				protected static void __hx_ctor_rambo_modules_player_PlayerQueries(global::evtedor.modules.player.PlayerQueries __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defStorage) {
					__hx_this.storage = storage;
					__hx_this.defStorage = defStorage;
				}
				
				
				public virtual bool hasName() {
					object self = ( lib.Runtime.getField(storage.data, "self", 1280347020, true) );
					object player = ( self != null ? lib.Runtime.getField(self, "player", 934865761, true) : null );
					// True only when self, player and name all exist and name converts to a
					// non-null string; a missing self or player gives false.
					return !(( (( player != null ? lib.Runtime.toString(lib.Runtime.getField(player, "name", 1224700491, true)) : null )) == null ));
				}
				
				public virtual bool freeRenameAvailable() {
					object self = ( lib.Runtime.getField(storage.data, "self", 1280347020, true) );
					object player = ( self != null ? lib.Runtime.getField(self, "player", 934865761, true) : null );
					object renamesCount = ( player != null ? lib.Runtime.getField(player, "renamesCount", 1199903066, true) : null );
					// A missing renamesCount counts as zero, so renames are free while fewer than
					// two have been made; this uses the same threshold as nextRenameCost.
					return (( renamesCount != null ? lib.Runtime.toInt(renamesCount) : 0 )) < 2;
				}
				
				public virtual int nextRenameCost() {
					object self = ( lib.Runtime.getField(storage.data, "self", 1280347020, true) );
					object player = ( self != null ? lib.Runtime.getField(self, "player", 934865761, true) : null );
					object renamesCount = ( player != null ? lib.Runtime.getField(player, "renamesCount", 1199903066, true) : null );
					// The first two renames cost nothing, which matches freeRenameAvailable.
					if (( renamesCount != null ? lib.Runtime.toInt(renamesCount) : 0 ) < 2) {
						return 0;
					}
					object self2 = ( lib.Runtime.getField(storage.data, "self", 1280347020, true) );
					object player2 = ( self2 != null ? lib.Runtime.getField(self2, "player", 934865761, true) : null );
					object renamesCount2 = ( player2 != null ? lib.Runtime.getField(player2, "renamesCount", 1199903066, true) : null );
					// The cost list comes from the definitions at renameSettings.costs; a missing
					// entry fails at the cast or at costs.length.
					global::haxe.root.Array costs = ( (global::haxe.root.Array) (defStorage._get(new global::haxe.root.Array<object>(new object[]{"renameSettings", "costs"}))) );
					// The index is renamesCount minus 2, capped at the last entry, so the final
					// cost repeats from then on. For example, with 5 renames and three costs,
					// min(3, 2) picks index 2, and with exactly 2 renames it picks index 0.
					return lib.Runtime.toInt(costs.__get(((int) (global::System.Math.Min(((double) (( renamesCount2 != null ? lib.Runtime.toInt(renamesCount2) : 0 ) - 2) ), ((double) (costs.length - 1) ))) )));
				}
				
				public virtual int getExpertiseCards(int points) {
					int count = 0;
					// The heroBoostConsumables.expertiseCard definition is required; when it is
					// absent the method throws a wrapped exception instead of returning zero.
					object expertiseCard = ( defStorage._get(new global::haxe.root.Array<object>(new object[]{"heroBoostConsumables", "expertiseCard"})) );
					if (expertiseCard != null) {
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/player/PlayerQueries.hx:34: characters 29-101)");
					}
					object expertisePoints = ( lib.Runtime.getField(expertiseCard, "expertisePoints", 1282674068, true) );
					int epoints = ((int) (0) );
					if (expertisePoints != null) {
						epoints = lib.Runtime.toInt(expertisePoints);
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/player/PlayerQueries.hx:35: characters 35-71)");
					}
					// Integer division drops any remainder, so 250 points with 100 points per card
					// gives 2 cards. An expertisePoints value of zero makes this division throw.
					count = points / epoints;
					return count;
				}
				
				public virtual bool hasDock() {
					object self = ( lib.Runtime.getField(storage.data, "self", 1280347020, true) );
					object levels = ( self != null ? lib.Runtime.getField(self, "levels", 609205871, true) : null );
					// Only checks that levels has a dock entry; the value itself is not read, so a
					// stored level of 0 still counts as having a dock.
					return !(( (( levels != null ? global::haxe.root.Reflect.field(levels, "dock") : null )) == null ));
				}
				
				public virtual object getDockCapacity() {
					object dock = ( defStorage._get(new global::haxe.root.Array<object>(new object[]{"mapItems", "dock"})) );
					if (dock != null) {
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/player/PlayerQueries.hx:44: characters 23-74)");
					}
					// The mapItems.dock definition must exist even when the player has no dock;
					// otherwise this throws before any live data is read.
					object dockDef = ( CastTools.as_DockDef(dock) );
					object self = ( lib.Runtime.getField(storage.data, "self", 1280347020, true) );
					object levels = ( self != null ? lib.Runtime.getField(self, "levels", 609205871, true) : null );
					object dockLevel = ( levels != null ? global::haxe.root.Reflect.field(levels, "dock") : null );
					if (dockLevel != null) {
						// The stored dock level is used directly as an index into the definition's
						// levels array, so level 0 reads the first entry. The returned value is
						// copyObjectDynamic's result for that entry's capacity map.
						return global::evtedor.core.CopyObject.copyObjectDynamic(lib.Runtime.getField(((global::haxe.root.Array) (lib.Runtime.getField(dockDef, "levels", 609205871, true)) ).__get(lib.Runtime.toInt(dockLevel)), "capacity", 1136329018, true));
					}
					// Without a dock level the caller gets a new empty object, so getDockSpace
					// then has no resource types to fill.
					return new global::haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
				}
				
				public virtual object getDockSpace() {
					object capacity = ( getDockCapacity() );
					object self = ( lib.Runtime.getField(storage.data, "self", 1280347020, true) );
					object dockResources = ( self != null ? lib.Runtime.getField(self, "dockResources", 1373166194, true) : null );
					if (dockResources != null) {
						{
							// Walks the resources stored in the dock and writes the remaining room
							// for each one back into the capacity object it got from
							// getDockCapacity.
							global::haxe.root.Array<object> a = ( global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(( (( dockResources ))) ) );
							{
								int _g = 0;
								while (( (( (( _g ) < ( a.length )) )) )) {
									string resourceType = global::haxe.lang.Runtime.toString(( a[_g] ));
									 ++_g;
									// Resources that have no capacity entry are skipped. Capacity
									// entries with no stored resource keep their full value.
									if (!(global::haxe.root.Reflect.hasField(( (( capacity ))), ( (( resourceType ))) ))) {
										continue;
									}
									int v = lib.Runtime.toInt(global::haxe.root.Reflect.field(( (( capacity ))), ( (( resourceType ))) )) - lib.Runtime.toInt(global::haxe.root.Reflect.field(( (( dockResources ))), ( (( resourceType ))) ));
									// Room is clamped at zero. For example, a capacity of wood 100
									// with 130 wood stored gives wood 0, and stored stone with no
									// stone capacity is ignored.
									global::haxe.root.Reflect.setField(( (( capacity ))), ( (( resourceType ))), ((object) (v > 0 ? v : 0) ));
								}
							}
						}
						return ((object) (( capacity )) );
					}
					else {
						return ((object) (( capacity )) );
					}
				}
				
				public global::evtedor.core.DataStorage storage;
				
				public global::evtedor.core.DefStorage defStorage;
				
				/// <summary>
				/// Dispatches dynamic writes by field hash; only the two storage references can be
				/// set here, and anything else goes to the base object.
				/// </summary>
				public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
					switch (hash) {
						case 845725686:
						{
							this.defStorage = ((global::evtedor.core.DefStorage) (@value) );
							return @value;
						}
						
						
						case 1151917883:
						{
							this.storage = ((global::evtedor.core.DataStorage) (@value) );
							return @value;
						}
						
						
						default:
						{
							return base.__hx_setField(field, hash, @value, handleProperties);
						}
						
					}
				}
				
				
				/// <summary>
				/// Reading a method name returns a Closure bound to this instance, while the two
				/// storage fields return their current values.
				/// </summary>
				public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
					switch (hash) {
						case 873701725:
						{
							return new global::haxe.lang.Closure(this, "getDockSpace", 873701725);
						}
						
						
						case 1463919875:
						{
							return new global::haxe.lang.Closure(this, "getDockCapacity", 1463919875);
						}
						
						
						case 296879981:
						{
							return new global::haxe.lang.Closure(this, "hasDock", 296879981);
						}
						
						
						case 525051272:
						{
							return new global::haxe.lang.Closure(this, "getExpertiseCards", 525051272);
						}
						
						
						case 1901331390:
						{
							return new global::haxe.lang.Closure(this, "nextRenameCost", 1901331390);
						}
						
						
						case 848116511:
						{
							return new global::haxe.lang.Closure(this, "freeRenameAvailable", 848116511);
						}
						
						
						case 407081669:
						{
							return new global::haxe.lang.Closure(this, "hasName", 407081669);
						}
						
						
						case 845725686:
						{
							return this.defStorage;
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
				
				
				/// <summary>
				/// Dynamic calls pass through to the typed methods; getExpertiseCards converts its
				/// first argument with toInt, and the others ignore dynargs.
				/// </summary>
				public override object __hx_invokeField(string field, int hash, object[] dynargs) {
					switch (hash) {
						case 873701725:
						{
							return this.getDockSpace();
						}
						
						
						case 1463919875:
						{
							return this.getDockCapacity();
						}
						
						
						case 296879981:
						{
							return this.hasDock();
						}
						
						
						case 525051272:
						{
							return this.getExpertiseCards(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
						}
						
						
						case 1901331390:
						{
							return this.nextRenameCost();
						}
						
						
						case 848116511:
						{
							return this.freeRenameAvailable();
						}
						
						
						case 407081669:
						{
							return this.hasName();
						}
						
						
						default:
						{
							return base.__hx_invokeField(field, hash, dynargs);
						}
						
					}
				}
				
				
				/// <summary>
				/// Lists only the two data fields, not the methods, before adding the base object's
				/// fields.
				/// </summary>
				public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
					baseArr.push("defStorage");
					baseArr.push("storage");
					base.__hx_getFields(baseArr);
				}
				
			}
		}
	}
}
