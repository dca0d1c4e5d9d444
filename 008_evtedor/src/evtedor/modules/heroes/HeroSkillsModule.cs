/*
 * Manages hero skill slots: opening a slot by sacrificing heroes, rolling a random slot skill,
 * placing that skill into a slot, and upgrading a slot's level with consumables. It also reads
 * per-effect numbers from skill defs, looked up either by fusion counter or by slot level. All
 * state lives in context.storage under self.heroes.<id> and in context.defs. The module instance
 * holds nothing but the context. Calls must come in order: sacrificeHeroesForSkillSlot ends in
 * getRandomSlotSkill, which writes notAppliedSlotSkill. setSkillIntoSlot requires that pending
 * value and then clears it through clearNotAppliedSlotSkillData. The HaxeObject region maps field
 * hashes to these methods for dynamic access, and two small function classes supply the weight
 * reader and the descending comparator.
 */
using System;

namespace evtedor.modules.heroes
{
	/// <summary>
	/// Its only field is the context. Every method reads and writes through context.storage,
	/// context.defs and context.modules, so two instances built on the same context act on the same
	/// data.
	/// </summary>
	public class HeroSkillsModule : global::haxe.lang.HxObject
	{
		
		/// <summary>
		/// This constructor leaves context unassigned. context must be set, for example through
		/// __hx_setField with the context hash, before any method runs, because every method
		/// dereferences it.
		/// </summary>
		public HeroSkillsModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// Delegates to the static helper, which only stores the context.
		/// </summary>
		public HeroSkillsModule(global::evtedor.Context context)
		{
			global::evtedor.modules.heroes.HeroSkillsModule.__hx_ctor_rambo_modules_heroes_HeroSkillsModule(this, context);
		}
		
		
		/// <summary>
		/// Does no validation, so a null context is accepted here and surfaces only on the first
		/// method that dereferences it.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_heroes_HeroSkillsModule(global::evtedor.modules.heroes.HeroSkillsModule __hx_this, global::evtedor.Context context)
		{
			__hx_this.context = context;
		}
		
		
		/// <summary>
		/// This is the single route to storage, defs and the other modules. Every read of
		/// self.heroes and every _set or _delete goes through it.
		/// </summary>
		public global::evtedor.Context context;
		
		/// <summary>
		/// heroes holds the ids of the victim heroes and heroId is the hero that gains the slot.
		/// time is used for the availability check and for removal. spendReal is handed on to
		/// spendResources. The method validates everything and computes the fuse total before it
		/// spends or removes anything, so a throw during the checks leaves storage untouched.
		/// </summary>
		public virtual void sacrificeHeroesForSkillSlot(int heroId, global::haxe.root.Array heroes, double time, bool spendReal)
		{
			// An empty victim list is rejected before any lookup, so nothing is read, spent or
			// removed.
			if (( heroes.length == 0 ))
			{
				throw global::haxe.lang.HaxeException.wrap("Не выбраны герои для жертвы!");
			}
			
			// Only the target hero's availability at time is checked. Victims only have to exist
			// in storage, which the loop below verifies.
			if (( ! (this.context.modules.heroes.isHeroAvailable(heroId, time)) ))
			{
				throw global::haxe.lang.HaxeException.wrap("Trying to random skill slot of unavailable hero");
			}
			
			// The lookup walks self, then heroes, then the string form of heroId (42 becomes
			// "42"). A missing level at any step yields null, and the else branch then throws.
			object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object heroesData = ( ( self != null ) ? global::haxe.lang.Runtime.getField(self, "heroes", 138740456, true) : null );
			object heroData = ( ( heroesData != null ) ? global::haxe.root.Reflect.@field(heroesData, global::haxe.root.Std.@string(heroId)) : null );
			object hero = null;
			if (( heroData != null ))
			{
				hero = heroData;
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:34: characters 20-67)");
			}
			
			// Each victim contributes its fusionCounter plus one, and that amount doubles when the
			// victim shares the target's defId. For example, a matching victim with counter 2
			// gives (2+1)<<1 = 6, and a non-matching one with counter 0 gives 1, for a total of 7.
			int totalFuse = 0;
			{
				int i = 0;
				while (( i < heroes.length ))
				{
					// The index is advanced right after the id is read, before the lookups that
					// may throw. A duplicated id is simply read and counted again.
					int victimId = global::haxe.lang.Runtime.toInt(heroes.__get(i));
					i++;
					// Storage is re-read for every victim. Nothing is written inside this loop, so
					// every read sees the same data.
					object victimSelf = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
					object victimHeroes = ( ( victimSelf != null ) ? global::haxe.lang.Runtime.getField(victimSelf, "heroes", 138740456, true) : null );
					object victimData = ( ( victimHeroes != null ) ? global::haxe.root.Reflect.@field(victimHeroes, global::haxe.root.Std.@string(victimId)) : null );
					object victim = null;
					if (( victimData != null ))
					{
						victim = victimData;
					}
					else
					{
						// A missing victim throws here, which is still before spendResources and
						// removeHero. The player therefore loses nothing when one id is bad.
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:38: characters 33-89)");
					}
					
					// getField_f returns a double that is truncated to int. The +1 means a victim
					// whose fusionCounter is 0 still adds at least 1.
					int fuse = ((int) (global::haxe.lang.Runtime.getField_f(victim, "fusionCounter", 245947224, true)) ) + 1;
					// defIds are compared as strings. A match shifts the fuse left by one,
					// doubling it: 4 becomes 8.
					if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(victim, "defId", 1461859584, true)) == global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)) ))
					{
						fuse = ( fuse << 1 );
					}
					
					totalFuse += fuse;
				}
				
			}
			
			// The threshold comes from skillSlotsSettings.skillSlotFuseCost and the check is
			// inclusive. With a cost of 7, a total of 7 passes and a total of 6 falls through to
			// the throw below.
			if (( global::haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array(new object[]{"skillSlotsSettings", "skillSlotFuseCost"}))) <= totalFuse ))
			{
				// The cost object is passed to spendResources exactly as read from defs, with no
				// conversion here.
				object cost = this.context.defs._get(new global::haxe.root.Array(new object[]{"skillSlotsSettings", "skillSlotCost"}));
				// The slot count is recorded in the change reason. It stays 0 when the hero has no
				// skillSlots array yet.
				int openedSlots = 0;
				global::haxe.root.Array skillSlots = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(hero, "skillSlots", 1302228324, true)) );
				if (( skillSlots != null ))
				{
					openedSlots = skillSlots.length;
				}
				
				// Resources are spent before any victim is removed and before the roll. If
				// spendResources throws, no hero has been removed yet.
				this.context.modules.player.spendResources(cost, global::evtedor.ResourceChangeReason.OpenSlotSkill(openedSlots), ((object) (spendReal) ), null);
				{
					int i = 0;
					// Victims are removed in list order at the given time. A duplicated id reaches
					// removeHero once per occurrence.
					while (( i < heroes.length ))
					{
						this.context.modules.heroes.removeHero(global::haxe.lang.Runtime.toInt(heroes.__get(i)), time);
						i++;
					}
					
				}
				
				// The chain goes from the hero's def skill type to the restriction list to the
				// weighted roll. The roll only stores notAppliedSlotSkill; placing the skill is
				// left to a later setSkillIntoSlot call.
				this.getRandomSlotSkill(heroId, this.getSkillFilters(this.getHeroSkillType(global::haxe.root.Std.@string(heroId))));
			}
			else
			{
				// This branch is reached when the fuse total is below the threshold, before any
				// spending or removal.
				throw global::haxe.lang.HaxeException.wrap("Суммарный фьюз героев меньше необходимого для открытия слота!");
			}
			
		}
		
		
		/// <summary>
		/// Builds the ordered list of restriction objects that getRandomSlotSkill applies one after
		/// another to the level-weight entries. Three restrictions are always present, and at most
		/// one level restriction is added depending on the current tutorial stage.
		/// </summary>
		public virtual global::haxe.root.Array getSkillFilters(string ofType)
		{
			// The base restrictions, in order, are the headquarter-level check (built from
			// mapStorage and restrictions), the skill type check for ofType, and a maximum level
			// taken from commonVariables.maxRandomSkillLevel.
			global::haxe.root.Array filters = new global::haxe.root.Array(new object[]{new global::evtedor.modules.heroskills.restrictions.HeadquarterLevelSkillRestriction(this.context.modules.mapStorage, this.context.modules.restrictions), new global::evtedor.modules.heroskills.restrictions.HeroSkillTypeRestriction(this.context.defs, ofType), new global::evtedor.modules.heroskills.restrictions.HeroSkillMaxRandomLevelRestriction(global::haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array(new object[]{"commonVariables", "maxRandomSkillLevel"}))))});
			object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			// The stage is null when self or tutorialStage is absent, and then no extra
			// restriction is added.
			string tutorialStage = ( ( self != null ) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(self, "tutorialStage", 1499459136, true)) : null );
			if (( tutorialStage != null ))
			{
				// Stage "skills1" adds LevelSkillRestriction(0) and stage "skills2" adds
				// LevelSkillRestriction(3). Any other stage leaves the list at three entries.
				if (( tutorialStage == "skills1" ))
				{
					filters.push(new global::evtedor.modules.heroskills.restrictions.LevelSkillRestriction(0));
				}
				else if (( tutorialStage == "skills2" ))
				{
					filters.push(new global::evtedor.modules.heroskills.restrictions.LevelSkillRestriction(3));
				}
				
			}
			
			return filters;
		}
		
		
		/// <summary>
		/// Takes the hero id already as a string key. It follows the hero's defId into defs.heroes,
		/// that def's skillId into defs.heroSkills, and returns that skill def's type. Each missing
		/// link throws, so a non-null return means all three lookups succeeded.
		/// </summary>
		public virtual string getHeroSkillType(string heroId)
		{
			object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object heroesData = ( ( self != null ) ? global::haxe.lang.Runtime.getField(self, "heroes", 138740456, true) : null );
			object heroData = ( ( heroesData != null ) ? global::haxe.root.Reflect.@field(heroesData, heroId) : null );
			object hero = null;
			if (( heroData != null ))
			{
				hero = heroData;
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:80: characters 20-67)");
			}
			
			// defs._get takes a key path. Here the path is ["heroes", defId], where defId comes
			// from the stored hero.
			object heroDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroes", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true))}));
			if (( heroDef == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:81: characters 23-66)");
			}
			
			// The skill is the one named by the hero def's skillId, not any slot skill the hero
			// holds.
			object skillDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroSkills", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroDef, "skillId", 857480140, true))}));
			if (( skillDef == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:82: characters 28-80)");
			}
			
			return global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(skillDef, "type", 1292432058, true));
		}
		
		
		/// <summary>
		/// Rolls one slot skill for heroId from the level-weight entries that pass every filter and
		/// have not been dropped already. The pick is stored as notAppliedSlotSkill, replacing any
		/// earlier roll. The method also records the "skills0" tutorial stage as done.
		/// </summary>
		public virtual void getRandomSlotSkill(int heroId, global::haxe.root.Array filters)
		{
			// Tutorial state is read and written through the storage reached from the tutorial
			// module's context.
			var tutorial = this.context.modules.tutorial;
			string stage = "skills0";
			object tutorialSelf = global::haxe.lang.Runtime.getField(tutorial.context.storage.data, "self", 1280347020, true);
			string currentStage = ( ( tutorialSelf != null ) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(tutorialSelf, "tutorialStage", 1499459136, true)) : null );
			// The current stage is deleted only when it equals "skills0". Any other current stage
			// is left in place.
			if (( ( currentStage != null ) && ( currentStage == stage ) ))
			{
				tutorial.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "tutorialStage"}));
			}
			
			// tutorialStagesDone.skills0 is set to true on every call, whatever the current stage
			// is.
			tutorial.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", stage}), ((object) (true) ));
			// Reads the weighted entries from skillSlotsSettings.hqLevelWeights. The def must
			// exist, because its length is read without a null check.
			global::haxe.root.Array levelWeights = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"skillSlotsSettings", "hqLevelWeights"}))) );
			// The entries are pushed one by one into a typed Array<object> so that filter can run
			// on it. The entry objects themselves are the same ones held by defs.
			global::haxe.root.Array<object> levelWeightsCopy = new global::haxe.root.Array<object>(new object[]{});
			{
				int i = 0;
				while (( i < levelWeights.length ))
				{
					object levelWeight = levelWeights.__get(i);
					i++;
					levelWeightsCopy.push(levelWeight);
				}
				
			}
			
			{
				// Filters run in list order. Each call keeps only the entries whose restriction's
				// resolved method returns true, so an entry survives only if every restriction
				// accepts it.
				int i = 0;
				while (( i < filters.length ))
				{
					global::evtedor.modules.heroskills.restrictions.HeroskillRestriction filter = ((global::evtedor.modules.heroskills.restrictions.HeroskillRestriction) (filters.__get(i)) );
					i++;
					levelWeightsCopy = levelWeightsCopy.filter(new global::haxe.lang.Closure(filter, "resolved", 212892664));
				}
				
			}
			
			// The same control instance both supplies the pool through availableWithoutDropped and
			// later receives the pick through markSkillAsDropped. The read and the write therefore
			// share one storage, entry list and hero.
			global::evtedor.modules.heroskills.sessiondrop.ItemSkillDropControl control = new global::evtedor.modules.heroskills.sessiondrop.ItemSkillDropControl(this.context.storage, levelWeightsCopy, heroId);
			global::haxe.root.Array available = control.availableWithoutDropped();
			global::evtedor.modules.heroes._HeroSkillsModule.HeroSkillsRandom random = new global::evtedor.modules.heroes._HeroSkillsModule.HeroSkillsRandom(this.context.storage, heroId);
			// One weight function instance is cached in the static __hx_current and reused by
			// every later call. It reads each entry's weight field and truncates it to int.
			global::evtedor.modules.heroes.HeroSkillsModule_getRandomSlotSkill_97__Fun weightOf;
			if (( global::evtedor.modules.heroes.HeroSkillsModule_getRandomSlotSkill_97__Fun.__hx_current != null ))
			{
				weightOf = global::evtedor.modules.heroes.HeroSkillsModule_getRandomSlotSkill_97__Fun.__hx_current;
			}
			else
			{
				weightOf = new global::evtedor.modules.heroes.HeroSkillsModule_getRandomSlotSkill_97__Fun();
				global::evtedor.modules.heroes.HeroSkillsModule_getRandomSlotSkill_97__Fun.__hx_current = weightOf;
			}
			
			// The picked entry must carry skillId and level, because both are read from it
			// directly.
			object randomSkill = random.weightedRandom(available, weightOf);
			string skillId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(randomSkill, "skillId", 857480140, true));
			int level = ((int) (global::haxe.lang.Runtime.getField_f(randomSkill, "level", 1919096196, true)) );
			// The stored object holds only skillId and level. Any other field on the picked entry
			// is not kept.
			object pickedSkill = new global::haxe.lang.DynamicObject(new int[]{857480140}, new object[]{skillId}, new int[]{1919096196}, new double[]{level});
			// The pick is written to self.heroes.<id>.notAppliedSlotSkill, overwriting a previous
			// unapplied roll. setSkillIntoSlot requires this value.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "notAppliedSlotSkill"}), pickedSkill);
			// The drop is recorded only after the pick has been written to storage.
			control.markSkillAsDropped(pickedSkill);
		}
		
		
		/// <summary>
		/// Resets skillSlotChangeNumber to 0 and deletes notAppliedSlotSkill and droppedSlotSkills
		/// for the hero. setSkillIntoSlot calls it after writing the slots, so that a later slot
		/// needs a fresh roll.
		/// </summary>
		public virtual void clearNotAppliedSlotSkillData(int heroId)
		{
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "skillSlotChangeNumber"}), ((object) (0) ));
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "notAppliedSlotSkill"}));
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "droppedSlotSkills"}));
		}
		
		
		/// <summary>
		/// Moves the pending notAppliedSlotSkill into the hero's slots. It then updates expertise,
		/// writes the slots, clears the pending data, pushes an AddHeroSkill event and, for a clan
		/// member, queues a server command, in that order.
		/// </summary>
		public virtual void setSkillIntoSlot(int heroId, int slotNumber, double time)
		{
			// slotNumber must be below skillSlotsSettings.maxSkillSlots. With a maximum of 6, slot
			// 5 is allowed and slot 6 throws.
			if (( slotNumber >= global::haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array(new object[]{"skillSlotsSettings", "maxSkillSlots"}))) ))
			{
				throw global::haxe.lang.HaxeException.wrap("Попытка заполнить слот скилла с номером больше максимального!");
			}
			
			object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object heroesData = ( ( self != null ) ? global::haxe.lang.Runtime.getField(self, "heroes", 138740456, true) : null );
			object heroData = ( ( heroesData != null ) ? global::haxe.root.Reflect.@field(heroesData, global::haxe.root.Std.@string(heroId)) : null );
			// Throws when no roll is pending, for example when setSkillIntoSlot runs a second time
			// without a new getRandomSlotSkill.
			object notApplied = ( ( heroData != null ) ? global::haxe.lang.Runtime.getField(heroData, "notAppliedSlotSkill", 1110497513, true) : null );
			object notAppliedSkill = null;
			if (( notApplied != null ))
			{
				notAppliedSkill = notApplied;
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:156: characters 39-106)");
			}
			
			// The slot receives the object returned by copyObjectDynamic rather than the stored
			// pending value, which clearNotAppliedSlotSkillData deletes afterwards.
			object slotSkill = global::evtedor.core.CopyObject.copyObjectDynamic(notAppliedSkill);
			global::haxe.root.Array slots = new global::haxe.root.Array();
			// -1 tells addTalantExpertise that no earlier skill was replaced. It changes only when
			// an existing slot is overwritten.
			int lastSlotLevel = -1;
			object checkSelf = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object checkHeroes = ( ( checkSelf != null ) ? global::haxe.lang.Runtime.getField(checkSelf, "heroes", 138740456, true) : null );
			object checkHero = ( ( checkHeroes != null ) ? global::haxe.root.Reflect.@field(checkHeroes, global::haxe.root.Std.@string(heroId)) : null );
			// The first lookup only tests whether skillSlots exists. The slots are then read again
			// for the copy, which throws if they are missing.
			if (( ( ( checkHero != null ) ? ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(checkHero, "skillSlots", 1302228324, true)) ) : null ) != null ))
			{
				object slotsSelf = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object slotsHeroes = ( ( slotsSelf != null ) ? global::haxe.lang.Runtime.getField(slotsSelf, "heroes", 138740456, true) : null );
				object slotsHero = ( ( slotsHeroes != null ) ? global::haxe.root.Reflect.@field(slotsHeroes, global::haxe.root.Std.@string(heroId)) : null );
				global::haxe.root.Array slotsData = ( ( slotsHero != null ) ? ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(slotsHero, "skillSlots", 1302228324, true)) ) : null );
				global::haxe.root.Array heroSlots = null;
				if (( slotsData != null ))
				{
					heroSlots = slotsData;
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:161: characters 37-95)");
				}
				
				slots = ((global::haxe.root.Array) (global::evtedor.core.CopyObject.copyObjectDynamic(heroSlots)) );
				// An index past the last slot appends the skill instead of writing at slotNumber.
				// With 2 slots, slotNumber 5 lands at index 2. slotNumber 1 replaces index 1 and
				// records the old level.
				if (( slots.length - 1 < slotNumber ))
				{
					slots.push(slotSkill);
				}
				else
				{
					// The level of the skill being replaced is kept so expertise can be adjusted
					// from the old level to the new one.
					lastSlotLevel = ((int) (global::haxe.lang.Runtime.getField_f(slots.__get(slotNumber), "level", 1919096196, true)) );
					slots.__set(slotNumber, slotSkill);
				}
				
			}
			else
			{
				// A hero without a slots array gets a new one-element array, so the skill sits at
				// index 0 whatever slotNumber was.
				slots.push(slotSkill);
			}
			
			object defSelf = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object defHeroes = ( ( defSelf != null ) ? global::haxe.lang.Runtime.getField(defSelf, "heroes", 138740456, true) : null );
			object defHero = ( ( defHeroes != null ) ? global::haxe.root.Reflect.@field(defHeroes, global::haxe.root.Std.@string(heroId)) : null );
			// defId is required only for the change reason. A hero without defId throws here,
			// before anything is written.
			string defIdValue = ( ( defHero != null ) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(defHero, "defId", 1461859584, true)) : null );
			string defId = null;
			if (( defIdValue != null ))
			{
				defId = defIdValue;
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:172: characters 81-134)");
			}
			
			// The change stat carries the SetSlotSkill reason with the hero's defId, and
			// addTalantExpertise receives it.
			object change = this.context.modules.player.createResourceChangeStat(global::evtedor.ResourceChangeReason.SetSlotSkill(defId), null);
			// Expertise is updated from lastSlotLevel (-1 when the slot was new) to the placed
			// skill's level. This happens before the slots are stored.
			this.context.modules.heroExpertise.addTalantExpertise(heroId, lastSlotLevel, ((int) (global::haxe.lang.Runtime.getField_f(slotSkill, "level", 1919096196, true)) ), true, change);
			// The whole slots array replaces the stored one, so both appended and replaced entries
			// take effect in one write.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "skillSlots"}), ((object) (slots) ));
			// The pending skill is cleared only after the slots are written. A throw earlier in
			// the method leaves the pending roll in place.
			this.clearNotAppliedSlotSkillData(heroId);
			// The event carries the hero id and the placed skill's id.
			this.context.modules.commandEvents.events.push(global::evtedor.Event.AddHeroSkill(heroId, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(slotSkill, "skillId", 857480140, true))));
			object clanSelf = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			// The server command is queued only when self.clanId is non-null, meaning the player
			// is in a clan.
			if (( ( ( clanSelf != null ) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(clanSelf, "clanId", 84724049, true)) : null ) != null ))
			{
				this.context.modules.transaction.changes.push(global::evtedor.core.Change.ExecuteServerCommand("updateClanHeroSkillSlots", new global::haxe.root.Array(new object[]{heroId})));
			}
			
		}
		
		
		/// <summary>
		/// Finds the effect at effectIndex, uses its first field name as its kind, and reads that
		/// kind's fuse array at fusionCounter. Counters at or past the array's end use the last
		/// entry: with [1, 1.2, 1.5] and a counter of 5, the result is 1.5.
		/// </summary>
		public virtual double calculateSkillPower(string skillId, int fusionCounter, int effectIndex)
		{
			global::haxe.root.Array effectsDef = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroSkills", skillId, "effects"}))) );
			global::haxe.root.Array effects = null;
			if (( effectsDef != null ))
			{
				effects = effectsDef;
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:223: characters 16-68)");
			}
			
			object effect = effects.__get(effectIndex);
			// The kind is the first name that Reflect.fields returns for the effect, so each
			// effect object is expected to be keyed by its kind.
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(effect).__get(0)))
			{
				case "abilAddBoost":
				{
					// This kind alone reads fuseAddition rather than fuseMultiplier.
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "abilAddBoost", 622336102, true), "fuseAddition", 881861053, true)) );
					// Only the upper end is clamped: an index at or above the length becomes
					// length - 1. toInt makes this kind's result a whole number even though the
					// return type is double.
					return global::haxe.lang.Runtime.toInt(values.__get(( ( fusionCounter >= values.length ) ? ( values.length - 1 ) : fusionCounter )));
				}
				
				
				case "abilMultBoost":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "abilMultBoost", 1629511023, true), "fuseMultiplier", 1251020418, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( fusionCounter >= values.length ) ? ( values.length - 1 ) : fusionCounter )));
				}
				
				
				case "armorReducingExplosion":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "armorReducingExplosion", 479171891, true), "fuseMultiplier", 1251020418, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( fusionCounter >= values.length ) ? ( values.length - 1 ) : fusionCounter )));
				}
				
				
				case "energyGainIncrease":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "energyGainIncrease", 2084962377, true), "fuseMultiplier", 1251020418, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( fusionCounter >= values.length ) ? ( values.length - 1 ) : fusionCounter )));
				}
				
				
				// This kind reads no def data and always yields 0.
				case "explodeOnDeathBoost":
				{
					return 0.0;
				}
				
				
				case "explosionBullet":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "explosionBullet", 1151612855, true), "fuseMultiplier", 1251020418, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( fusionCounter >= values.length ) ? ( values.length - 1 ) : fusionCounter )));
				}
				
				
				case "freezeBullet":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "freezeBullet", 1595436025, true), "fuseMultiplier", 1251020418, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( fusionCounter >= values.length ) ? ( values.length - 1 ) : fusionCounter )));
				}
				
				
				case "rangeActionArmor":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "rangeActionArmor", 710914092, true), "fuseMultiplier", 1251020418, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( fusionCounter >= values.length ) ? ( values.length - 1 ) : fusionCounter )));
				}
				
				
				case "rangeBuildingBoost":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "rangeBuildingBoost", 1528064018, true), "fuseMultiplier", 1251020418, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( fusionCounter >= values.length ) ? ( values.length - 1 ) : fusionCounter )));
				}
				
				
				case "rangeUnitArmor":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "rangeUnitArmor", 1551880158, true), "fuseMultiplier", 1251020418, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( fusionCounter >= values.length ) ? ( values.length - 1 ) : fusionCounter )));
				}
				
				
				case "resGenIncrease":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "resGenIncrease", 664142578, true), "fuseMultiplier", 1251020418, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( fusionCounter >= values.length ) ? ( values.length - 1 ) : fusionCounter )));
				}
				
				
				case "rewardIncrease":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "rewardIncrease", 1266981457, true), "fuseMultiplier", 1251020418, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( fusionCounter >= values.length ) ? ( values.length - 1 ) : fusionCounter )));
				}
				
				
				case "safeboxIncrease":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "safeboxIncrease", 741397696, true), "fuseMultiplier", 1251020418, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( fusionCounter >= values.length ) ? ( values.length - 1 ) : fusionCounter )));
				}
				
				
				case "temporaryBuffCellConsumableIncrease":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "temporaryBuffCellConsumableIncrease", 1229996267, true), "fuseMultiplier", 1251020418, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( fusionCounter >= values.length ) ? ( values.length - 1 ) : fusionCounter )));
				}
				
				
				case "timeLimitedBoost":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "timeLimitedBoost", 590744598, true), "fuseMultiplier", 1251020418, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( fusionCounter >= values.length ) ? ( values.length - 1 ) : fusionCounter )));
				}
				
				
				case "unitBoost":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "unitBoost", 903556607, true), "fuseMultiplier", 1251020418, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( fusionCounter >= values.length ) ? ( values.length - 1 ) : fusionCounter )));
				}
				
				
				// A kind with no case here, such as one newly added to defs, throws "invalid
				// choice".
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Same lookup as calculateSkillPower, but over fuseDuration. Only armorReducingExplosion,
		/// freezeBullet and timeLimitedBoost read an array; every other known kind returns 0.
		/// </summary>
		public virtual double calculateSkillDuration(string skillId, int fusionCounter, int effectIndex)
		{
			global::haxe.root.Array effectsDef = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroSkills", skillId, "effects"}))) );
			global::haxe.root.Array effects = null;
			if (( effectsDef != null ))
			{
				effects = effectsDef;
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:244: characters 16-68)");
			}
			
			object effect = effects.__get(effectIndex);
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(effect).__get(0)))
			{
				case "abilAddBoost":
				{
					return 0.0;
				}
				
				
				case "abilMultBoost":
				{
					return 0.0;
				}
				
				
				case "armorReducingExplosion":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "armorReducingExplosion", 479171891, true), "fuseDuration", 551470101, true)) );
					// The clamp works as in calculateSkillPower: with three entries, any
					// fusionCounter of 2 or more reads the third.
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( fusionCounter >= values.length ) ? ( values.length - 1 ) : fusionCounter )));
				}
				
				
				case "energyGainIncrease":
				{
					return 0.0;
				}
				
				
				case "explodeOnDeathBoost":
				{
					return 0.0;
				}
				
				
				case "explosionBullet":
				{
					return 0.0;
				}
				
				
				case "freezeBullet":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "freezeBullet", 1595436025, true), "fuseDuration", 551470101, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( fusionCounter >= values.length ) ? ( values.length - 1 ) : fusionCounter )));
				}
				
				
				case "rangeActionArmor":
				{
					return 0.0;
				}
				
				
				case "rangeBuildingBoost":
				{
					return 0.0;
				}
				
				
				case "rangeUnitArmor":
				{
					return 0.0;
				}
				
				
				case "resGenIncrease":
				{
					return 0.0;
				}
				
				
				case "rewardIncrease":
				{
					return 0.0;
				}
				
				
				case "safeboxIncrease":
				{
					return 0.0;
				}
				
				
				case "temporaryBuffCellConsumableIncrease":
				{
					return 0.0;
				}
				
				
				case "timeLimitedBoost":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "timeLimitedBoost", 590744598, true), "fuseDuration", 551470101, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( fusionCounter >= values.length ) ? ( values.length - 1 ) : fusionCounter )));
				}
				
				
				case "unitBoost":
				{
					return 0.0;
				}
				
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Same lookup over fuseRange, returned as int. Only explosionBullet reads an array; every
		/// other known kind returns 0.
		/// </summary>
		public virtual int calculateSkillRange(string skillId, int fusionCounter, int effectIndex)
		{
			global::haxe.root.Array effectsDef = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroSkills", skillId, "effects"}))) );
			global::haxe.root.Array effects = null;
			if (( effectsDef != null ))
			{
				effects = effectsDef;
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:265: characters 16-68)");
			}
			
			object effect = effects.__get(effectIndex);
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(effect).__get(0)))
			{
				case "abilAddBoost":
				{
					return 0;
				}
				
				
				case "abilMultBoost":
				{
					return 0;
				}
				
				
				case "armorReducingExplosion":
				{
					return 0;
				}
				
				
				case "energyGainIncrease":
				{
					return 0;
				}
				
				
				case "explodeOnDeathBoost":
				{
					return 0;
				}
				
				
				case "explosionBullet":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "explosionBullet", 1151612855, true), "fuseRange", 934993500, true)) );
					return global::haxe.lang.Runtime.toInt(values.__get(( ( fusionCounter >= values.length ) ? ( values.length - 1 ) : fusionCounter )));
				}
				
				
				case "freezeBullet":
				{
					return 0;
				}
				
				
				case "rangeActionArmor":
				{
					return 0;
				}
				
				
				case "rangeBuildingBoost":
				{
					return 0;
				}
				
				
				case "rangeUnitArmor":
				{
					return 0;
				}
				
				
				case "resGenIncrease":
				{
					return 0;
				}
				
				
				case "rewardIncrease":
				{
					return 0;
				}
				
				
				case "safeboxIncrease":
				{
					return 0;
				}
				
				
				case "temporaryBuffCellConsumableIncrease":
				{
					return 0;
				}
				
				
				case "timeLimitedBoost":
				{
					return 0;
				}
				
				
				case "unitBoost":
				{
					return 0;
				}
				
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns the length of the kind's slot-level array: slotLevelAddition for abilAddBoost
		/// and slotLevelMultipliers for the rest. explodeOnDeathBoost returns 0.
		/// upgradeHeroTalentSlot uses this as the cap: with length 5, level 4 can upgrade to 5 and
		/// level 5 is refused.
		/// </summary>
		public virtual int geHeroSkillMaxLevel(string skillId, int effectIndex)
		{
			global::haxe.root.Array effectsDef = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroSkills", skillId, "effects"}))) );
			global::haxe.root.Array effects = null;
			if (( effectsDef != null ))
			{
				effects = effectsDef;
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:331: characters 16-68)");
			}
			
			object effect = effects.__get(effectIndex);
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(effect).__get(0)))
			{
				case "abilAddBoost":
				{
					return ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "abilAddBoost", 622336102, true), "slotLevelAddition", 349728194, true)) ).length;
				}
				
				
				case "abilMultBoost":
				{
					return ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "abilMultBoost", 1629511023, true), "slotLevelMultipliers", 815327436, true)) ).length;
				}
				
				
				case "armorReducingExplosion":
				{
					return ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "armorReducingExplosion", 479171891, true), "slotLevelMultipliers", 815327436, true)) ).length;
				}
				
				
				case "energyGainIncrease":
				{
					return ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "energyGainIncrease", 2084962377, true), "slotLevelMultipliers", 815327436, true)) ).length;
				}
				
				
				case "explodeOnDeathBoost":
				{
					return 0;
				}
				
				
				case "explosionBullet":
				{
					return ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "explosionBullet", 1151612855, true), "slotLevelMultipliers", 815327436, true)) ).length;
				}
				
				
				case "freezeBullet":
				{
					return ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "freezeBullet", 1595436025, true), "slotLevelMultipliers", 815327436, true)) ).length;
				}
				
				
				case "rangeActionArmor":
				{
					return ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "rangeActionArmor", 710914092, true), "slotLevelMultipliers", 815327436, true)) ).length;
				}
				
				
				case "rangeBuildingBoost":
				{
					return ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "rangeBuildingBoost", 1528064018, true), "slotLevelMultipliers", 815327436, true)) ).length;
				}
				
				
				case "rangeUnitArmor":
				{
					return ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "rangeUnitArmor", 1551880158, true), "slotLevelMultipliers", 815327436, true)) ).length;
				}
				
				
				case "resGenIncrease":
				{
					return ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "resGenIncrease", 664142578, true), "slotLevelMultipliers", 815327436, true)) ).length;
				}
				
				
				case "rewardIncrease":
				{
					return ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "rewardIncrease", 1266981457, true), "slotLevelMultipliers", 815327436, true)) ).length;
				}
				
				
				case "safeboxIncrease":
				{
					return ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "safeboxIncrease", 741397696, true), "slotLevelMultipliers", 815327436, true)) ).length;
				}
				
				
				case "temporaryBuffCellConsumableIncrease":
				{
					return ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "temporaryBuffCellConsumableIncrease", 1229996267, true), "slotLevelMultipliers", 815327436, true)) ).length;
				}
				
				
				case "timeLimitedBoost":
				{
					return ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "timeLimitedBoost", 590744598, true), "slotLevelMultipliers", 815327436, true)) ).length;
				}
				
				
				case "unitBoost":
				{
					return ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "unitBoost", 903556607, true), "slotLevelMultipliers", 815327436, true)) ).length;
				}
				
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Mirrors calculateSkillPower but indexes the slot-level arrays by slotLevel. With five
		/// multipliers, a slot at level 5 reads index 4, the last entry.
		/// </summary>
		public virtual double calculateSlotSkillPower(string skillId, int slotLevel, int effectIndex)
		{
			global::haxe.root.Array effectsDef = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroSkills", skillId, "effects"}))) );
			global::haxe.root.Array effects = null;
			if (( effectsDef != null ))
			{
				effects = effectsDef;
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:352: characters 16-68)");
			}
			
			object effect = effects.__get(effectIndex);
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(effect).__get(0)))
			{
				case "abilAddBoost":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "abilAddBoost", 622336102, true), "slotLevelAddition", 349728194, true)) );
					// abilAddBoost reads slotLevelAddition and converts with toInt. Every other
					// kind reads slotLevelMultipliers as a double.
					return global::haxe.lang.Runtime.toInt(values.__get(( ( slotLevel >= values.length ) ? ( values.length - 1 ) : slotLevel )));
				}
				
				
				case "abilMultBoost":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "abilMultBoost", 1629511023, true), "slotLevelMultipliers", 815327436, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( slotLevel >= values.length ) ? ( values.length - 1 ) : slotLevel )));
				}
				
				
				case "armorReducingExplosion":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "armorReducingExplosion", 479171891, true), "slotLevelMultipliers", 815327436, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( slotLevel >= values.length ) ? ( values.length - 1 ) : slotLevel )));
				}
				
				
				case "energyGainIncrease":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "energyGainIncrease", 2084962377, true), "slotLevelMultipliers", 815327436, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( slotLevel >= values.length ) ? ( values.length - 1 ) : slotLevel )));
				}
				
				
				case "explodeOnDeathBoost":
				{
					return 0.0;
				}
				
				
				case "explosionBullet":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "explosionBullet", 1151612855, true), "slotLevelMultipliers", 815327436, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( slotLevel >= values.length ) ? ( values.length - 1 ) : slotLevel )));
				}
				
				
				case "freezeBullet":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "freezeBullet", 1595436025, true), "slotLevelMultipliers", 815327436, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( slotLevel >= values.length ) ? ( values.length - 1 ) : slotLevel )));
				}
				
				
				case "rangeActionArmor":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "rangeActionArmor", 710914092, true), "slotLevelMultipliers", 815327436, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( slotLevel >= values.length ) ? ( values.length - 1 ) : slotLevel )));
				}
				
				
				case "rangeBuildingBoost":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "rangeBuildingBoost", 1528064018, true), "slotLevelMultipliers", 815327436, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( slotLevel >= values.length ) ? ( values.length - 1 ) : slotLevel )));
				}
				
				
				case "rangeUnitArmor":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "rangeUnitArmor", 1551880158, true), "slotLevelMultipliers", 815327436, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( slotLevel >= values.length ) ? ( values.length - 1 ) : slotLevel )));
				}
				
				
				case "resGenIncrease":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "resGenIncrease", 664142578, true), "slotLevelMultipliers", 815327436, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( slotLevel >= values.length ) ? ( values.length - 1 ) : slotLevel )));
				}
				
				
				case "rewardIncrease":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "rewardIncrease", 1266981457, true), "slotLevelMultipliers", 815327436, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( slotLevel >= values.length ) ? ( values.length - 1 ) : slotLevel )));
				}
				
				
				case "safeboxIncrease":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "safeboxIncrease", 741397696, true), "slotLevelMultipliers", 815327436, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( slotLevel >= values.length ) ? ( values.length - 1 ) : slotLevel )));
				}
				
				
				case "temporaryBuffCellConsumableIncrease":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "temporaryBuffCellConsumableIncrease", 1229996267, true), "slotLevelMultipliers", 815327436, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( slotLevel >= values.length ) ? ( values.length - 1 ) : slotLevel )));
				}
				
				
				case "timeLimitedBoost":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "timeLimitedBoost", 590744598, true), "slotLevelMultipliers", 815327436, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( slotLevel >= values.length ) ? ( values.length - 1 ) : slotLevel )));
				}
				
				
				case "unitBoost":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "unitBoost", 903556607, true), "slotLevelMultipliers", 815327436, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( slotLevel >= values.length ) ? ( values.length - 1 ) : slotLevel )));
				}
				
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Reads slotLevelDuration by slot level for armorReducingExplosion, freezeBullet and
		/// timeLimitedBoost. Every other known kind returns 0.
		/// </summary>
		public virtual double calculateSlotSkillDuration(string skillId, int slotLevel, int effectIndex)
		{
			global::haxe.root.Array effectsDef = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroSkills", skillId, "effects"}))) );
			global::haxe.root.Array effects = null;
			if (( effectsDef != null ))
			{
				effects = effectsDef;
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:373: characters 16-68)");
			}
			
			object effect = effects.__get(effectIndex);
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(effect).__get(0)))
			{
				case "abilAddBoost":
				{
					return 0.0;
				}
				
				
				case "abilMultBoost":
				{
					return 0.0;
				}
				
				
				case "armorReducingExplosion":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "armorReducingExplosion", 479171891, true), "slotLevelDuration", 19337242, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( slotLevel >= values.length ) ? ( values.length - 1 ) : slotLevel )));
				}
				
				
				case "energyGainIncrease":
				{
					return 0.0;
				}
				
				
				case "explodeOnDeathBoost":
				{
					return 0.0;
				}
				
				
				case "explosionBullet":
				{
					return 0.0;
				}
				
				
				case "freezeBullet":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "freezeBullet", 1595436025, true), "slotLevelDuration", 19337242, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( slotLevel >= values.length ) ? ( values.length - 1 ) : slotLevel )));
				}
				
				
				case "rangeActionArmor":
				{
					return 0.0;
				}
				
				
				case "rangeBuildingBoost":
				{
					return 0.0;
				}
				
				
				case "rangeUnitArmor":
				{
					return 0.0;
				}
				
				
				case "resGenIncrease":
				{
					return 0.0;
				}
				
				
				case "rewardIncrease":
				{
					return 0.0;
				}
				
				
				case "safeboxIncrease":
				{
					return 0.0;
				}
				
				
				case "temporaryBuffCellConsumableIncrease":
				{
					return 0.0;
				}
				
				
				case "timeLimitedBoost":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "timeLimitedBoost", 590744598, true), "slotLevelDuration", 19337242, true)) );
					return global::haxe.lang.Runtime.toDouble(values.__get(( ( slotLevel >= values.length ) ? ( values.length - 1 ) : slotLevel )));
				}
				
				
				case "unitBoost":
				{
					return 0.0;
				}
				
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Reads slotLevelRange by slot level for explosionBullet only. Every other known kind
		/// returns 0.
		/// </summary>
		public virtual int calculateSlotSkillRange(string skillId, int slotLevel, int effectIndex)
		{
			global::haxe.root.Array effectsDef = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroSkills", skillId, "effects"}))) );
			global::haxe.root.Array effects = null;
			if (( effectsDef != null ))
			{
				effects = effectsDef;
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:394: characters 16-68)");
			}
			
			object effect = effects.__get(effectIndex);
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(effect).__get(0)))
			{
				case "abilAddBoost":
				{
					return 0;
				}
				
				
				case "abilMultBoost":
				{
					return 0;
				}
				
				
				case "armorReducingExplosion":
				{
					return 0;
				}
				
				
				case "energyGainIncrease":
				{
					return 0;
				}
				
				
				case "explodeOnDeathBoost":
				{
					return 0;
				}
				
				
				case "explosionBullet":
				{
					global::haxe.root.Array values = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(effect, "explosionBullet", 1151612855, true), "slotLevelRange", 38079799, true)) );
					return global::haxe.lang.Runtime.toInt(values.__get(( ( slotLevel >= values.length ) ? ( values.length - 1 ) : slotLevel )));
				}
				
				
				case "freezeBullet":
				{
					return 0;
				}
				
				
				case "rangeActionArmor":
				{
					return 0;
				}
				
				
				case "rangeBuildingBoost":
				{
					return 0;
				}
				
				
				case "rangeUnitArmor":
				{
					return 0;
				}
				
				
				case "resGenIncrease":
				{
					return 0;
				}
				
				
				case "rewardIncrease":
				{
					return 0;
				}
				
				
				case "safeboxIncrease":
				{
					return 0;
				}
				
				
				case "temporaryBuffCellConsumableIncrease":
				{
					return 0;
				}
				
				
				case "timeLimitedBoost":
				{
					return 0;
				}
				
				
				case "unitBoost":
				{
					return 0;
				}
				
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Sums skill powers of one kind, strongest first; each further power counts at
		/// commonVariables.skillStackPenalty times the one before it (1 when the def has none).
		/// </summary>
		public virtual double calcSkillPowerWithPenalty(global::haxe.root.Array<object> skillPowers)
		{
			// The def value is optional. When it is absent the factor stays 1.0 and the result is
			// a plain sum.
			object penaltyValue = this.context.defs._get(new global::haxe.root.Array(new object[]{"commonVariables", "skillStackPenalty"}));
			double penalty = ( (( penaltyValue != null )) ? (global::haxe.lang.Runtime.toDouble(penaltyValue)) : (1.0) );
			// Sorting a copy leaves the caller's array in its original order.
			global::haxe.root.Array<object> powers = skillPowers.copy();
			powers.sort(new global::evtedor.modules.heroes.HeroSkillsModule_calcSkillPowerWithPenalty_451__Fun());
			double result = 0.0;
			double factor = 1.0;
			int i = 0;
			// Example with penalty 0.5 and powers [2, 5, 3]: sorted to [5, 3, 2], the sum is 5 +
			// 3×0.5 + 2×0.25 = 7.0. An empty array returns 0.
			while (( i < powers.length ))
			{
				result += ( global::haxe.lang.Runtime.toDouble(powers.__get(i)) * factor );
				factor *= penalty;
				i++;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Visits every effect that applies to the given hero data object, which is passed in
		/// rather than looked up by id. The order is: the def skill's effects, then the rare
		/// skill's effects, through processNormalSkill; then each slot skill's effects through
		/// processSlotSkill together with that slot's level.
		/// </summary>
		public virtual void iterSkillEffects(object hero, global::haxe.lang.Function processNormalSkill, global::haxe.lang.Function processSlotSkill)
		{
			// The skill id comes from defs.heroes.<defId>.skillId. A null id throws before any
			// callback runs.
			string skillId = global::haxe.lang.Runtime.toString(this.context.defs._get(new global::haxe.root.Array(new object[]{"heroes", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)), "skillId"})));
			if (( skillId == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:415: characters 23-74)");
			}
			
			object defSkill = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroSkills", skillId}));
			if (( defSkill == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:417: characters 24-68)");
			}
			
			{
				global::haxe.root.Array effects = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(defSkill, "effects", 776725698, true)) );
				int i = 0;
				while (( i < effects.length ))
				{
					object e = effects.__get(i);
					i++;
					// The effect goes in as the dynamic argument. The float slot carries 0.0 and
					// is not what the effect is read from.
					processNormalSkill.__hx_invoke1_o(0.0, e);
				}
				
			}
			
			// The rare skill is optional, but when its id is set its def must exist or the method
			// throws. Callbacks for the base skill have already run by then.
			string rareSkillId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "rareSkillId", 1075329738, true));
			if (( rareSkillId != null ))
			{
				object rareSkillDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroSkills", rareSkillId}));
				if (( rareSkillDef == null ))
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:421: characters 28-72)");
				}
				
				global::haxe.root.Array rareEffects = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(rareSkillDef, "effects", 776725698, true)) );
				int i = 0;
				while (( i < rareEffects.length ))
				{
					object e = rareEffects.__get(i);
					i++;
					processNormalSkill.__hx_invoke1_o(0.0, e);
				}
				
			}
			
			// A hero without skillSlots skips this part. Each slot's skill def must exist.
			global::haxe.root.Array skillSlots = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(hero, "skillSlots", 1302228324, true)) );
			if (( skillSlots != null ))
			{
				int i = 0;
				while (( i < skillSlots.length ))
				{
					object skillSlot = skillSlots.__get(i);
					i++;
					object slotSkillDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroSkills", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(skillSlot, "skillId", 857480140, true))}));
					if (( slotSkillDef == null ))
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:427: characters 32-81)");
					}
					
					global::haxe.root.Array slotEffects = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(slotSkillDef, "effects", 776725698, true)) );
					int j = 0;
					while (( j < slotEffects.length ))
					{
						object e = slotEffects.__get(j);
						j++;
						// The slot level travels in the float slot of the second argument, with
						// undefined in its dynamic slot, so the callee reads the number from the
						// float. The same convention is decoded at the comparator's undefined
						// check.
						processSlotSkill.__hx_invoke2_o(0.0, e, ((int) (global::haxe.lang.Runtime.getField_f(skillSlot, "level", 1919096196, true)) ), global::haxe.lang.Runtime.undefined);
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Checks availability, then that the slot exists, is below the max level, has an upgrade
		/// def and passes its restriction. It then applies up to spendingCount consumables toward
		/// the def's count, raising the level when the count is reached. The copied slots are
		/// written back, the consumables are charged, and clan members get a server command queued.
		/// </summary>
		public virtual void upgradeHeroTalentSlot(int heroId, int slotNumber, int spendingCount, double time)
		{
			if (( ! (this.context.modules.heroes.isHeroAvailable(heroId, time)) ))
			{
				throw global::haxe.lang.HaxeException.wrap("Trying to upgrade talent slot of unavailable hero");
			}
			
			object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object heroesData = ( ( self != null ) ? global::haxe.lang.Runtime.getField(self, "heroes", 138740456, true) : null );
			object heroData = ( ( heroesData != null ) ? global::haxe.root.Reflect.@field(heroesData, global::haxe.root.Std.@string(heroId)) : null );
			global::haxe.root.Array skillSlots = ( ( heroData != null ) ? ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(heroData, "skillSlots", 1302228324, true)) ) : null );
			// The slot must exist at slotNumber. A null entry throws.
			object skillSlotData = ( ( skillSlots != null ) ? skillSlots.__get(slotNumber) : null );
			object skillSlot = null;
			if (( skillSlotData != null ))
			{
				skillSlot = skillSlotData;
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:437: characters 26-96)");
			}
			
			string skillId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(skillSlot, "skillId", 857480140, true));
			// The cap is taken from effect 0 of the slot's skill only.
			int skillMaxLevel = this.geHeroSkillMaxLevel(skillId, 0);
			if (( ((int) (global::haxe.lang.Runtime.getField_f(skillSlot, "level", 1919096196, true)) ) >= skillMaxLevel ))
			{
				throw global::haxe.lang.HaxeException.wrap("Skill already max level");
			}
			
			// A null level makes getSkillUpgradeDef use the slot's current level.
			object skillUpgradesDef = this.getSkillUpgradeDef(heroId, slotNumber, null);
			if (( skillUpgradesDef == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Skill cannot be upgraded");
			}
			
			if (( ! (this.checkHeroSkillUpgradeRestriction(heroId, slotNumber, null)) ))
			{
				throw global::haxe.lang.HaxeException.wrap("Skill not satisfy restrictions");
			}
			
			string consumableId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(skillUpgradesDef, "consumableId", 103682910, true));
			int resourcesSpent = 0;
			// resourcesSpent is the progress already paid toward the next level. It counts as 0
			// when absent.
			object spent = global::haxe.lang.Runtime.getField(skillSlot, "resourcesSpent", 120879433, true);
			if (( spent != null ))
			{
				resourcesSpent = global::haxe.lang.Runtime.toInt(spent);
			}
			
			int skillLevel = ((int) (global::haxe.lang.Runtime.getField_f(skillSlot, "level", 1919096196, true)) );
			int skillNewLevel = skillLevel;
			// Example with a def count of 10 and 4 already spent: spendingCount 8 gives min(6, 8)
			// = 6, the level rises, progress resets to 0, and 6 consumables are charged.
			// spendingCount 3 gives count 3, progress becomes 7, and the level stays the same.
			double count = System.Math.Min(((double) (( ((int) (global::haxe.lang.Runtime.getField_f(skillUpgradesDef, "count", 1248019663, true)) ) - resourcesSpent )) ), ((double) (spendingCount) ));
			if (( ( count + resourcesSpent ) >= ((int) (global::haxe.lang.Runtime.getField_f(skillUpgradesDef, "count", 1248019663, true)) ) ))
			{
				skillNewLevel = skillLevel + 1;
				resourcesSpent = 0;
			}
			else
			{
				resourcesSpent += ((int) (count) );
			}
			
			object slotsSelf = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object slotsHeroes = ( ( slotsSelf != null ) ? global::haxe.lang.Runtime.getField(slotsSelf, "heroes", 138740456, true) : null );
			object slotsHero = ( ( slotsHeroes != null ) ? global::haxe.root.Reflect.@field(slotsHeroes, global::haxe.root.Std.@string(heroId)) : null );
			// The edits are made on the array returned by copyObjectDynamic, and that array is
			// then stored with _set.
			global::haxe.root.Array allSlots = ((global::haxe.root.Array) (global::evtedor.core.CopyObject.copyObjectDynamic(( ( slotsHero != null ) ? ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(slotsHero, "skillSlots", 1302228324, true)) ) : null ))) );
			if (( allSlots == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:463: characters 21-91)");
			}
			
			// Both the new level and the progress are set on the same slot entry before the array
			// is stored.
			global::haxe.lang.Runtime.setField_f(allSlots.__get(slotNumber), "level", 1919096196, ((double) (skillNewLevel) ));
			global::haxe.lang.Runtime.setField(allSlots.__get(slotNumber), "resourcesSpent", 120879433, ((object) (resourcesSpent) ));
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "skillSlots"}), ((object) (allSlots) ));
			// The charge uses the truncated count, never more than the def requires, and happens
			// after the slots are stored. The reason records the skill id with its old and new
			// level.
			this.context.modules.consumables.spendConsumables(global::haxe.root._DynamicObject.DynamicObject_Impl_.make(consumableId, ((object) (((int) (count) )) )), global::evtedor.ResourceChangeReason.TalentUpgrade(skillId, skillLevel, skillNewLevel), false);
			object clanSelf = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			// The clan update is queued only when self.clanId is non-null.
			if (( ( ( clanSelf != null ) ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(clanSelf, "clanId", 84724049, true)) : null ) != null ))
			{
				this.context.modules.transaction.changes.push(global::evtedor.core.Change.ExecuteServerCommand("updateClanHeroSkillSlots", new global::haxe.root.Array(new object[]{heroId})));
			}
			
		}
		
		
		/// <summary>
		/// Chooses the level as skillLevel when it is above 0, otherwise the slot's stored level.
		/// It returns upgradeLevels[level - commonVariables.minUpgradeSkillLevel] for the slot's
		/// skill. For example, a minimum of 1 and level 3 give index 2. It returns null when the
		/// skill has no upgradeLevels or the index is out of range.
		/// </summary>
		public virtual object getSkillUpgradeDef(int heroId, int slotNumber, object skillLevel)
		{
			// A null skillLevel becomes -1. Together with the check below, this means 0, -1 and
			// null all fall back to the slot's current level.
			int requestedLevel = ( ( skillLevel == null ) ? -1 : global::haxe.lang.Runtime.toInt(skillLevel) );
			object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object heroesData = ( ( self != null ) ? global::haxe.lang.Runtime.getField(self, "heroes", 138740456, true) : null );
			object heroData = ( ( heroesData != null ) ? global::haxe.root.Reflect.@field(heroesData, global::haxe.root.Std.@string(heroId)) : null );
			global::haxe.root.Array slotsData = ( ( heroData != null ) ? ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(heroData, "skillSlots", 1302228324, true)) ) : null );
			global::haxe.root.Array skillSlots = null;
			if (( slotsData != null ))
			{
				skillSlots = slotsData;
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:478: characters 26-84)");
			}
			
			object slot = skillSlots.__get(slotNumber);
			int level = ( ( requestedLevel > 0 ) ? requestedLevel : ((int) (global::haxe.lang.Runtime.getField_f(slot, "level", 1919096196, true)) ) );
			// The upgrade table belongs to the skill in the slot, found through
			// defs.heroSkills.<skillId>.upgradeLevels.
			global::haxe.root.Array skillUpgrades = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroSkills", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(slot, "skillId", 857480140, true)), "upgradeLevels"}))) );
			if (( skillUpgrades == null ))
			{
				return null;
			}
			
			int upgradeLevel = ( level - global::haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array(new object[]{"commonVariables", "minUpgradeSkillLevel"}))) );
			// An index below 0 or at or beyond the table length returns null.
			// upgradeHeroTalentSlot treats a null result as "Skill cannot be upgraded".
			if (( ( upgradeLevel >= 0 ) && ( upgradeLevel < skillUpgrades.length ) ))
			{
				return skillUpgrades.__get(upgradeLevel);
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Returns true unless the upgrade def carries a restriction that the hero fails. A missing
		/// hero, missing slots or missing upgrade def throws instead of returning false.
		/// </summary>
		public virtual bool checkHeroSkillUpgradeRestriction(int heroId, int slotIndex, object level)
		{
			bool allowed = true;
			object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object heroesData = ( ( self != null ) ? global::haxe.lang.Runtime.getField(self, "heroes", 138740456, true) : null );
			object heroData = ( ( heroesData != null ) ? global::haxe.root.Reflect.@field(heroesData, global::haxe.root.Std.@string(heroId)) : null );
			object hero = null;
			if (( heroData != null ))
			{
				hero = heroData;
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:498: characters 20-67)");
			}
			
			if (( ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(hero, "skillSlots", 1302228324, true)) ) == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:499: characters 21-43)");
			}
			
			// A null level is passed on as -1, which getSkillUpgradeDef treats as the slot's
			// current level.
			object upgradeDef = this.getSkillUpgradeDef(heroId, slotIndex, ((object) (( ( level == null ) ? -1 : global::haxe.lang.Runtime.toInt(level) )) ));
			if (( upgradeDef == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroSkillsModule.hx:501: characters 26-77)");
			}
			
			object restrictionDef = global::haxe.lang.Runtime.getField(upgradeDef, "restriction", 996864012, true);
			if (( restrictionDef != null ))
			{
				// The restriction object is built by HeroRestrictionFactory from the def, and its
				// passes result is tested against the stored hero data.
				allowed = global::evtedor.modules.npcChains.heroRestrictions.HeroRestrictionFactory.createRestriction(restrictionDef).passes(hero);
			}
			
			return allowed;
		}
		
		
		#region HaxeObject
		
		/// <summary>
		/// Only the context field is handled here, matched by the hash paired with its name. Every
		/// other hash goes to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 427267567:
				{
					this.context = ((global::evtedor.Context) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Each method name maps to a Closure bound to this instance, and the context hash returns
		/// the field itself. Unknown hashes fall through to the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 2012435967:
				{
					return new global::haxe.lang.Closure(this, "checkHeroSkillUpgradeRestriction", 2012435967);
				}
				
				
				case 2124693380:
				{
					return new global::haxe.lang.Closure(this, "getSkillUpgradeDef", 2124693380);
				}
				
				
				case 1712224608:
				{
					return new global::haxe.lang.Closure(this, "upgradeHeroTalentSlot", 1712224608);
				}
				
				
				case 976162921:
				{
					return new global::haxe.lang.Closure(this, "iterSkillEffects", 976162921);
				}
				
				
				case 1459211792:
				{
					return new global::haxe.lang.Closure(this, "calculateSlotSkillRange", 1459211792);
				}
				
				
				case 223976673:
				{
					return new global::haxe.lang.Closure(this, "calculateSlotSkillDuration", 223976673);
				}
				
				
				case 963933272:
				{
					return new global::haxe.lang.Closure(this, "calculateSlotSkillPower", 963933272);
				}
				
				
				case 2089974425:
				{
					return new global::haxe.lang.Closure(this, "geHeroSkillMaxLevel", 2089974425);
				}
				
				
				case 613959538:
				{
					return new global::haxe.lang.Closure(this, "calculateSkillRange", 613959538);
				}
				
				
				case 1377021119:
				{
					return new global::haxe.lang.Closure(this, "calculateSkillDuration", 1377021119);
				}
				
				
				case 118681018:
				{
					return new global::haxe.lang.Closure(this, "calculateSkillPower", 118681018);
				}
				
				
				case 956661869:
				{
					return new global::haxe.lang.Closure(this, "setSkillIntoSlot", 956661869);
				}
				
				
				case 372738982:
				{
					return new global::haxe.lang.Closure(this, "clearNotAppliedSlotSkillData", 372738982);
				}
				
				
				case 909063226:
				{
					return new global::haxe.lang.Closure(this, "getRandomSlotSkill", 909063226);
				}
				
				
				case 1686885147:
				{
					return new global::haxe.lang.Closure(this, "getHeroSkillType", 1686885147);
				}
				
				
				case 1562562016:
				{
					return new global::haxe.lang.Closure(this, "getSkillFilters", 1562562016);
				}
				
				
				case 1036632831:
				{
					return new global::haxe.lang.Closure(this, "sacrificeHeroesForSkillSlot", 1036632831);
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
		
		
		/// <summary>
		/// Converts the dynamic arguments to each method's parameter types and calls it. Void
		/// methods break out of the switch and reach the final return null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 2012435967:
				{
					return this.checkHeroSkillUpgradeRestriction(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), dynargs[2]);
				}
				
				
				case 2124693380:
				{
					return this.getSkillUpgradeDef(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), dynargs[2]);
				}
				
				
				case 1712224608:
				{
					this.upgradeHeroTalentSlot(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toDouble(dynargs[3]));
					break;
				}
				
				
				case 976162921:
				{
					this.iterSkillEffects(dynargs[0], ((global::haxe.lang.Function) (dynargs[1]) ), ((global::haxe.lang.Function) (dynargs[2]) ));
					break;
				}
				
				
				case 1459211792:
				{
					return this.calculateSlotSkillRange(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]));
				}
				
				
				case 223976673:
				{
					return this.calculateSlotSkillDuration(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]));
				}
				
				
				case 963933272:
				{
					return this.calculateSlotSkillPower(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]));
				}
				
				
				case 2089974425:
				{
					return this.geHeroSkillMaxLevel(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
				}
				
				
				case 613959538:
				{
					return this.calculateSkillRange(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]));
				}
				
				
				case 1377021119:
				{
					return this.calculateSkillDuration(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]));
				}
				
				
				case 118681018:
				{
					return this.calculateSkillPower(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]));
				}
				
				
				case 956661869:
				{
					this.setSkillIntoSlot(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toDouble(dynargs[2]));
					break;
				}
				
				
				case 372738982:
				{
					this.clearNotAppliedSlotSkillData(global::haxe.lang.Runtime.toInt(dynargs[0]));
					break;
				}
				
				
				case 909063226:
				{
					this.getRandomSlotSkill(global::haxe.lang.Runtime.toInt(dynargs[0]), ((global::haxe.root.Array) (dynargs[1]) ));
					break;
				}
				
				
				case 1686885147:
				{
					return this.getHeroSkillType(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 1562562016:
				{
					return this.getSkillFilters(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 1036632831:
				{
					this.sacrificeHeroesForSkillSlot(global::haxe.lang.Runtime.toInt(dynargs[0]), ((global::haxe.root.Array) (dynargs[1]) ), global::haxe.lang.Runtime.toDouble(dynargs[2]), global::haxe.lang.Runtime.toBool(dynargs[3]));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			// This null is the result of every void method invoked dynamically.
			return null;
		}
		
		
		/// <summary>
		/// Lists context ahead of whatever field names the base class adds.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("context");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
		#endregion
	}
}



namespace evtedor.modules.heroes
{
	/// <summary>
	/// The weight reader handed to weightedRandom in getRandomSlotSkill. One instance is cached in
	/// __hx_current and shared.
	/// </summary>
	internal sealed class HeroSkillsModule_getRandomSlotSkill_97__Fun : global::haxe.lang.Function
	{
		
		public HeroSkillsModule_getRandomSlotSkill_97__Fun() : base(1, 0)
		{
		}
		
		
		/// <summary>
		/// It stays null until the first getRandomSlotSkill call stores an instance, and later
		/// calls reuse it.
		/// </summary>
		public static global::evtedor.modules.heroes.HeroSkillsModule_getRandomSlotSkill_97__Fun __hx_current;
		
		/// <summary>
		/// The weight is read as a double and truncated: a weight of 2.7 counts as 2, and 0.5
		/// counts as 0.
		/// </summary>
		public override object __hx_invoke1_o(double weightFloat, object weightedItem)
		{
			return ((int) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(weightedItem, "weight", 27685240, true))) );
		}
		
		
	}
	
	/// <summary>
	/// Orders skill powers from the strongest down.
	/// </summary>
	public class HeroSkillsModule_calcSkillPowerWithPenalty_451__Fun : global::haxe.lang.Function
	{
		public HeroSkillsModule_calcSkillPowerWithPenalty_451__Fun() : base(2, 1)
		{
		}
		
		
		/// <summary>
		/// Each argument is taken from its float slot when its dynamic slot holds undefined,
		/// otherwise from the dynamic value. Returning 1 when a &lt; b places larger values first,
		/// so [2, 5, 3] sorts to [5, 3, 2].
		/// </summary>
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2)
		{
			double a = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? (__fn_float1) : (global::haxe.lang.Runtime.toDouble(__fn_dyn1)) );
			double b = ( (__fn_dyn2 == global::haxe.lang.Runtime.undefined) ? (__fn_float2) : (global::haxe.lang.Runtime.toDouble(__fn_dyn2)) );
			// Equal values return 0, which leaves their relative placement to the sort.
			return ( (a == b) ? (0.0) : (( (a < b) ? (1.0) : (-1.0) )) );
		}
		
	}
}
