/*
 * Starts tutorial stages in response to game events. The constructor subscribes onHeroChanged to
 * both the hero-added and hero-fuse-changed event lists, and subscribes tryStartClanWarTutor1 to
 * clan hero-boost consumable additions; the itemX methods receive map changes as an
 * IMapChangeListener. Each handler reads definitions through context.defs._get and player data
 * from context.storage.data, and queues stages with setTutorStage at atBottomOfQueue when its
 * conditions hold. The single context field is the only state and must be set before any handler
 * runs. The __hx_ overrides expose the same methods and field to dynamic access by name hash.
 */
namespace evtedor.modules.tutorial {
	public class TutorialListener : haxe.lang.HxObject, haxe.lang.IHxObject, IMapChangeListener {
		
		/// <summary>
		/// Leaves context null; it has to be assigned, for example through __hx_setField, before
		/// any handler is called, because every handler dereferences it.
		/// </summary>
		public TutorialListener(haxe.lang.EmptyObject empty) {
		}
		
		public TutorialListener(Context ctx) {
			TutorialListener.__hx_ctor_rambo_modules_tutorial_TutorialListener(this, ctx);
		}
		
		
		/// <summary>
		/// context is stored first because the subscriptions below read context.modules. Each
		/// Closure pairs a method name with the hash that __hx_invokeField switches on, so the
		/// event lists call back into this instance. onHeroChanged is pushed onto two lists, so
		/// either event runs the same checks.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_tutorial_TutorialListener(evtedor.modules.tutorial.TutorialListener __hx_this, Context ctx) {
			__hx_this.context = ctx;
			__hx_this.context.modules.heroes.heroAdded.push(new haxe.lang.Closure(__hx_this, "onHeroChanged", 1898254651));
			__hx_this.context.modules.heroFuse.heroFuseChanged.push(new haxe.lang.Closure(__hx_this, "onHeroChanged", 1898254651));
			__hx_this.context.modules.clan.clanHeroBoostConsumableAdded.push(new haxe.lang.Closure(__hx_this, "tryStartClanWarTutor1", 1717569190));
		}
		
		
		/// <summary>
		/// The only state held; __hx_getField and __hx_setField reach it under hash 427267567.
		/// </summary>
		public Context context;
		
		/// <summary>
		/// Queues clanWar1 when the amount passed with the event meets the clan war blueprint's
		/// requirement for that consumable. For example, with requiredConsumables {x: 5}, amount 5
		/// queues the stage, amount 4 does not, and an id that is not listed never does.
		/// </summary>
		public virtual void tryStartClanWarTutor1(string consumableId, int amount) {
			haxe.root.Reflect.field(this.context.defs._get(new haxe.root.Array<object>(new object[]{"tutorial"})), "clanWar1");
			object clanWarBp = this.context.defs._get(new haxe.root.Array<object>(new object[]{"craftBlueprints", "clanwarblueprint"}));
			if (clanWarBp != null) {
			}
			 else {
				// A missing blueprint definition throws, and the exception propagates out of the
				// event callback.
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/tutorial/TutorialListener.hx:26: characters 28-89)");
			}
			
			// hasField is checked first, so an id that is not listed short-circuits before its
			// requirement is converted to an int.
			if (haxe.root.Reflect.hasField(haxe.lang.Runtime.getField(clanWarBp, "requiredConsumables", 2031107921, true), consumableId) && amount >= ((int) (haxe.lang.Runtime.toInt(haxe.root.Reflect.field(haxe.lang.Runtime.getField(clanWarBp, "requiredConsumables", 2031107921, true), consumableId)))) ) {
				this.context.modules.tutorial.setTutorStage("clanWar1", evtedor.modules.TutorialPriority.atBottomOfQueue);
			}
			
		}
		
		
		/// <summary>
		/// Queues skills0 when the hero has a free skill slot and the player can afford one. If the
		/// hero has a free slot but too few bucks, the method returns early and
		/// tryRegisterHeroFiltersTutor is skipped. Example: with a cost of 100 and 80 bucks owned,
		/// nothing happens. With no free slot, only tryRegisterHeroFiltersTutor runs.
		/// </summary>
		public virtual void onHeroChanged(object hero) {
			if (this.heroHasEmptySkillSlots(hero)) {
				// Each step of self.player.resources.bucks is null-checked, so a missing level
				// anywhere counts as 0 bucks and fails the price check.
				object selfData = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object player = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "player", 934865761, true) : null;
				object resources = ( player != null ) ? haxe.lang.Runtime.getField(player, "resources", 967890917, true) : null;
				object bucks = ( resources != null ) ? haxe.root.Reflect.field(resources, "bucks") : null;
				int ownedBucks = ( bucks != null ) ? ((int) (haxe.lang.Runtime.toInt(bucks)) ) : 0;
				if (ownedBucks < ((int) (haxe.lang.Runtime.toInt(haxe.root.Reflect.field(this.context.defs._get(new haxe.root.Array<object>(new object[]{"skillSlotsSettings", "skillSlotCost"})), "bucks")))) ) {
					return;
				}
				
				this.context.modules.tutorial.setTutorStage("skills0", evtedor.modules.TutorialPriority.atBottomOfQueue);
			}
			
			this.context.modules.tutorial.tryRegisterHeroFiltersTutor();
		}
		
		
		/// <summary>
		/// Compares the slot count allowed at the hero's fusion level with the length of its
		/// skillSlots array. Example: if heroFuses[2].skillSlots is 3, a hero with fusionCounter 2
		/// and two filled slots returns true, and one with three returns false. A null skillSlots
		/// array counts as zero occupied.
		/// </summary>
		public virtual bool heroHasEmptySkillSlots(object hero) {
			int maxSlotsCount = this.getHeroSlotsCount(((int) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(hero, "fusionCounter", 245947224, true)))) );
			int currentlyOccupiedSlotsCount = default(int);
			if (((haxe.root.Array) (haxe.lang.Runtime.getField(hero, "skillSlots", 1302228324, true)) ) != null) {
				haxe.root.Array tmp = ((haxe.root.Array) (haxe.lang.Runtime.getField(hero, "skillSlots", 1302228324, true)) );
				if (tmp != null) {
				}
				 else {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/tutorial/TutorialListener.hx:46: characters 56-78)");
				}
				
				currentlyOccupiedSlotsCount = tmp.length;
			}
			 else {
				currentlyOccupiedSlotsCount = 0;
			}
			
			// Returns false both when all slots are filled and when the array is longer than the
			// allowed count.
			return (maxSlotsCount - currentlyOccupiedSlotsCount) > 0;
		}
		
		
		/// <summary>
		/// fusionCounter is used directly as the index into the heroFuses definition array, so
		/// counter 0 reads the first entry.
		/// </summary>
		public virtual int getHeroSlotsCount(int heroFusionCounter) {
			return ((int) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(((haxe.root.Array) (this.context.defs._get(new haxe.root.Array<object>(new object[]{"heroFuses"}))) ).__get(heroFusionCounter), "skillSlots", 1302228324, true))) );
		}
		
		
		/// <summary>
		/// itemAdded, itemRemoved and itemMoved have empty bodies; they exist to satisfy
		/// IMapChangeListener.
		/// </summary>
		public virtual void itemAdded(object item) {
		}
		
		
		public virtual void itemRemoved(object item) {
		}
		
		
		public virtual void itemMoved(object item) {
		}
		
		
		/// <summary>
		/// Acts only when the item's previous stateId was "building". The item type comes from
		/// CastTools.defTypeRegistry under the key "MapItemDef." plus defId. For example, defId
		/// "w1" is looked up as "MapItemDef.w1", and the value "WorkshopDef" leads to the craft
		/// tutorial.
		/// </summary>
		public virtual void itemStateChanged(object item, object oldState) {
			if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(oldState, "stateId", 912399436, true)) == "building") {
				if (haxe.lang.Runtime.toString(haxe.root.Reflect.field(evtedor.CastTools.defTypeRegistry, haxe.lang.Runtime.concat("MapItemDef.", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(item, "defId", 1461859584, true))))) == "MercenaryCenterDef") {
					// tryStartBoostTutor does nothing if this cast yields null, so only a non-null
					// mercenary center queues the boost stages.
					this.tryStartBoostTutor(evtedor.CastTools.as_MercenaryCenter(item));
				}
				 else if (haxe.lang.Runtime.toString(haxe.root.Reflect.field(evtedor.CastTools.defTypeRegistry, haxe.lang.Runtime.concat("MapItemDef.", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(item, "defId", 1461859584, true))))) == "WorkshopDef") {
					this.tryStartCraftTutor(evtedor.CastTools.as_Workshop(item));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Level changes are ignored unless the primary owned map is active. The three checks run
		/// in order. A missing mapItems definition throws in handleHeroplaceAppearing, and in that
		/// case handeClansAppearing never runs.
		/// </summary>
		public virtual void itemLevelChanged(object item, int oldLevel) {
			if (!this.context.modules.map.isPrimaryOwnedMap()) {
				return;
			}
			
			this.handleAbilityAppearing(item);
			this.handleHeroplaceAppearing(item);
			this.handeClansAppearing(item);
		}
		
		
		/// <summary>
		/// For CommandPostDef items only, reads the ability that the item's levels entry grants at
		/// its current level. The ability tutorial is tried if the player has no action under that
		/// name or its level is below 1.
		/// </summary>
		public virtual void handleAbilityAppearing(object item) {
			TutorialListener _gthis = this;
			// The type test comes before the definition lookup, so for other item types this
			// method cannot throw on a missing definition.
			if (haxe.lang.Runtime.toString(haxe.root.Reflect.field(evtedor.CastTools.defTypeRegistry, haxe.lang.Runtime.concat("MapItemDef.", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(item, "defId", 1461859584, true))))) != "CommandPostDef") {
				return;
			}
			
			object itemDef = this.context.defs._get(new haxe.root.Array<object>(new object[]{"mapItems", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
			if (itemDef != null) {
			}
			 else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/tutorial/TutorialListener.hx:83: characters 19-64)");
			}
			
			haxe.root.Array cpLevels = ((haxe.root.Array) (haxe.lang.Runtime.getField(evtedor.CastTools.as_CommandPostDef(itemDef), "levels", 609205871, true)) );
			// The levels array is indexed by the item's level after the change, not by oldLevel.
			string actionName = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cpLevels.__get(((int) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(item, "level", 1919096196, true)))) ), "ability", 761356714, true));
			if (actionName != null) {
				bool cmdNotFullyUpgraded = default(bool);
				object selfData = haxe.lang.Runtime.getField(_gthis.context.storage.data, "self", 1280347020, true);
				object actions = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "actions", 1731068925, true) : null;
				object action = ( actions != null ) ? haxe.root.Reflect.field(actions, actionName) : null;
				if (action != null) {
					// Level 0 counts as not yet upgraded; level 1 or higher skips the tutorial.
					cmdNotFullyUpgraded = ((int) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(action, "level", 1919096196, true))) ) < 1;
				}
				 else {
					cmdNotFullyUpgraded = true;
				}
				
				if (cmdNotFullyUpgraded) {
					_gthis.tryStartAbilityTutor(actionName);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Besides queuing boost0, registers the session listener boostReminder0. A null argument
		/// does nothing.
		/// </summary>
		public virtual void tryStartBoostTutor(object mercenaryCenter) {
			if (mercenaryCenter != null) {
				this.context.modules.tutorial.setTutorStage("boost0", evtedor.modules.TutorialPriority.atBottomOfQueue);
				this.context.modules.tutorial.addSessionListener("boostReminder0");
			}
			
		}
		
		
		/// <summary>
		/// Receives the Workshop cast from itemStateChanged despite the parameter name; a null
		/// argument does nothing.
		/// </summary>
		public virtual void tryStartCraftTutor(object mercenaryCenter) {
			if (mercenaryCenter != null) {
				this.context.modules.tutorial.setTutorStage("craft0", evtedor.modules.TutorialPriority.atBottomOfQueue);
			}
			
		}
		
		
		/// <summary>
		/// Scans ReservedTutorId.actionTutors in order and queues only the first unfinished
		/// tutorial whose definition args start with an "action" field equal to actionId; break
		/// stops the scan there. Any listed id without a tutorial definition throws once the scan
		/// reaches it.
		/// </summary>
		public virtual void tryStartAbilityTutor(string actionId) {
			int index = 0;
			haxe.root.Array<string> tutorIds = evtedor.ReservedTutorId.actionTutors;
			while (index < tutorIds.length) {
				string tutorId = haxe.lang.Runtime.toString(tutorIds.__get(index));
				 ++ index;
				object selfData = haxe.lang.Runtime.getField(this.context.modules.tutorial.context.storage.data, "self", 1280347020, true);
				object stagesDone = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "tutorialStagesDone", 961821781, true) : null;
				object stageDone = ( stagesDone != null ) ? haxe.root.Reflect.field(stagesDone, tutorId) : null;
				// A stage counts as done only when its stored value is true; an absent or false
				// entry is still a candidate.
				if (stageDone != null && haxe.lang.Runtime.toBool(stageDone)) {
					continue;
				}
				
				object tmp = this.context.defs._get(new haxe.root.Array<object>(new object[]{"tutorial", tutorId}));
				if (tmp != null) {
				}
				 else {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/tutorial/TutorialListener.hx:109: characters 28-70)");
				}
				
				object tutorialArgs = haxe.lang.Runtime.getField(tmp, "args", 1081380189, true);
				if (tutorialArgs == null) {
					continue;
				}
				
				// Only the first field name of args is checked, so args whose first field is
				// something else are skipped even if they contain an action.
				if (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(tutorialArgs).__get(0)) != "action") {
					continue;
				}
				
				if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(tutorialArgs, "action", 373701558, true)) != actionId) {
					continue;
				}
				
				this.context.modules.tutorial.setTutorStage(tutorId, evtedor.modules.TutorialPriority.atBottomOfQueue);
				break;
			}
			
		}
		
		
		/// <summary>
		/// For headquarters items, queues defenders0 when the current level's mapItemsAmount allows
		/// more than zero heroPlace items. The HQ unit tutorials then start whether or not
		/// heroPlace matched.
		/// </summary>
		public virtual void handleHeroplaceAppearing(object item) {
			object itemDef = this.context.defs._get(new haxe.root.Array<object>(new object[]{"mapItems", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
			if (itemDef != null) {
			}
			 else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/tutorial/TutorialListener.hx:123: characters 23-68)");
			}
			
			if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(itemDef, "type", 1292432058, true)) == "headquarters") {
				object hqAmount = haxe.lang.Runtime.getField(((haxe.root.Array) (haxe.lang.Runtime.getField(evtedor.CastTools.to_HeadquartersDef(itemDef), "levels", 609205871, true)) ).__get(((int) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(item, "level", 1919096196, true)))) ), "mapItemsAmount", 1109118140, true);
				// hasField guards the int conversion, so a level without a heroPlace entry is
				// treated as not allowing any.
				if (haxe.root.Reflect.hasField(hqAmount, "heroPlace") && ((int) (haxe.lang.Runtime.toInt(haxe.root.Reflect.field(hqAmount, "heroPlace"))) ) > 0) {
					this.context.modules.tutorial.setTutorStage("defenders0", evtedor.modules.TutorialPriority.atBottomOfQueue);
				}
				
				this.startHQLevelUnitTutors(((int) (haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(item, "level", 1919096196, true)))) );
			}
			
		}
		
		
		/// <summary>
		/// The dock-slot check comes after the definition lookup, so a missing definition still
		/// throws even when the dock is already taken. For headquarters items, clan1 is queued once
		/// the dock's restriction definition is satisfied.
		/// </summary>
		public virtual void handeClansAppearing(object item) {
			object itemDef = this.context.defs._get(new haxe.root.Array<object>(new object[]{"mapItems", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
			if (itemDef != null) {
			}
			 else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/tutorial/TutorialListener.hx:134: characters 23-68)");
			}
			
			if (this.context.modules.mapStorage.isSlotTaken("dock")) {
				return;
			}
			
			if (haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(itemDef, "type", 1292432058, true)) == "headquarters") {
				object dockDefRestrictions = this.context.defs._get(new haxe.root.Array<object>(new object[]{"mapItems", "dock", "restriction"}));
				if (dockDefRestrictions != null) {
				}
				 else {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/tutorial/TutorialListener.hx:139: characters 49-114)");
				}
				
				// Traces the restriction result; areRestrictionsMet is evaluated again for the
				// decision on the next line.
				haxe.Log.trace.__hx_invoke2_o(0.0, ((object) (this.context.modules.restrictions.areRestrictionsMet(dockDefRestrictions)) ), 0.0, new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"handeClansAppearing", "rambo.modules.tutorial.TutorialListener", "TutorialListener.hx"}, new int[]{1981972957}, new double[]{((double) (140) )}));
				if (this.context.modules.restrictions.areRestrictionsMet(dockDefRestrictions)) {
					this.context.modules.tutorial.setTutorStage("clan1", evtedor.modules.TutorialPriority.atBottomOfQueue);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Unlike tryStartAbilityTutor, this does not stop at the first match: every unfinished
		/// tutorial in unitTutorials whose args start with "unit", and whose unit definition has a
		/// restriction that is currently met, is queued.
		/// </summary>
		public virtual void startHQLevelUnitTutors(int hqLevel) {
			TutorialListener _gthis = this;
			int index = 0;
			haxe.root.Array<string> unitTutorialIds = evtedor.ReservedTutorId.unitTutorials;
			while (index < unitTutorialIds.length) {
				string unitTutorialId = haxe.lang.Runtime.toString(unitTutorialIds.__get(index));
				 ++ index;
				object selfData = haxe.lang.Runtime.getField(this.context.modules.tutorial.context.storage.data, "self", 1280347020, true);
				object stagesDone = ( selfData != null ) ? haxe.lang.Runtime.getField(selfData, "tutorialStagesDone", 961821781, true) : null;
				object stageDone = ( stagesDone != null ) ? haxe.root.Reflect.field(stagesDone, unitTutorialId) : null;
				if (stageDone != null && haxe.lang.Runtime.toBool(stageDone)) {
					continue;
				}
				
				object tmp = this.context.defs._get(new haxe.root.Array<object>(new object[]{"tutorial", unitTutorialId}));
				if (tmp != null) {
				}
				 else {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/tutorial/TutorialListener.hx:151: characters 28-77)");
				}
				
				object tutorialArgs = haxe.lang.Runtime.getField(tmp, "args", 1081380189, true);
				if (tutorialArgs == null) {
					continue;
				}
				
				if (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(tutorialArgs).__get(0)) != "unit") {
					continue;
				}
				
				object unitDef = _gthis.context.defs._get(new haxe.root.Array<object>(new object[]{"units", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(tutorialArgs, "unit", 1302973060, true))}));
				if (unitDef != null) {
				}
				 else {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/tutorial/TutorialListener.hx:156: characters 39-76)");
				}
				
				// A unit definition without a restriction is never queued.
				object restrictions = haxe.lang.Runtime.getField(unitDef, "restriction", 996864012, true);
				if (restrictions != null && _gthis.context.modules.restrictions.areRestrictionsMet(restrictions)) {
					_gthis.context.modules.tutorial.setTutorStage(unitTutorialId, evtedor.modules.TutorialPriority.atBottomOfQueue);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Only the context hash is handled here; every other field goes to the base class.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			int __temp_hash314 = ((int) (hash) );
			if (__temp_hash314 == 427267567) {
				this.context = ((Context) (value) );
				return value;
			}
			else {
				return base.__hx_setField(@field, hash, value, handleProperties);
			}
			
		}
		
		
		/// <summary>
		/// Method hashes return a new Closure bound to this instance, and the context hash returns
		/// the field value; unknown hashes fall through to the base lookup.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1976258714:
				{
					return new haxe.lang.Closure(this, "startHQLevelUnitTutors", 1976258714);
				}
				
				
				case 964554374:
				{
					return new haxe.lang.Closure(this, "handeClansAppearing", 964554374);
				}
				
				
				case 609584872:
				{
					return new haxe.lang.Closure(this, "handleHeroplaceAppearing", 609584872);
				}
				
				
				case 173833587:
				{
					return new haxe.lang.Closure(this, "tryStartAbilityTutor", 173833587);
				}
				
				
				case 1998216957:
				{
					return new haxe.lang.Closure(this, "tryStartCraftTutor", 1998216957);
				}
				
				
				case 2069164442:
				{
					return new haxe.lang.Closure(this, "tryStartBoostTutor", 2069164442);
				}
				
				
				case 1713629739:
				{
					return new haxe.lang.Closure(this, "handleAbilityAppearing", 1713629739);
				}
				
				
				case 698948995:
				{
					return new haxe.lang.Closure(this, "itemLevelChanged", 698948995);
				}
				
				
				case 144021654:
				{
					return new haxe.lang.Closure(this, "itemStateChanged", 144021654);
				}
				
				
				case 206647840:
				{
					return new haxe.lang.Closure(this, "itemMoved", 206647840);
				}
				
				
				case 1359125197:
				{
					return new haxe.lang.Closure(this, "itemRemoved", 1359125197);
				}
				
				
				case 472857261:
				{
					return new haxe.lang.Closure(this, "itemAdded", 472857261);
				}
				
				
				case 145755050:
				{
					return new haxe.lang.Closure(this, "getHeroSlotsCount", 145755050);
				}
				
				
				case 1863204529:
				{
					return new haxe.lang.Closure(this, "heroHasEmptySkillSlots", 1863204529);
				}
				
				
				case 1898254651:
				{
					return new haxe.lang.Closure(this, "onHeroChanged", 1898254651);
				}
				
				
				case 1717569190:
				{
					return new haxe.lang.Closure(this, "tryStartClanWarTutor1", 1717569190);
				}
				
				
				case 427267567:
				{
					return this.context;
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Arguments are converted with Runtime.toInt or toString to the declared types. Void
		/// methods break to the trailing return null, while getHeroSlotsCount and
		/// heroHasEmptySkillSlots return their results directly.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
			switch (hash) {
				case 1976258714:
				{
					this.startHQLevelUnitTutors(((int) (haxe.lang.Runtime.toInt(dynargs[0])) ));
					break;
				}
				
				
				case 964554374:
				{
					this.handeClansAppearing(dynargs[0]);
					break;
				}
				
				
				case 609584872:
				{
					this.handleHeroplaceAppearing(dynargs[0]);
					break;
				}
				
				
				case 173833587:
				{
					this.tryStartAbilityTutor(haxe.lang.Runtime.toString(dynargs[0]));
					break;
				}
				
				
				case 1998216957:
				{
					this.tryStartCraftTutor(dynargs[0]);
					break;
				}
				
				
				case 2069164442:
				{
					this.tryStartBoostTutor(dynargs[0]);
					break;
				}
				
				
				case 1713629739:
				{
					this.handleAbilityAppearing(dynargs[0]);
					break;
				}
				
				
				case 698948995:
				{
					this.itemLevelChanged(dynargs[0], ((int) (haxe.lang.Runtime.toInt(dynargs[1])) ));
					break;
				}
				
				
				case 144021654:
				{
					this.itemStateChanged(dynargs[0], dynargs[1]);
					break;
				}
				
				
				case 206647840:
				{
					this.itemMoved(dynargs[0]);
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
				
				
				case 145755050:
				{
					return this.getHeroSlotsCount(((int) (haxe.lang.Runtime.toInt(dynargs[0])) ));
				}
				
				
				case 1863204529:
				{
					return this.heroHasEmptySkillSlots(dynargs[0]);
				}
				
				
				case 1898254651:
				{
					this.onHeroChanged(dynargs[0]);
					break;
				}
				
				
				case 1717569190:
				{
					this.tryStartClanWarTutor1(haxe.lang.Runtime.toString(dynargs[0]), ((int) (haxe.lang.Runtime.toInt(dynargs[1])) ));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(@field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Adds context before the base class appends its own field names.
		/// </summary>
		public override void __hx_getFields(haxe.root.Array<string> baseArr) {
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
	}
}
