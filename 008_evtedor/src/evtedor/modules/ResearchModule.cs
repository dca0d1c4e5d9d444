/*
 * Runs research upgrades for three kinds of owned things: units, actions and mines. Each one sits
 * under "self" in storage and is priced by the "upgrade" entry of its current level in the defs.
 * Each start, finish, speed-up and abort method loads the stored item and its level definition,
 * then calls startUpgrade or completeUpgrading with a callback object that receives the new
 * {stateId, level} record. A timed upgrade puts the item in "upgrade" and the training camp in
 * "researching", and completing it returns both to "idle". All shared state is reached through
 * context, so context must be set before any other call.
 */
using System;
using haxe.lang;
using evtedor.modules;

namespace evtedor.modules {
	/// <summary>
	/// Holds no game state of its own beyond the context and queries references; every read and
	/// write goes to context.storage, context.defs or context.mapStorage.
	/// </summary>
	public class ResearchModule : haxe.lang.HxObject {
		/// <summary>
		/// Sets nothing, so context and queries stay null until assigned, for example through
		/// __hx_setField for context; calling any upgrade method before then fails on the null
		/// context.
		/// </summary>
		public ResearchModule(haxe.lang.EmptyObject empty) {
		}

		/// <summary>
		/// The module reaches its other modules through the context, which it takes from map.
		/// </summary>
		public ResearchModule(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.PlayerModule player, global::evtedor.modules.ResourceExchangeModule resourceExchange, global::evtedor.CommandEvents commandEvents, global::evtedor.modules.RestrictionsModule restrictions, global::evtedor.modules.MapModule map, global::evtedor.StateMapStorage mapStorage, global::evtedor.modules.SalesModule sales) {
			// context must be assigned before queries is built, and it comes only from map;
			// storage is the one other argument read directly here.
			global::evtedor.modules.ResearchModule.__hx_ctor_rambo_modules_ResearchModule(this, map.context);
			this.queries = new global::evtedor.modules.research.ResearchQueries(storage);
		}

		/// <summary>
		/// Static helper that does the context assignment for the constructor above; it touches no
		/// other field.
		/// </summary>
		public static void __hx_ctor_rambo_modules_ResearchModule(global::evtedor.modules.ResearchModule __hx_this, Context context) {
			__hx_this.context = context;
		}

		/// <summary>
		/// Source of storage, defs, mapStorage, commandEvents and the modules (player,
		/// resourceExchange, restrictions, map) that every method below goes through.
		/// </summary>
		public Context context;

		/// <summary>
		/// Built over the same storage object given to the constructor, at construction time.
		/// </summary>
		public global::evtedor.modules.research.ResearchQueries queries;

		/// <summary>
		/// The cost of researching the given level of a unit, mine or action: its upgrade entry (the
		/// cost and duration the client reads), or with instantly the real it costs at once (the
		/// exchange of those resources and of the duration).
		/// </summary>
		public virtual object getUpgradeUnitCost(string unitDefId, int level, bool instantly) {
			// Unit levels are looked up at the def path units/<id>/levels.
			return this.getUpgradeCost(new global::haxe.root.Array(new object[]{"units", unitDefId, "levels"}), level, instantly);
		}

		/// <summary>
		/// Mine levels are looked up under "mapItems", not under "mines", which is only the key of
		/// the player's stored mines.
		/// </summary>
		public virtual object getUpgradeMineCost(string mineDefId, int level, bool instantly) {
			return this.getUpgradeCost(new global::haxe.root.Array(new object[]{"mapItems", mineDefId, "levels"}), level, instantly);
		}

		/// <summary>
		/// Action levels are looked up at the def path actions/&lt;id&gt;/levels.
		/// </summary>
		public virtual object getUpgradeActionCost(string actionDefId, int level, bool instantly) {
			return this.getUpgradeCost(new global::haxe.root.Array(new object[]{"actions", actionDefId, "levels"}), level, instantly);
		}

		/// <summary>
		/// Returns null instead of throwing when the path has no levels array, when level is past
		/// its end, or when that level has no "upgrade" field. For example, with 3 levels, level 3
		/// gives null. Otherwise it returns the raw upgrade entry, or {real: n} when instantly is
		/// set.
		/// </summary>
		public virtual object getUpgradeCost(global::haxe.root.Array levelsPath, int level, bool instantly) {
			global::haxe.root.Array levels = ((global::haxe.root.Array) (this.context.defs._get(levelsPath)) );
			if (( ( levels == null ) || ( level >= levels.length ) || !global::haxe.root.Reflect.hasField(levels.__get(level), "upgrade") )) {
				return null;
			}
			
			object upgrade = global::haxe.lang.Runtime.getField(levels.__get(level), "upgrade", 1664201884, true);
			if (!instantly) {
				return upgrade;
			}
			
			// The instant price is the resource cost's "total" as computed by resourceExchange
			// plus exchangeTime(duration, duration), which is the price of skipping the full
			// duration. For example, a total of 40 and a time price of 10 give {real: 50}, the
			// same sum startUpgrade charges on its instant path.
			int duration = ((int) (global::haxe.lang.Runtime.getField_f(upgrade, "duration", 344854356, true)) );
			int total = ((int) (global::haxe.lang.Runtime.getField_f(this.context.modules.resourceExchange.getResourcesCost(global::haxe.lang.Runtime.getField(upgrade, "cost", 1103412813, true), "upgrades"), "total", 338842564, true)) ) + this.context.modules.resourceExchange.exchangeTime(duration, duration, "upgrades");
			return global::haxe.root._DynamicObject.DynamicObject_Impl_.make("real", ((object) (total) ));
		}

		/// <summary>
		/// A unit that has no record under self/units counts as level 0, so its first research uses
		/// levels[0].
		/// </summary>
		public virtual int getUnitLevel(string defId) {
			int level = 0;
			object unit = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "units", defId}));
			if (( unit != null )) {
				level = ((int) (global::haxe.lang.Runtime.getField_f(unit, "level", 1919096196, true)) );
			}
			
			return level;
		}
		
		
		/// <summary>
		/// Reads the stored action, or level 0 when none exists yet, then checks its level
		/// definition and passes its upgrade entry to startUpgrade.
		/// </summary>
		public virtual void startUpgradeAction(double time, string actionDefId, bool instantly, bool spendReal) {
			global::evtedor.modules.ResearchModule self = this;
			int level = default(int);
			object actionItem = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "actions", actionDefId}));
			if (( actionItem != null )) {
				// An action that is already in the "upgrade" state cannot be started again; this
				// check runs before any def lookup or charge.
				if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(actionItem, "stateId", 912399436, true)), "upgrade")) {
					throw global::haxe.lang.HaxeException.wrap("Способность уже улучшается");
				}
				
				level = ((int) (global::haxe.lang.Runtime.getField_f(actionItem, "level", 1919096196, true)) );
			}
			else {
				level = 0;
			}
			
			// A missing levels array and a level past its end both throw. For example, with 3
			// levels, stored level 3 is the top and cannot be researched further.
			global::haxe.root.Array actionDef = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"actions", actionDefId, "levels"}))) );
			global::haxe.root.Array defAsArray = ((actionDef != null) ? (actionDef) : (null));
			if (( ( defAsArray == null ) || ( level >= defAsArray.length ) )) {
				throw global::haxe.lang.HaxeException.wrap("unit has top level");
			}
			
			// The entry at the current level describes the step to the next level; startUpgrade
			// credits level + 1 on completion.
			object actionLevel = defAsArray.__get(level);
			object upgrades = null;
			if (global::haxe.root.Reflect.hasField(actionLevel, "upgrade")) {
				upgrades = global::haxe.lang.Runtime.getField(actionLevel, "upgrade", 1664201884, true);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Field \"upgrade\" is missing");
			}
			
			// The "action_" prefix keeps action ids apart from unit_ and mine_ ids in the resource
			// change reasons; the callback object gets the bare actionDefId.
			this.startUpgrade(global::haxe.lang.Runtime.concat(((string) ("action_") ), ((string) (actionDefId) )), time, upgrade: upgrades, level: level, instantly: instantly, spendReal: spendReal, callback: new global::evtedor.modules.ResearchModule_startUpgradeAction_49__Fun(actionDefId, self));
		}
		
		
		/// <summary>
		/// Completes a timed action upgrade normally, with no extra charge. The stored action must
		/// exist, and its own level indexes the levels array without a bounds check here.
		/// </summary>
		public virtual void finishUpgradeAction(double time, string actionDefId) {
			global::evtedor.modules.ResearchModule self = this;
			object actionItem = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "actions", actionDefId}));
			if (( actionItem != null )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ResearchModule.hx:53: characters 21-74)");
			}
			
			global::haxe.root.Array actionDef = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"actions", actionDefId, "levels"}))) );
			if (( actionDef != null )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ResearchModule.hx:54: characters 21-73)");
			}
			
			object actionLevel = actionDef.__get(((int) (global::haxe.lang.Runtime.getField_f(actionItem, "level", 1919096196, true)) ));
			object upgrades = null;
			if (global::haxe.root.Reflect.hasField(actionLevel, "upgrade")) {
				upgrades = global::haxe.lang.Runtime.getField(actionLevel, "upgrade", 1664201884, true);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Field \"upgrade\" is missing");
			}
			
			// success true with speedUp false means completeUpgrading raises the level by one,
			// grants exp and charges nothing.
			this.completeUpgrading(global::haxe.lang.Runtime.concat(((string) ("action_") ), ((string) (actionDefId) )), actionItem, time, upgrade: upgrades, success: true, speedUp: false, callback: new global::evtedor.modules.ResearchModule_finishUpgradeAction_55__Fun(actionDefId, self));
		}
		
		
		/// <summary>
		/// Same lookups as finishUpgradeAction, but completes early and charges real for the time
		/// still left on the camp.
		/// </summary>
		public virtual void speedUpUpgradeAction(double time, string actionDefId) {
			global::evtedor.modules.ResearchModule self = this;
			object actionItem = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "actions", actionDefId}));
			if (( actionItem != null )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ResearchModule.hx:59: characters 21-74)");
			}
			
			global::haxe.root.Array actionDef = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"actions", actionDefId, "levels"}))) );
			if (( actionDef != null )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ResearchModule.hx:60: characters 21-73)");
			}
			
			object actionLevel = actionDef.__get(((int) (global::haxe.lang.Runtime.getField_f(actionItem, "level", 1919096196, true)) ));
			object upgrades = null;
			if (global::haxe.root.Reflect.hasField(actionLevel, "upgrade")) {
				upgrades = global::haxe.lang.Runtime.getField(actionLevel, "upgrade", 1664201884, true);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Field \"upgrade\" is missing");
			}
			
			// speedUp true makes completeUpgrading read this upgrade's duration to price the
			// remaining time.
			this.completeUpgrading(global::haxe.lang.Runtime.concat(((string) ("action_") ), ((string) (actionDefId) )), actionItem, time, upgrade: upgrades, success: true, speedUp: true, callback: new global::evtedor.modules.ResearchModule_speedUpUpgradeAction_61__Fun(actionDefId, self));
		}
		
		
		/// <summary>
		/// Cancels a timed action upgrade. It keeps the level and builds a refund from the upgrade
		/// cost scaled by the action refund multiplier in the defs.
		/// </summary>
		public virtual void abortUpgradeAction(double time, string actionDefId) {
			global::evtedor.modules.ResearchModule self = this;
			object actionItem = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "actions", actionDefId}));
			if (( actionItem != null )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ResearchModule.hx:65: characters 21-74)");
			}
			
			global::haxe.root.Array actionDef = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"actions", actionDefId, "levels"}))) );
			if (( actionDef != null )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ResearchModule.hx:66: characters 21-73)");
			}
			
			// actionMultipliers is read from the defs root and must hold
			// abortRefund.upgradeActionRefund; it is not null-checked before the field reads
			// below.
			object multipliers = this.context.defs._get(new global::haxe.root.Array(new object[]{"actionMultipliers"}));
			object actionLevel = actionDef.__get(((int) (global::haxe.lang.Runtime.getField_f(actionItem, "level", 1919096196, true)) ));
			object upgrades = null;
			if (global::haxe.root.Reflect.hasField(actionLevel, "upgrade")) {
				upgrades = global::haxe.lang.Runtime.getField(actionLevel, "upgrade", 1664201884, true);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Field \"upgrade\" is missing");
			}
			
			// The refund goes to the callback object together with the prefixed id;
			// completeUpgrading itself neither reads nor pays it.
			object refund = global::evtedor.ResourceTools.mul(global::haxe.lang.Runtime.getField(upgrades, "cost", 1103412813, true), global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(multipliers, "abortRefund", 1814480968, true), "upgradeActionRefund", 1345747850, true));
			string id = global::haxe.lang.Runtime.concat(((string) ("action_") ), ((string) (actionDefId) ));
			// upgrade is passed as null, which completeUpgrading allows only because success and
			// speedUp are both false, so it never reads exp or duration from it.
			this.completeUpgrading(id, actionItem, time, upgrade: null, success: false, speedUp: false, callback: new global::evtedor.modules.ResearchModule_abortUpgradeAction_70__Fun(refund, id, actionDefId, self));
		}
		
		
		/// <summary>
		/// Unlike actions and mines, a unit's level comes from getUnitLevel, and its def is loaded
		/// whole from units/&lt;id&gt; before its levels field is read.
		/// </summary>
		public virtual void startUpgradeUnit(double time, string unitDefId, bool instantly, bool spendReal) {
			global::evtedor.modules.ResearchModule self = this;
			object unit = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "units", unitDefId}));
			// Only an existing unit can be in "upgrade"; a missing unit skips this check and is
			// treated as level 0.
			if (( ( unit != null ) && string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(unit, "stateId", 912399436, true)), "upgrade") )) {
				throw global::haxe.lang.HaxeException.wrap("Юнит уже улучшается");
			}
			
			object unitDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"units", unitDefId}));
			if (( unitDef != null )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ResearchModule.hx:91: characters 22-65)");
			}
			
			int level = this.getUnitLevel(unitDefId);
			// For example, a unit with 4 defined levels at stored level 4 is at the top and throws
			// here.
			if (( level >= ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(unitDef, "levels", 609205871, true)) ).length )) {
				throw global::haxe.lang.HaxeException.wrap("unit has top level");
			}
			
			object unitLevel = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(unitDef, "levels", 609205871, true)) ).__get(level);
			object upgrades = null;
			if (global::haxe.root.Reflect.hasField(unitLevel, "upgrade")) {
				upgrades = global::haxe.lang.Runtime.getField(unitLevel, "upgrade", 1664201884, true);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Field \"upgrade\" is missing");
			}
			
			// The "unit_" id labels the resource changes; the callback object receives the plain
			// unitDefId.
			this.startUpgrade(global::haxe.lang.Runtime.concat(((string) ("unit_") ), ((string) (unitDefId) )), time, upgrade: upgrades, level: level, instantly: instantly, spendReal: spendReal, callback: new global::evtedor.modules.ResearchModule_startUpgradeUnit_98__Fun(unitDefId, self));
		}
		
		
		/// <summary>
		/// Completes a timed unit upgrade normally. The unit must be stored, and its stored level
		/// indexes the def's levels array.
		/// </summary>
		public virtual void finishUpgradeUnit(double time, string unitDefId) {
			global::evtedor.modules.ResearchModule self = this;
			object unitItem = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "units", unitDefId}));
			if (( unitItem != null )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ResearchModule.hx:102: characters 19-68)");
			}
			
			object unitDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"units", unitDefId}));
			if (( unitDef != null )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ResearchModule.hx:103: characters 22-63)");
			}
			
			object unitLevel = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(unitDef, "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(unitItem, "level", 1919096196, true)) ));
			object upgrades = null;
			if (global::haxe.root.Reflect.hasField(unitLevel, "upgrade")) {
				upgrades = global::haxe.lang.Runtime.getField(unitLevel, "upgrade", 1664201884, true);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Field \"upgrade\" is missing");
			}
			
			this.completeUpgrading(global::haxe.lang.Runtime.concat(((string) ("unit_") ), ((string) (unitDefId) )), unitItem, time, upgrade: upgrades, success: true, speedUp: false, callback: new global::evtedor.modules.ResearchModule_finishUpgradeUnit_104__Fun(unitDefId, self));
		}
		
		
		/// <summary>
		/// Early completion of a unit upgrade, charged for the remaining camp time in
		/// completeUpgrading.
		/// </summary>
		public virtual void speedUpUpgradeUnit(double time, string unitDefId) {
			global::evtedor.modules.ResearchModule self = this;
			object unitItem = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "units", unitDefId}));
			if (( unitItem != null )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ResearchModule.hx:108: characters 19-68)");
			}
			
			object unitDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"units", unitDefId}));
			if (( unitDef != null )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ResearchModule.hx:109: characters 22-63)");
			}
			
			object unitLevel = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(unitDef, "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(unitItem, "level", 1919096196, true)) ));
			object upgrades = null;
			if (global::haxe.root.Reflect.hasField(unitLevel, "upgrade")) {
				upgrades = global::haxe.lang.Runtime.getField(unitLevel, "upgrade", 1664201884, true);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Field \"upgrade\" is missing");
			}
			
			this.completeUpgrading(global::haxe.lang.Runtime.concat(((string) ("unit_") ), ((string) (unitDefId) )), unitItem, time, upgrade: upgrades, success: true, speedUp: true, callback: new global::evtedor.modules.ResearchModule_speedUpUpgradeUnit_110__Fun(unitDefId, self));
		}
		
		
		/// <summary>
		/// Cancels a unit upgrade and passes a refund built with the upgradeUnitRefund multiplier
		/// to the callback.
		/// </summary>
		public virtual void abortUpgradeUnit(double time, string unitDefId) {
			global::evtedor.modules.ResearchModule self = this;
			object unitItem = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "units", unitDefId}));
			if (( unitItem != null )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ResearchModule.hx:114: characters 19-68)");
			}
			
			object unitDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"units", unitDefId}));
			if (( unitDef != null )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ResearchModule.hx:116: characters 22-63)");
			}
			
			object multipliers = this.context.defs._get(new global::haxe.root.Array(new object[]{"actionMultipliers"}));
			object unitLevel = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(unitDef, "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(unitItem, "level", 1919096196, true)) ));
			object upgrades = null;
			if (global::haxe.root.Reflect.hasField(unitLevel, "upgrade")) {
				upgrades = global::haxe.lang.Runtime.getField(unitLevel, "upgrade", 1664201884, true);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Field \"upgrade\" is missing");
			}
			
			// This is the same refund formula as for actions and mines, except that the multiplier
			// key is upgradeUnitRefund.
			object refund = global::evtedor.ResourceTools.mul(global::haxe.lang.Runtime.getField(upgrades, "cost", 1103412813, true), global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(multipliers, "abortRefund", 1814480968, true), "upgradeUnitRefund", 331657688, true));
			string id = global::haxe.lang.Runtime.concat(((string) ("unit_") ), ((string) (unitDefId) ));
			this.completeUpgrading(id, unitItem, time, upgrade: null, success: false, speedUp: false, callback: new global::evtedor.modules.ResearchModule_abortUpgradeUnit_121__Fun(unitDefId, refund, id, self));
		}
		
		
		/// <summary>
		/// Follows startUpgradeAction: a mine that isn't stored yet counts as level 0, and one
		/// already in "upgrade" is rejected.
		/// </summary>
		public virtual void startUpgradeMine(double time, string mineDefId, bool instantly, bool spendReal) {
			int level = default(int);
			object mine = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "mines", mineDefId}));
			if (( mine != null )) {
				if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(mine, "stateId", 912399436, true)), "upgrade")) {
					throw global::haxe.lang.HaxeException.wrap("Мина уже улучшается");
				}
				
				level = ((int) (global::haxe.lang.Runtime.getField_f(mine, "level", 1919096196, true)) );
			}
			else {
				level = 0;
			}
			
			// The whole def comes from mapItems/<id> and must exist; its levels array then bounds
			// the level.
			object mineItemDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"mapItems", mineDefId}));
			if (( mineItemDef != null )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ResearchModule.hx:138: characters 22-66)");
			}
			
			if (( level >= ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(mineItemDef, "levels", 609205871, true)) ).length )) {
				throw global::haxe.lang.HaxeException.wrap("mine has top level");
			}
			
			object mineItemLevel = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(mineItemDef, "levels", 609205871, true)) ).__get(level);
			object upgrades = null;
			if (global::haxe.root.Reflect.hasField(mineItemLevel, "upgrade")) {
				upgrades = global::haxe.lang.Runtime.getField(mineItemLevel, "upgrade", 1664201884, true);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Field \"upgrade\" is missing");
			}
			
			// Mines bind a closure over saveMineUpgrade instead of this module. The callback
			// object gets that closure and the bare mineDefId, without the "mine_" prefix.
			global::haxe.lang.Function saveMineUpgradeFunc = new global::haxe.lang.Closure(this, "saveMineUpgrade", 1317790220);
			string defId = mineDefId;
			this.startUpgrade(global::haxe.lang.Runtime.concat(((string) ("mine_") ), ((string) (mineDefId) )), time, upgrade: upgrades, level: level, instantly: instantly, spendReal: spendReal, callback: new global::evtedor.modules.ResearchModule_startUpgradeMine_144__Fun(saveMineUpgradeFunc, defId));
		}
		
		
		/// <summary>
		/// Overwrites self/mines/&lt;id&gt; with researchItem, then copies its level onto every map
		/// item whose defId matches. For example, two placed items with defId equal to mineDefId
		/// both get the new level. When map/items is absent it throws, but only after the
		/// self/mines write has already been made.
		/// </summary>
		public virtual void saveMineUpgrade(string mineDefId, object researchItem) {
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "mines", mineDefId}), researchItem);
			object items = this.context.storage._get(new global::haxe.root.Array(new object[]{"map", "items"}));
			if (( items != null )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ResearchModule.hx:150: characters 23-60)");
			}
			
			int index = 0;
			// orderedKeys gives the map item keys as an array that the index loop walks once;
			// items with other defIds are left untouched.
			global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
			while (( index < keys.length )) {
				string field = global::haxe.lang.Runtime.toString(keys.__get(index));
				index = ( index + 1 );
				if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(items, field), "defId", 1461859584, true)), mineDefId)) {
					this.context.storage._set(new global::haxe.root.Array(new object[]{"map", "items", field, "level"}), ((object) (global::haxe.lang.Runtime.getField_f(researchItem, "level", 1919096196, true)) ));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Completes a timed mine upgrade, with the same save path through the saveMineUpgrade
		/// closure as the start.
		/// </summary>
		public virtual void finishUpgradeMine(double time, string mineDefId) {
			object mine = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "mines", mineDefId}));
			if (( mine != null )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ResearchModule.hx:159: characters 19-68)");
			}
			
			object mineItemDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"mapItems", mineDefId}));
			if (( mineItemDef != null )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ResearchModule.hx:160: characters 22-68)");
			}
			
			// The stored mine's level picks the entry whose upgrade exp completeUpgrading grants.
			object mineItemLevel = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(mineItemDef, "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(mine, "level", 1919096196, true)) ));
			object upgrades = null;
			if (global::haxe.root.Reflect.hasField(mineItemLevel, "upgrade")) {
				upgrades = global::haxe.lang.Runtime.getField(mineItemLevel, "upgrade", 1664201884, true);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Field \"upgrade\" is missing");
			}
			
			global::haxe.lang.Function saveMineUpgradeFunc = new global::haxe.lang.Closure(this, "saveMineUpgrade", 1317790220);
			string defId = mineDefId;
			this.completeUpgrading(global::haxe.lang.Runtime.concat(((string) ("mine_") ), ((string) (mineDefId) )), mine, time, upgrade: upgrades, success: true, speedUp: false, callback: new global::evtedor.modules.ResearchModule_finishUpgradeMine_161__Fun(saveMineUpgradeFunc, defId));
		}
		
		
		/// <summary>
		/// Early completion of a mine upgrade, priced by the remaining camp time in
		/// completeUpgrading.
		/// </summary>
		public virtual void speedUpUpgradeMine(double time, string mineDefId) {
			object mine = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "mines", mineDefId}));
			if (( mine != null )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ResearchModule.hx:165: characters 19-68)");
			}
			
			object mineItemDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"mapItems", mineDefId}));
			if (( mineItemDef != null )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ResearchModule.hx:166: characters 22-68)");
			}
			
			object mineItemLevel = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(mineItemDef, "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(mine, "level", 1919096196, true)) ));
			object upgrades = null;
			if (global::haxe.root.Reflect.hasField(mineItemLevel, "upgrade")) {
				upgrades = global::haxe.lang.Runtime.getField(mineItemLevel, "upgrade", 1664201884, true);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Field \"upgrade\" is missing");
			}
			
			global::haxe.lang.Function saveMineUpgradeFunc = new global::haxe.lang.Closure(this, "saveMineUpgrade", 1317790220);
			string defId = mineDefId;
			this.completeUpgrading(global::haxe.lang.Runtime.concat(((string) ("mine_") ), ((string) (mineDefId) )), mine, time, upgrade: upgrades, success: true, speedUp: true, callback: new global::evtedor.modules.ResearchModule_speedUpUpgradeMine_167__Fun(saveMineUpgradeFunc, defId));
		}
		
		
		/// <summary>
		/// Cancels a mine upgrade. Here defId holds the "mine_"-prefixed id, while mineDefId is the
		/// plain one; both go to the callback object.
		/// </summary>
		public virtual void abortUpgradeMine(double time, string mineDefId) {
			global::evtedor.modules.ResearchModule self = this;
			object mine = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "mines", mineDefId}));
			if (( mine != null )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ResearchModule.hx:171: characters 19-68)");
			}
			
			object mineItemDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"mapItems", mineDefId}));
			if (( mineItemDef != null )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ResearchModule.hx:173: characters 22-68)");
			}
			
			object multipliers = this.context.defs._get(new global::haxe.root.Array(new object[]{"actionMultipliers"}));
			object mineItemLevel = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(mineItemDef, "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(mine, "level", 1919096196, true)) ));
			object upgrades = null;
			if (global::haxe.root.Reflect.hasField(mineItemLevel, "upgrade")) {
				upgrades = global::haxe.lang.Runtime.getField(mineItemLevel, "upgrade", 1664201884, true);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Field \"upgrade\" is missing");
			}
			
			// The refund uses abortRefund.upgradeMineRefund on the cost of the current level's
			// upgrade.
			object refund = global::evtedor.ResourceTools.mul(global::haxe.lang.Runtime.getField(upgrades, "cost", 1103412813, true), global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(multipliers, "abortRefund", 1814480968, true), "upgradeMineRefund", 552872743, true));
			string defId = global::haxe.lang.Runtime.concat(((string) ("mine_") ), ((string) (mineDefId) ));
			this.completeUpgrading(defId, mine, time, upgrade: null, success: false, speedUp: false, callback: new global::evtedor.modules.ResearchModule_abortUpgradeMine_178__Fun(refund, mineDefId, defId, self));
		}
		
		
		/// <summary>
		/// Throws on the first entry of the given object whose stateId is "upgrade"; an object with
		/// no fields passes.
		/// </summary>
		public virtual void checkSimultaneouslyUpgrade(object items) {
			int index = 0;
			global::haxe.root.Array fields = global::haxe.root.Reflect.fields(items);
			while (( index < fields.length )) {
				string fieldId = global::haxe.lang.Runtime.toString(fields.__get(index));
				index = ( index + 1 );
				if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(items, fieldId), "stateId", 912399436, true)), "upgrade")) {
					throw global::haxe.lang.HaxeException.wrap("Одновременно может улучшаться только один юнит, способность или мина");
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Checks restrictions first when the upgrade entry has a "restriction" field, and this
		/// applies to both the instant and the timed path. After that the two paths differ in what
		/// they charge, check and leave behind.
		/// </summary>
		public virtual void startUpgrade(string id, double time, object upgrade, int level, bool instantly, bool spendReal, global::haxe.lang.Function callback) {
			if (global::haxe.root.Reflect.hasField(upgrade, "restriction")) {
				((global::haxe.lang.Function) (new global::haxe.lang.Closure(this.context.modules.restrictions, "ensureRestrictionsMet", 607808855)) ).__hx_invoke1_o(0.0, global::haxe.lang.Runtime.getField(upgrade, "restriction", 996864012, true));
			}
			
			// The instant path charges one real sum, grants exp, and completes at once with {idle,
			// level + 1}. For example, level 2 completes as level 3. It neither runs the
			// one-at-a-time checks nor reads or changes the training camp.
			if (instantly) {
				int totalCost = ((int) (global::haxe.lang.Runtime.getField_f(this.context.modules.resourceExchange.getResourcesCost(global::haxe.lang.Runtime.getField(upgrade, "cost", 1103412813, true), "upgrades"), "total", 338842564, true)) );
				int timeCost = this.context.modules.resourceExchange.exchangeTime(((int) (global::haxe.lang.Runtime.getField_f(upgrade, "duration", 344854356, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(upgrade, "duration", 344854356, true)) ), "upgrades");
				// Real is charged as the resources' total plus the price of skipping the full
				// duration, matching getUpgradeCost with instantly set.
				this.context.modules.player.spendResources(global::haxe.root._DynamicObject.DynamicObject_Impl_.make("real", ((object) (( totalCost + timeCost )) )), ResourceChangeReason.ResearchInstant(id, null, level + 1), null, null);
				this.context.modules.player.addExp(((int) (global::haxe.lang.Runtime.getField_f(upgrade, "exp", 5049501, true)) ), ResourceChangeReason.ResearchComplete(id, level + 1));
				callback.__hx_invoke1_o(0.0, new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"idle"}, new int[]{1919096196}, new double[]{( level + 1 )}));
				this.context.commandEvents.events.push(evtedor.Event.ResearchComplete);
			}
			else {
				// A timed upgrade is refused while any unit, action or mine is already upgrading.
				// The three collections are checked before any resources are spent, and a missing
				// collection is skipped.
				object units = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "units"}));
				if (( units != null )) {
					this.checkSimultaneouslyUpgrade(units);
				}
				
				object actions = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "actions"}));
				if (( actions != null )) {
					this.checkSimultaneouslyUpgrade(actions);
				}
				
				object mines = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "mines"}));
				if (( mines != null )) {
					this.checkSimultaneouslyUpgrade(mines);
				}
				
				// Pays the plain resource cost, not real. The camp checks below run only after
				// this call.
				this.context.modules.player.spendResources(global::haxe.lang.Runtime.getField(upgrade, "cost", 1103412813, true), ResourceChangeReason.ResearchStart(id, null, level + 1), ((object) (true) ), null);
				// A timed upgrade needs a training camp that exists and is "idle".
				object camp = this.context.modules.map.getTrainingCamp();
				if (( camp == null )) {
					throw global::haxe.lang.HaxeException.wrap("Чтобы улучшать юниты или способности, нужна академия");
				}
				
				if (!string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(camp, "state", 67859985, true), "stateId", 912399436, true)), "idle")) {
					throw global::haxe.lang.HaxeException.wrap("Для начала улучшения юнитов/способностей, академия должна быть в состоянии idle");
				}
				
				// The item keeps its current level with stateId "upgrade"; only completeUpgrading
				// raises it.
				callback.__hx_invoke1_o(0.0, new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"upgrade"}, new int[]{1919096196}, new double[]{level}));
				object campState = default(object);
				// endTime is the start time plus the upgrade duration. For example, time 1000 and
				// duration 300 give 1300, which is stored as the camp's endTime and read back by
				// completeUpgrading when pricing a speed-up.
				double endTime = ( time + ((int) (global::haxe.lang.Runtime.getField_f(upgrade, "duration", 344854356, true)) ) );
				campState = new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"researching"}, new int[]{99632527, 790726024}, new double[]{time, endTime});
				this.context.mapStorage.setMapItemState(camp, campState);
			}
			
		}
		
		
		/// <summary>
		/// Shared end of finish, speed-up and abort. The item must be in "upgrade" and the camp in
		/// "researching", or it throws before changing anything.
		/// </summary>
		public virtual void completeUpgrading(string id, object item, double time, object upgrade, bool success, bool speedUp, global::haxe.lang.Function callback) {
			if (!string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "stateId", 912399436, true)), "upgrade")) {
				throw global::haxe.lang.HaxeException.wrap("Неверное состояние юнита для ускорения улучшения");
			}
			
			// The camp is not null-checked here; the start of a timed upgrade required it to
			// exist.
			object camp = this.context.modules.map.getTrainingCamp();
			if (!string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(camp, "state", 67859985, true), "stateId", 912399436, true)), "researching")) {
				throw global::haxe.lang.HaxeException.wrap("Для завершения/отмены улучшения юнитов/способностей, академия должна быть в состоянии researching");
			}
			
			// success adds one level and an abort keeps it. For example, from stored level 2,
			// finish or speed-up gives 3 and abort gives 2.
			int newLevel = ( ((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) ) + ((success) ? (1) : (0)) );
			if (speedUp) {
				// The speed-up price is exchangeTime of the seconds left, truncated to int, with
				// the full duration. For example, endTime 1300 at time 1100 prices 200 of 300
				// seconds.
				int price = this.context.modules.resourceExchange.exchangeTime(((int) (( global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(camp, "state", 67859985, true), "endTime", 790726024, true) - time )) ), ((int) (global::haxe.lang.Runtime.getField_f(upgrade, "duration", 344854356, true)) ), "upgrades");
				this.context.modules.player.spendResources(global::haxe.root._DynamicObject.DynamicObject_Impl_.make("real", ((object) (price) )), ResourceChangeReason.ResearchSpeedup(id, newLevel), null, null);
			}
			
			if (success) {
				this.context.modules.player.addExp(((int) (global::haxe.lang.Runtime.getField_f(upgrade, "exp", 5049501, true)) ), ResourceChangeReason.ResearchComplete(id, newLevel));
			}
			
			// The item returns to "idle" with newLevel before the camp is reset. The callback
			// receives this record in every completion case.
			callback.__hx_invoke1_o(0.0, new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"idle"}, new int[]{1919096196}, new double[]{newLevel}));
			// The camp goes back to "idle" with endTime 0, so the next timed upgrade can start.
			this.context.mapStorage.setMapItemState(camp, new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"idle"}, new int[]{99632527, 790726024}, new double[]{time, 0.0}));
			// The ResearchComplete event is pushed only for a finish or a speed-up, never for an
			// abort.
			if (success) {
				this.context.commandEvents.events.push(evtedor.Event.ResearchComplete);
			}
			
		}
		
		
		/// <summary>
		/// Only context can be set by hash here; any other field, queries included, goes to the
		/// base HxObject.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			if (( hash == 427267567 )) {
				this.context = ((Context) (value) );
				return value;
			}
			
			return base.__hx_setField(field, hash, value, handleProperties);
		}
		
		
		/// <summary>
		/// Each method lookup returns a new Closure bound to this instance. Names not listed, such
		/// as the cost getters and queries, fall through to the base.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 962329824:
					return new global::haxe.lang.Closure(this, "completeUpgrading", 962329824);
				case 1423808602:
					return new global::haxe.lang.Closure(this, "startUpgrade", 1423808602);
				case 464824204:
					return new global::haxe.lang.Closure(this, "checkSimultaneouslyUpgrade", 464824204);
				case 523614079:
					return new global::haxe.lang.Closure(this, "abortUpgradeMine", 523614079);
				case 1027270317:
					return new global::haxe.lang.Closure(this, "speedUpUpgradeMine", 1027270317);
				case 576688060:
					return new global::haxe.lang.Closure(this, "finishUpgradeMine", 576688060);
				case 1317790220:
					return new global::haxe.lang.Closure(this, "saveMineUpgrade", 1317790220);
				case 1959741453:
					return new global::haxe.lang.Closure(this, "startUpgradeMine", 1959741453);
				case 612578160:
					return new global::haxe.lang.Closure(this, "abortUpgradeUnit", 612578160);
				case 1116234398:
					return new global::haxe.lang.Closure(this, "speedUpUpgradeUnit", 1116234398);
				case 665652141:
					return new global::haxe.lang.Closure(this, "finishUpgradeUnit", 665652141);
				case 2048705534:
					return new global::haxe.lang.Closure(this, "startUpgradeUnit", 2048705534);
				case 1694283682:
					return new global::haxe.lang.Closure(this, "abortUpgradeAction", 1694283682);
				case 1913556560:
					return new global::haxe.lang.Closure(this, "speedUpUpgradeAction", 1913556560);
				case 1752881439:
					return new global::haxe.lang.Closure(this, "finishUpgradeAction", 1752881439);
				case 8783792:
					return new global::haxe.lang.Closure(this, "startUpgradeAction", 8783792);
				case 10270954:
					return new global::haxe.lang.Closure(this, "getUnitLevel", 10270954);
				case 427267567:
					return this.context;
				default:
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
			}
			
		}
		
		
		/// <summary>
		/// Converts each dynamic argument to the parameter type in order. The void methods end with
		/// null, and getUnitLevel returns its level.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 962329824:
					this.completeUpgrading(global::haxe.lang.Runtime.toString(dynargs.__get(0)), dynargs.__get(1), global::haxe.lang.Runtime.toDouble(dynargs.__get(2)), dynargs.__get(3), global::haxe.lang.Runtime.toBool(dynargs.__get(4)), global::haxe.lang.Runtime.toBool(dynargs.__get(5)), ((global::haxe.lang.Function) (dynargs.__get(6)) ));
					break;
				case 1423808602:
					this.startUpgrade(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)), dynargs.__get(2), global::haxe.lang.Runtime.toInt(dynargs.__get(3)), global::haxe.lang.Runtime.toBool(dynargs.__get(4)), global::haxe.lang.Runtime.toBool(dynargs.__get(5)), ((global::haxe.lang.Function) (dynargs.__get(6)) ));
					break;
				case 464824204:
					this.checkSimultaneouslyUpgrade(dynargs.__get(0));
					break;
				case 523614079:
					this.abortUpgradeMine(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
					break;
				case 1027270317:
					this.speedUpUpgradeMine(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
					break;
				case 576688060:
					this.finishUpgradeMine(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
					break;
				case 1317790220:
					this.saveMineUpgrade(global::haxe.lang.Runtime.toString(dynargs.__get(0)), dynargs.__get(1));
					break;
				case 1959741453:
					this.startUpgradeMine(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toBool(dynargs.__get(2)), global::haxe.lang.Runtime.toBool(dynargs.__get(3)));
					break;
				case 612578160:
					this.abortUpgradeUnit(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
					break;
				case 1116234398:
					this.speedUpUpgradeUnit(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
					break;
				case 665652141:
					this.finishUpgradeUnit(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
					break;
				case 2048705534:
					this.startUpgradeUnit(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toBool(dynargs.__get(2)), global::haxe.lang.Runtime.toBool(dynargs.__get(3)));
					break;
				case 1694283682:
					this.abortUpgradeAction(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
					break;
				case 1913556560:
					this.speedUpUpgradeAction(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
					break;
				case 1752881439:
					this.finishUpgradeAction(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
					break;
				case 8783792:
					this.startUpgradeAction(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toBool(dynargs.__get(2)), global::haxe.lang.Runtime.toBool(dynargs.__get(3)));
					break;
				case 10270954:
					return this.getUnitLevel(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
				default:
					return base.__hx_invokeField(field, hash, dynargs);
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Lists only "context" among this class's own fields before adding the base fields.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
	}
}
