/*
 * Decides whether a dynamic def, map item or global map cell belongs to a named def class, and
 * returns the value or null. The class name comes from defTypeRegistry when it holds a key such as
 * "MapItemDef.<id>"; otherwise it is built from the type or def id text plus a prefix. isA then
 * walks up the parents table, so a specific tower def also passes as TowerDef. Cells are matched
 * by exact name only, and cellDefs supplies the cell's def when the registry has no entry. Without
 * the registry, only derived names are used; without cellDefs, a cell that is not registered has
 * no class.
 */
using haxe.lang;
using haxe.root;

namespace evtedor {
	/// <summary>
	/// Casts of the dynamic defs and state to the def and data classes the rules know. A def names its
	/// type ("type"), a map item its def ("defId"), a global map cell its cell ("cellId"); the registry
	/// the defs carry (_defIdToDef) maps "MapItemDef.&lt;defId&gt;", "GlobalMapCellDef.&lt;id&gt;" and
	/// "ActivatedFeatureDef.&lt;type&gt;" to the def class. as_X gives the value when it is an X and null
	/// otherwise; to_X is the unchecked cast.
	/// </summary>
	public class CastTools : HxObject {
		/// <summary>
		/// A dynamic object keyed "&lt;kind&gt;.&lt;id&gt;", whose values are class names; when it
		/// is null, every lookup falls back to the derived names.
		/// </summary>
		public static object defTypeRegistry;

		/// <summary>
		/// The defs' global map cells (globalMap.cells), set with the registry.
		/// </summary>
		public static object cellDefs;

		/// <summary>
		/// The def classes that stand for a group of others.
		/// </summary>
		static readonly System.Collections.Generic.Dictionary<string, string> parents = new System.Collections.Generic.Dictionary<string, string> {
			{"HeadquartersDef", "ResourceStorageBaseDef"}, {"SafeBoxDef", "ResourceStorageBaseDef"}, {"ResourceStorageDef", "ResourceStorageBaseDef"},
			{"MachineGunDef", "TowerDef"}, {"NeuroMachinegunDef", "TowerDef"}, {"RocketLauncherDef", "TowerDef"}, {"StunRemovingTurretDef", "TowerDef"},
			{"TeslaTowerDef", "TowerDef"}, {"FlameGunDef", "TowerDef"}, {"HiddenFlameGunDef", "TowerDef"},
		};

		/// <summary>
		/// The def class of a registry key, or the one its type names: "mine" of a cell is
		/// GlobalMapCellMineDef, "headquarters" of a map item HeadquartersDef.
		/// </summary>
		public static string defClassOf(string kind, string id, string prefix) {
			// A null id skips the registry, since "MapItemDef." + null would form a key with no
			// id.
			object registered = (defTypeRegistry != null && id != null) ? Reflect.field(defTypeRegistry, kind + "." + id) : null;
			if (registered != null) {
				// A registry entry takes precedence over the derived name, so it can map an id to
				// a class that differs from the id's capitalised form.
				return Runtime.toString(registered);
			}
			// Capitalises the first letter and wraps the id: "machineGun" with prefix "" gives
			// "MachineGunDef", and "mine" with prefix "GlobalMapCell" gives
			// "GlobalMapCellMineDef". An empty or null id has no class.
			return (id == null || id.Length == 0) ? null : prefix + char.ToUpperInvariant(id[0]) + id.Substring(1) + "Def";
		}

		/// <summary>
		/// Follows the parents chain from the starting class: "TeslaTowerDef" is not "TowerDef", so
		/// the loop looks up its parent, "TowerDef", and matches. A class with no parent entry
		/// makes TryGetValue set defClass to null, which ends the loop with false; a null start
		/// returns false at once.
		/// </summary>
		static bool isA(string defClass, string expected) {
			while (defClass != null) {
				if (defClass == expected) {
					return true;
				}
				// TryGetValue both moves to the parent and, on a miss, sets defClass to null, and
				// that null is what ends the walk.
				parents.TryGetValue(defClass, out defClass);
			}
			return false;
		}

		/// <summary>
		/// The value's own "type" field is the id. A def of type "safeBox" becomes "SafeBoxDef",
		/// which passes for "SafeBoxDef" and "ResourceStorageBaseDef" but not for "TowerDef".
		/// </summary>
		static object asDef(object value, string kind, string prefix, string expected) {
			if (value == null) {
				return null;
			}
			return isA(defClassOf(kind, Runtime.toString(Reflect.field(value, "type")), prefix), expected) ? value : null;
		}

		/// <summary>
		/// A map item is typed by its "defId", always under the MapItemDef kind with no prefix, so
		/// the class of its def decides.
		/// </summary>
		static object asItem(object value, string expected) {
			if (value == null) {
				return null;
			}
			return isA(defClassOf("MapItemDef", Runtime.toString(Reflect.field(value, "defId")), ""), expected) ? value : null;
		}

		/// <summary>
		/// The def class of a global map cell: the registry's "GlobalMapCellDef.&lt;cellId&gt;", else the
		/// one its def's type names ("npcChain" is GlobalMapCellNpcChainDef).
		/// </summary>
		public static string cellDefClassOf(object cell) {
			// The registry key uses the cell's own id, so each entry applies to one cell.
			string cellId = Runtime.toString(Reflect.field(cell, "cellId"));
			object registered = (defTypeRegistry != null) ? Reflect.field(defTypeRegistry, "GlobalMapCellDef." + cellId) : null;
			if (registered != null) {
				return Runtime.toString(registered);
			}
			// Without a registry entry, the cell's def is looked up in cellDefs by the same id,
			// and that def's type names the class; a cell missing from cellDefs gets null.
			object def = (cellDefs != null) ? Reflect.field(cellDefs, cellId) : null;
			return (def != null) ? defClassOf("GlobalMapCellDef", Runtime.toString(Reflect.field(def, "type")), "GlobalMapCell") : null;
		}

		static object asCell(object value, string expected) {
			// Compares exact names without isA, so a cell passes only for its own class and never
			// for a parent.
			return (value != null && cellDefClassOf(value) == expected) ? value : null;
		}

		/// <summary>
		/// Each def cast checks the value's own type against one class through isA. as_TowerDef
		/// also accepts every def whose class leads to TowerDef in parents, while as_MachineGunDef
		/// accepts only MachineGunDef.
		/// </summary>
		public static object as_BlackMarketDef(object value) { return asDef(value, "MapItemDef", "", "BlackMarketDef"); }
		public static object as_BuildersBaseDef(object value) { return asDef(value, "MapItemDef", "", "BuildersBaseDef"); }
		public static object as_CommandPostDef(object value) { return asDef(value, "MapItemDef", "", "CommandPostDef"); }
		public static object as_DockDef(object value) { return asDef(value, "MapItemDef", "", "DockDef"); }
		public static object as_FlameGunDef(object value) { return asDef(value, "MapItemDef", "", "FlameGunDef"); }
		public static object as_HeadquartersDef(object value) { return asDef(value, "MapItemDef", "", "HeadquartersDef"); }
		public static object as_HiddenFlameGunDef(object value) { return asDef(value, "MapItemDef", "", "HiddenFlameGunDef"); }
		public static object as_MachineGunDef(object value) { return asDef(value, "MapItemDef", "", "MachineGunDef"); }
		public static object as_MineDef(object value) { return asDef(value, "MapItemDef", "", "MineDef"); }
		public static object as_NeuroMachinegunDef(object value) { return asDef(value, "MapItemDef", "", "NeuroMachinegunDef"); }
		public static object as_ResGeneratorDef(object value) { return asDef(value, "MapItemDef", "", "ResGeneratorDef"); }
		/// <summary>
		/// This accepts headquarters, safe box and resource storage defs as well as
		/// ResourceStorageBaseDef itself, through the parents table.
		/// </summary>
		public static object as_ResourceStorageBaseDef(object value) { return asDef(value, "MapItemDef", "", "ResourceStorageBaseDef"); }
		public static object as_RocketLauncherDef(object value) { return asDef(value, "MapItemDef", "", "RocketLauncherDef"); }
		public static object as_SafeBoxDef(object value) { return asDef(value, "MapItemDef", "", "SafeBoxDef"); }
		public static object as_ShieldGeneratorDef(object value) { return asDef(value, "MapItemDef", "", "ShieldGeneratorDef"); }
		public static object as_StunRemovingTurretDef(object value) { return asDef(value, "MapItemDef", "", "StunRemovingTurretDef"); }
		public static object as_TeslaTowerDef(object value) { return asDef(value, "MapItemDef", "", "TeslaTowerDef"); }
		public static object as_TowerDef(object value) { return asDef(value, "MapItemDef", "", "TowerDef"); }
		public static object as_TrainingGroundDef(object value) { return asDef(value, "MapItemDef", "", "TrainingGroundDef"); }
		public static object as_WeaponStorageDef(object value) { return asDef(value, "MapItemDef", "", "WeaponStorageDef"); }
		/// <summary>
		/// Cell defs use the GlobalMapCellDef registry kind and the GlobalMapCell prefix, so type
		/// "heroParts" gives GlobalMapCellHeroPartsDef.
		/// </summary>
		public static object as_GlobalMapCellHeroPartsDef(object value) { return asDef(value, "GlobalMapCellDef", "GlobalMapCell", "GlobalMapCellHeroPartsDef"); }
		public static object as_GlobalMapCellMineDef(object value) { return asDef(value, "GlobalMapCellDef", "GlobalMapCell", "GlobalMapCellMineDef"); }
		public static object as_GlobalMapCellPlayerBaseDef(object value) { return asDef(value, "GlobalMapCellDef", "GlobalMapCell", "GlobalMapCellPlayerBaseDef"); }
		public static object as_GlobalMapCellStoryDef(object value) { return asDef(value, "GlobalMapCellDef", "GlobalMapCell", "GlobalMapCellStoryDef"); }
		public static object as_GlobalMapCellTemporaryBuffDef(object value) { return asDef(value, "GlobalMapCellDef", "GlobalMapCell", "GlobalMapCellTemporaryBuffDef"); }
		/// <summary>
		/// Feature defs use their own ActivatedFeatureDef registry kind and no prefix.
		/// </summary>
		public static object as_FreeRecruitingDef(object value) { return asDef(value, "ActivatedFeatureDef", "", "FreeRecruitingDef"); }
		/// <summary>
		/// Item casts read defId instead of type, so a map item whose def resolves to
		/// BuildersBaseDef passes as_BuildersBase.
		/// </summary>
		public static object as_BuildersBase(object value) { return asItem(value, "BuildersBaseDef"); }
		public static object as_Headquarters(object value) { return asItem(value, "HeadquartersDef"); }
		/// <summary>
		/// HeroPlaceDef has no entry in parents, so only an exact class match passes.
		/// </summary>
		public static object as_HeroPlace(object value) { return asItem(value, "HeroPlaceDef"); }
		public static object as_HeroTomb(object value) { return asItem(value, "HeroTombDef"); }
		public static object as_MercenaryCenter(object value) { return asItem(value, "MercenaryCenterDef"); }
		public static object as_ResGenerator(object value) { return asItem(value, "ResGeneratorDef"); }
		public static object as_Workshop(object value) { return asItem(value, "WorkshopDef"); }
		/// <summary>
		/// The one cell cast: it compares the class from cellDefClassOf exactly against
		/// GlobalMapCellMineDef.
		/// </summary>
		public static object as_MineMapCell(object value) { return asCell(value, "GlobalMapCellMineDef"); }

		/// <summary>
		/// The to_ casts return the value unchanged and never check it, null included.
		/// </summary>
		public static object to_CustomColorsDef(object value) { return value; }
		public static object to_DailyGiftDef(object value) { return value; }
		public static object to_GlobalMapCellHeroPartsDef(object value) { return value; }
		public static object to_GlobalMapCellMineDef(object value) { return value; }
		public static object to_GlobalMapCellTemporaryBuffDef(object value) { return value; }
		public static object to_GuerillaFacilityDef(object value) { return value; }
		public static object to_HeadquartersDef(object value) { return value; }
		public static object to_HeroPlace(object value) { return value; }
		public static object to_HeroRentDef(object value) { return value; }
		public static object to_MineDef(object value) { return value; }
		public static object to_PiggyBankDef(object value) { return value; }
		public static object to_ResourceInsuranceDef(object value) { return value; }
		public static object to_TemporaryBuffCell(object value) { return value; }
		public static object to_TrainingGround(object value) { return value; }
		public static object to_TrainingGroundDef(object value) { return value; }
	}
}
