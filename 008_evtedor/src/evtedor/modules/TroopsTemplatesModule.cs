/*
 * Manages troop templates kept under self.troopsTemplates in a DataStorage, and decides which
 * template slots are open. Availability reads restriction definitions from DefStorage at
 * troopsTemplates.restriction and troopsTemplates.slots.<slotId>.restriction. It can shift their
 * headquarters requirement to model a different headquarters level, then passes them to
 * RestrictionsModule.areRestrictionsMet. Methods without a level argument read the stored level
 * from self.levels.headquarters, defaulting to 0, and delegate to their ByHeadquarterLevel
 * variants. saveTemplate checks slot availability before writing, and the hero-removal methods
 * delete heroId entries from saved squads.
 */
using System;

namespace evtedor.modules {
	/// <summary>
	/// Holds only its three collaborators; all template data lives in storage.data, and every
	/// method reads it again from there.
	/// </summary>
	public class TroopsTemplatesModule : haxe.lang.HxObject {
		/// <summary>
		/// Builds an instance with defs, storage and restrictionsModule left null; every method
		/// below dereferences them, so they must be set before use, for example through
		/// __hx_setField.
		/// </summary>
		public TroopsTemplatesModule(global::haxe.lang.EmptyObject empty) {
		}
		
		public TroopsTemplatesModule(global::evtedor.core.DefStorage defs, global::evtedor.core.DataStorage storage, global::evtedor.modules.RestrictionsModule restrictionsModule) {
			global::evtedor.modules.TroopsTemplatesModule.__hx_ctor_rambo_modules_TroopsTemplatesModule(this, defs, storage, restrictionsModule);
		}
		
		/// <summary>
		/// Stores the three collaborators as given, without null checks.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_TroopsTemplatesModule(global::evtedor.modules.TroopsTemplatesModule __hx_this, global::evtedor.core.DefStorage defs, global::evtedor.core.DataStorage storage, global::evtedor.modules.RestrictionsModule restrictionsModule) {
			__hx_this.defs = defs;
			__hx_this.storage = storage;
			__hx_this.restrictionsModule = restrictionsModule;
		}
		
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.modules.RestrictionsModule restrictionsModule;
		
		/// <summary>
		/// Writes template into slot slotId; throws a wrapped HaxeException when
		/// isSlotAvailable(slotId) is false, before anything is written.
		/// </summary>
		public virtual void saveTemplate(string slotId, global::evtedor.TroopBuffer template) {
			if (! this.isSlotAvailable(slotId)) {
				throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Troop template slot ", ((string) (slotId) )), " is not available"));
			}
			object sData = ((object) (global::haxe.lang.Runtime.getField(((object) (this.storage.data) ), "self", 1280347020, true)) );
			object sCurrentTemplates = ( sData != null ) ? global::haxe.lang.Runtime.getField(sData, "troopsTemplates", 1793287960, true) : null;
			// Creates an empty troopsTemplates object the first time any template is saved, so the
			// slot path written below has a parent.
			if (sCurrentTemplates == null) {
				this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "troopsTemplates"}), ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) ));
			}
			// Reads the path again because the _set above may have just created troopsTemplates.
			object sData1 = ((object) (global::haxe.lang.Runtime.getField(((object) (this.storage.data) ), "self", 1280347020, true)) );
			object sTemplates = ( sData1 != null ) ? global::haxe.lang.Runtime.getField(sData1, "troopsTemplates", 1793287960, true) : null;
			object sTemplate = ( sTemplates != null ) ? global::haxe.root.Reflect.field(sTemplates, slotId) : null;
			// A new slot gets an object whose single field squads is an empty object, which the
			// per-squad writes below fill in; an existing slot keeps what it has stored.
			if (sTemplate == null) {
				object squads = null;
				object smallObj = ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) );
				squads = ((object) (new global::haxe.lang.DynamicObject(new int[]{1492251769}, new object[]{smallObj}, new int[]{}, new double[]{})) );
				this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "troopsTemplates", slotId}), ((object) (squads) ));
			}
			object iterator = ((object) (template.iterator()) );
			
			// Each squad in the buffer replaces its entry at squads.<squadId>, keyed by the id as
			// a string, so squad 3 becomes key "3"; stored squads whose ids are not in the buffer
			// stay as they are.
			while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(iterator, "hasNext", 407283053, ((object[]) (null) )))) {
				global::evtedor.SquadBuffer squad = ((global::evtedor.SquadBuffer) (global::haxe.lang.Runtime.callField(iterator, "next", 1224901875, ((object[]) (null) ))) );
				int squadId = ((int) (squad.squadId) );
				// Resetting the entry to an empty object first drops any old unitDefId or heroId,
				// so a squad saved without a hero ends up with no heroId field.
				this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "troopsTemplates", slotId, "squads", global::haxe.root.Std.@string(((object) (squadId) ))}), ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) ));
				string unitDefId = squad.unitDefId;
				object heroId = ((object) (squad.heroId) );
				// Null values are skipped rather than written, leaving the key absent from the
				// squad entry.
				if (! global::haxe.lang.Runtime.eq(((object) (unitDefId) ), ((object) (default(object)) ))) {
					this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "troopsTemplates", slotId, "squads", global::haxe.root.Std.@string(((object) (squadId) )), "unitDefId"}), ((string) (unitDefId) ));
				}
				if (! global::haxe.lang.Runtime.eq(((object) (heroId) ), ((object) (default(object)) ))) {
					this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "troopsTemplates", slotId, "squads", global::haxe.root.Std.@string(((object) (squadId) )), "heroId"}), ((object) (heroId) ));
				}
			}
		}
		
		
		/// <summary>
		/// Returns restrictions whose headquarters requirement is adjusted for headquarterLevel
		/// instead of the stored level. When the two levels match, the same originalRestrictions
		/// object comes back untouched. Otherwise the result of CopyObject.copyObjectDynamic is
		/// edited and returned.
		/// </summary>
		public virtual object overrideRestrictions(object originalRestrictions, int headquarterLevel) {
			object sData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object levels = ( sData != null ) ? global::haxe.lang.Runtime.getField(sData, "levels", 609205871, true) : null;
			object hqLevel = ( levels != null ) ? global::haxe.root.Reflect.field(levels, "headquarters") : null;
			// A missing self, levels or headquarters value counts as level 0.
			int currentHeadquarterLevel = ( hqLevel != null ) ? global::haxe.lang.Runtime.toInt(hqLevel) : 0;
			if (headquarterLevel == currentHeadquarterLevel) {
				return originalRestrictions;
			}
			object overridedRestrictions = ((object) (global::evtedor.core.CopyObject.copyObjectDynamic(((object) (originalRestrictions) ))) );
			object mapItems = ((object) (global::haxe.lang.Runtime.getField(((object) (overridedRestrictions) ), "mapItems", 961485764, true)) );
			// Only mapItems is adjusted, and if it is absent the result is returned unchanged. The
			// helper is invoked once, with the mapItems object itself as its argument, not once
			// per entry.
			if (! global::haxe.lang.Runtime.eq(((object) (mapItems) ), ((object) (default(object)) ))) {
				new global::evtedor.modules.TroopsTemplatesModule_overrideRestrictions_47__Fun(headquarterLevel, currentHeadquarterLevel).__hx_invoke1_o(0.0, mapItems);
			}
			return ((object) (overridedRestrictions) );
		}
		
		
		/// <summary>
		/// Returns true when defs hold no troopsTemplates.restriction. Otherwise
		/// overrideRestrictions shifts that restriction to headquarterLevel, and areRestrictionsMet
		/// decides.
		/// </summary>
		public virtual bool isTroopsTemplatesAvailableByHeadquarterLevel(int headquarterLevel) {
			object restriction = null;
			object defsRestriction = ((object) (this.defs._get(new global::haxe.root.Array<object>(new object[]{"troopsTemplates", "restriction"}))) );
			if (! global::haxe.lang.Runtime.eq(((object) (defsRestriction) ), ((object) (default(object)) ))) {
				restriction = ((object) (defsRestriction) );
			}
			else {
				return true;
			}
			restriction = ((object) (this.overrideRestrictions(((object) (restriction) ), ((int) (headquarterLevel) ))) );
			return ((bool) (this.restrictionsModule.areRestrictionsMet(((object) (restriction) ))) );
		}
		
		
		/// <summary>
		/// Runs the same check at the stored headquarters level, which is 0 when none is recorded.
		/// </summary>
		public virtual bool isTroopsTemplatesAvailable() {
			object sData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object levels = ( sData != null ) ? global::haxe.lang.Runtime.getField(sData, "levels", 609205871, true) : null;
			object hqLevel = ( levels != null ) ? global::haxe.root.Reflect.field(levels, "headquarters") : null;
			int currentHeadquarterLevel = ( hqLevel != null ) ? global::haxe.lang.Runtime.toInt(hqLevel) : 0;
			return ((bool) (this.isTroopsTemplatesAvailableByHeadquarterLevel(((int) (currentHeadquarterLevel) ))) );
		}
		
		
		/// <summary>
		/// The feature-wide check must pass first. After that, a slot with no restriction in defs
		/// is available, and one with a restriction is judged the same way as the feature check.
		/// </summary>
		public virtual bool isSlotAvailableByHeadquarterLevel(string slotId, int headquarterLevel) {
			if (! this.isTroopsTemplatesAvailableByHeadquarterLevel(((int) (headquarterLevel) ))) {
				return false;
			}
			object restriction = null;
			
			object defsRestriction = ((object) (this.defs._get(new global::haxe.root.Array<object>(new object[]{"troopsTemplates", "slots", slotId, "restriction"}))) );
			if (! global::haxe.lang.Runtime.eq(((object) (defsRestriction) ), ((object) (default(object)) ))) {
				restriction = ((object) (defsRestriction) );
			}
			else {
				return true;
			}
			restriction = ((object) (this.overrideRestrictions(((object) (restriction) ), ((int) (headquarterLevel) ))) );
			return ((bool) (this.restrictionsModule.areRestrictionsMet(((object) (restriction) ))) );
		}
		
		
		public virtual bool isSlotAvailable(string slotId) {
			object sData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object levels = ( sData != null ) ? global::haxe.lang.Runtime.getField(sData, "levels", 609205871, true) : null;
			object hqLevel = ( levels != null ) ? global::haxe.root.Reflect.field(levels, "headquarters") : null;
			int currentHeadquarterLevel = ( hqLevel != null ) ? global::haxe.lang.Runtime.toInt(hqLevel) : 0;
			return ((bool) (this.isSlotAvailableByHeadquarterLevel(((string) (slotId) ), ((int) (currentHeadquarterLevel) ))) );
		}
		
		
		/// <summary>
		/// Counts the slot ids under troopsTemplates.slots in defs, in orderedKeys order, that pass
		/// isSlotAvailableByHeadquarterLevel, and returns 0 at once when the feature is
		/// unavailable. For example, with slots a, b and c where only c has an unmet restriction,
		/// the result is 2.
		/// </summary>
		public virtual int getAvailableSlotsCountByHeadquarterLevel(int headquarterLevel) {
			if (! this.isTroopsTemplatesAvailableByHeadquarterLevel(((int) (headquarterLevel) ))) {
				return 0;
			}
			int result = 0;
			object sSlots = ((object) (this.defs._get(new global::haxe.root.Array<object>(new object[]{"troopsTemplates", "slots"}))) );
			global::haxe.root.Array<object> sSlotsIds = ((global::haxe.root.Array<object>) (global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(((object) (sSlots) ))) );
			{
				int index = 0;
				int count = sSlotsIds.length;
				while (( index < count )) {
					int i = index++;
					// Each call runs the feature-wide check again before the slot's own
					// restriction.
					if (! this.isSlotAvailableByHeadquarterLevel(((string) (global::haxe.lang.Runtime.toString(((object) (sSlotsIds.__get(i)) ))) ), ((int) (headquarterLevel) ))) {
						continue;
					}
					result++;
				}
			}
			return ((int) (result) );
		}
		
		
		public virtual int getAvailableSlotsCount() {
			object sData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object levels = ( sData != null ) ? global::haxe.lang.Runtime.getField(sData, "levels", 609205871, true) : null;
			object hqLevel = ( levels != null ) ? global::haxe.root.Reflect.field(levels, "headquarters") : null;
			int currentHeadquarterLevel = ( hqLevel != null ) ? global::haxe.lang.Runtime.toInt(hqLevel) : 0;
			return ((int) (this.getAvailableSlotsCountByHeadquarterLevel(((int) (currentHeadquarterLevel) ))) );
		}
		
		
		/// <summary>
		/// Strips heroId from every squad in every saved template whose heroId equals the argument;
		/// returns without change when no templates are stored.
		/// </summary>
		public virtual void removeHeroFromTemplates(int heroId) {
			object sData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object userTemplates = ( sData != null ) ? global::haxe.lang.Runtime.getField(sData, "troopsTemplates", 1793287960, true) : null;
			object templates = ((object) (userTemplates) );
			if (global::haxe.lang.Runtime.eq(((object) (templates) ), ((object) (default(object)) ))) {
				return;
			}
			global::haxe.root.Array<object> templatesIds = ((global::haxe.root.Array<object>) (global::haxe.root.Reflect.fields(((object) (templates) ))) );
			{
				int index = 0;
				int count = templatesIds.length;
				while (( index < count )) {
					int i = index++;
					// Templates are handled one at a time, so an exception from one stops the ones
					// after it.
					this.removeHeroFromTemplate(((int) (heroId) ), ((string) (global::haxe.lang.Runtime.toString(((object) (templatesIds.__get(i)) ))) ));
				}
			}
		}
		
		
		/// <summary>
		/// Deletes heroId from each squad of templateId whose stored heroId equals heroId, leaving
		/// the squad and its unitDefId in place. Throws a wrapped HaxeException when the template,
		/// or any squad listed in it, is null.
		/// </summary>
		public virtual void removeHeroFromTemplate(int heroId, string templateId) {
			object sData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
			object userTemplates = ( sData != null ) ? global::haxe.lang.Runtime.getField(sData, "troopsTemplates", 1793287960, true) : null;
			object template = ( userTemplates != null ) ? global::haxe.root.Reflect.field(userTemplates, templateId) : null;
			object checkedTemplate = default(object);
			if (global::haxe.lang.Runtime.eq(((object) (template) ), ((object) (default(object)) ))) {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TroopsTemplatesModule.hx:122: characters 24-76)");
			}
			else {
				checkedTemplate = ((object) (template) );
			}
			// Squad keys are collected once before the loop, and each squad is then looked up
			// again through storage.data on its own pass.
			global::haxe.root.Array<object> squadsIds = ((global::haxe.root.Array<object>) (global::haxe.root.Reflect.fields(((object) (global::haxe.lang.Runtime.getField(((object) (checkedTemplate) ), "squads", 1492251769, true)) ))) );
			int index = 0;
			while (( index < squadsIds.length )) {
				string squadKey = global::haxe.lang.Runtime.toString(((object) (squadsIds.__get(index)) ));
				index++;
				object sData1 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object userTemplates1 = ( sData1 != null ) ? global::haxe.lang.Runtime.getField(sData1, "troopsTemplates", 1793287960, true) : null;
				object template1 = ( userTemplates1 != null ) ? global::haxe.root.Reflect.field(userTemplates1, templateId) : null;
				object squads = ( template1 != null ) ? global::haxe.lang.Runtime.getField(template1, "squads", 1492251769, true) : null;
				object squad = ( squads != null ) ? global::haxe.root.Reflect.field(squads, squadKey) : null;
				object checkedSquad = default(object);
				if (global::haxe.lang.Runtime.eq(((object) (squad) ), ((object) (default(object)) ))) {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TroopsTemplatesModule.hx:124: characters 33-101)");
				}
				else {
					checkedSquad = ((object) (squad) );
				}
				// Compared with Runtime.eq against the boxed int, so a squad without a heroId does
				// not match and is left alone.
				if (global::haxe.lang.Runtime.eq(global::haxe.lang.Runtime.getField(checkedSquad, "heroId", 138734197, true), ((object) (heroId) ))) {
					this.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "troopsTemplates", templateId, "squads", squadKey, "heroId"}));
				}
			}
		}
		
		
		/// <summary>
		/// Sets one of the three collaborator fields by its field-name hash for dynamic access; any
		/// other hash falls through to the base class.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			unchecked {
				#pragma warning disable 164
				switch (hash) {
					case 45902579:
					{
						this.restrictionsModule = ((global::evtedor.modules.RestrictionsModule) (value) );
						return value;
					}
					
					
					case 1151917883:
					{
						this.storage = ((global::evtedor.core.DataStorage) (value) );
						return value;
					}
					
					
					case 1114002190:
					{
						this.defs = ((global::evtedor.core.DefStorage) (value) );
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
					
				}
				#pragma warning restore 164
			}
		}
		
		
		/// <summary>
		/// Reads by hash for dynamic access: the three fields return their values, each method name
		/// returns a Closure bound to this instance with that name and hash, and unknown hashes go
		/// to the base class.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				#pragma warning disable 164
				switch (hash) {
					case 45902579:
					{
						return this.restrictionsModule;
					}
					
					
					case 1151917883:
					{
						return this.storage;
					}
					
					
					case 1114002190:
					{
						return this.defs;
					}
					
					
					case 1110218562:
					{
						return new global::haxe.lang.Closure(this, "removeHeroFromTemplate", 1110218562);
					}
					
					
					case 618119921:
					{
						return new global::haxe.lang.Closure(this, "removeHeroFromTemplates", 618119921);
					}
					
					
					case 1182262285:
					{
						return new global::haxe.lang.Closure(this, "getAvailableSlotsCount", 1182262285);
					}
					
					
					case 781043260:
					{
						return new global::haxe.lang.Closure(this, "getAvailableSlotsCountByHeadquarterLevel", 781043260);
					}
					
					
					case 79754657:
					{
						return new global::haxe.lang.Closure(this, "isSlotAvailable", 79754657);
					}
					
					
					case 2097073360:
					{
						return new global::haxe.lang.Closure(this, "isSlotAvailableByHeadquarterLevel", 2097073360);
					}
					
					
					case 37909915:
					{
						return new global::haxe.lang.Closure(this, "isTroopsTemplatesAvailable", 37909915);
					}
					
					
					case 1519506250:
					{
						return new global::haxe.lang.Closure(this, "isTroopsTemplatesAvailableByHeadquarterLevel", 1519506250);
					}
					
					
					case 892455763:
					{
						return new global::haxe.lang.Closure(this, "overrideRestrictions", 892455763);
					}
					
					
					case 1053832343:
					{
						return new global::haxe.lang.Closure(this, "saveTemplate", 1053832343);
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				#pragma warning restore 164
			}
		}
		
		
		/// <summary>
		/// Calls a method by hash, converting dynargs to the parameter types with Runtime.toInt and
		/// Runtime.toString; dynargs must hold at least as many entries as the method takes. Void
		/// methods break out of the switch, so the call returns null.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
			unchecked {
				#pragma warning disable 164
				switch (hash) {
					case 1110218562:
					{
						this.removeHeroFromTemplate(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
						break;
					}
					
					
					case 618119921:
					{
						this.removeHeroFromTemplates(global::haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					}
					
					
					case 1182262285:
					{
						return this.getAvailableSlotsCount();
					}
					
					
					case 781043260:
					{
						return this.getAvailableSlotsCountByHeadquarterLevel(global::haxe.lang.Runtime.toInt(dynargs[0]));
					}
					
					
					case 79754657:
					{
						return this.isSlotAvailable(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 2097073360:
					{
						return this.isSlotAvailableByHeadquarterLevel(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
					}
					
					
					case 37909915:
					{
						return this.isTroopsTemplatesAvailable();
					}
					
					
					case 1519506250:
					{
						return this.isTroopsTemplatesAvailableByHeadquarterLevel(global::haxe.lang.Runtime.toInt(dynargs[0]));
					}
					
					
					case 892455763:
					{
						return this.overrideRestrictions(((object) (dynargs[0]) ), global::haxe.lang.Runtime.toInt(dynargs[1]));
					}
					
					
					case 1053832343:
					{
						this.saveTemplate(global::haxe.lang.Runtime.toString(dynargs[0]), ((global::evtedor.TroopBuffer) (dynargs[1]) ));
						break;
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				#pragma warning restore 164
			}
			return default(object);
		}
		
		
		/// <summary>
		/// Adds the three field names, then lets the base class append its own after them.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			baseArr.push("restrictionsModule");
			baseArr.push("storage");
			baseArr.push("defs");
			{
				base.__hx_getFields(baseArr);
			}
		}
		
	}
}


namespace evtedor.modules {
	/// <summary>
	/// A one-argument function object that shifts an object's headquarters value by the gap between
	/// a requested and the stored headquarters level.
	/// </summary>
	public class TroopsTemplatesModule_overrideRestrictions_47__Fun : haxe.lang.Function {
		public TroopsTemplatesModule_overrideRestrictions_47__Fun(int headquarterLevel, int currentHeadquarterLevel)
			: base(1, 0) {
			this.headquarterLevel = headquarterLevel;
			this.currentHeadquarterLevel = currentHeadquarterLevel;
		}
		
		
		/// <summary>
		/// A number may arrive in __fn_float1 instead; the undefined marker in __fn_dyn1 selects
		/// that numeric argument.
		/// </summary>
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object mapItem = ((object) (((__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) ))) );
			// An object without a headquarters field is left unchanged.
			if (! global::haxe.root.Reflect.hasField(((object) (mapItem) ), "headquarters")) {
				return default(object);
			}
			object hqLevel = ((object) (global::haxe.root.Reflect.field(((object) (mapItem) ), "headquarters")) );
			// Subtracts the gap, so a higher requested level lowers the requirement: required 5,
			// requested 7, stored 4 gives 5 - 3 = 2. Requested 2 with stored 4 gives 5 + 2 = 7.
			hqLevel = global::haxe.lang.Runtime.toInt(hqLevel) - ( this.headquarterLevel - this.currentHeadquarterLevel );
			// The result is clamped at 0: required 2, requested 9, stored 1 gives -6, which is
			// stored as 0.
			if (global::haxe.lang.Runtime.toInt(hqLevel) < 0) {
				hqLevel = ((object) (0) );
			}
			global::haxe.root.Reflect.setField(((object) (mapItem) ), "headquarters", ((object) (hqLevel) ));
			return default(object);
		}
		
		
		/// <summary>
		/// The level being modelled, passed in by overrideRestrictions.
		/// </summary>
		public int headquarterLevel;
		
		/// <summary>
		/// The stored level read by overrideRestrictions, 0 when none was recorded.
		/// </summary>
		public int currentHeadquarterLevel;
		
	}
}
