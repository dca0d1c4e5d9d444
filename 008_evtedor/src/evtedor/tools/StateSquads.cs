/*
 * Reads and edits squads in the shared player state and derives unit limits from the definitions.
 * Squads live under self.squads keyed by squad id. Unit definitions come from the defs key units,
 * and training ground levels from mapItems.trainingGround. Missing required values end in an error
 * rather than a null result.
 */
using System;

namespace evtedor {
	namespace tools {
		public class StateSquads {
			
			public StateSquads(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs) {
				this.storage = storage;
				this.defs = defs;
			}
			
			
			public virtual global::haxe.root.Array<object> getSquadsKeys() {
				// Returns the squad ids that getSquad and setUnits take as keys.
				object squadsFinal = this.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "squads"}));
				object squadsFinalNonNull = null;
				if (squadsFinal != null) {
					squadsFinalNonNull = squadsFinal;
				}
				else {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/tools/StateSquads.hx:23: characters 15-46)");
				}
				
				return global::haxe.root.Reflect.fields(squadsFinalNonNull);
			}
			
			
			public virtual object getSquad(string key) {
				object squad = this.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "squads", key}));
				if (squad != null) {
					return squad;
				}
				else {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/tools/StateSquads.hx:27: characters 15-51)");
				}
				
			}
			
			
			public virtual void setUnits(string squadId, string units, int count) {
				// The squad from getSquad is passed through copyObjectDynamic, edited and stored
				// back under its id. Its previous units object is replaced by one holding only the
				// given units string and count.
				object squad = global::evtedor.core.CopyObject.copyObjectDynamic(this.getSquad(squadId));
				global::haxe.lang.Runtime.setField(squad, "units", 652700015, new global::haxe.lang.DynamicObject(new int[]{1461859584}, new object[]{units}, new int[]{1248019663}, new double[]{((double) (count) )}));
				this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "squads", squadId}), squad);
			}
			
			
			public virtual object getUnitLimits(int tgLevel) {
				object trainingGroundDef = this.defs._get(new global::haxe.root.Array<object>(new object[]{"mapItems", "trainingGround"}));
				if (trainingGroundDef != null) {
					// tgLevel is used directly as a zero-based index into the levels array.
					object tgLevelDef = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::evtedor.CastTools.to_TrainingGroundDef(trainingGroundDef), "levels", 609205871, true)) ).__get(((int) (tgLevel) ));
					global::haxe.root.Array<object> unitKeys = global::haxe.root.Reflect.fields(this.defs._get(new global::haxe.root.Array<object>(new object[]{"units"})));
					object result = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					{
						int index = 0;
						while (index < unitKeys.length) {
							string key = global::haxe.lang.Runtime.toString(unitKeys[index]);
							index++;
							object uDef = this.defs._get(new global::haxe.root.Array<object>(new object[]{"units", key}));
							if (uDef != null) {
								// Both capacity and requiredSpace are cast to int before dividing,
								// and the quotient is floored. Capacity 50 with requiredSpace 3
								// gives floor(16.67) = 16 units of that kind.
								double n = System.Math.Floor(((double) ((int) (global::haxe.lang.Runtime.getField_f(tgLevelDef, "capacity", 1136329018, true)) )) / ((double) ((int) (global::haxe.lang.Runtime.getField_f(uDef, "requiredSpace", 975901415, true)) )));
								global::haxe.root.Reflect.setField(result, key, ((int) (n) ));
							}
							else {
								throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/tools/StateSquads.hx:46: characters 26-54)");
							}
							
						}
					}
					
					return result;
				}
				else {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/tools/StateSquads.hx:40: characters 32-87)");
				}
				
			}
			
			
			public virtual global::haxe.root.Array<object> getUnitsList() {
				// Returns the unit keys in the order Reflect.fields yields them, which is the same
				// list that getUnitLimits walks.
				return global::haxe.root.Reflect.fields(this.defs._get(new global::haxe.root.Array<object>(new object[]{"units"})));
			}
			
			public global::evtedor.core.DataStorage storage;
			
			public global::evtedor.core.DefStorage defs;
			
		}
	}
}
