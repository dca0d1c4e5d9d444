/*
 * Keeps hero ability cards and ability slots in storage and computes the effects they give. Card
 * stock lives at self.heroAbilityCards[defId][level]. addHeroAbilityCardItems and
 * removeHeroAbilityCardItems change it and log to a resource change stat, and every other method
 * moves cards through them, so slotting a card takes one from stock and unslotting puts it back.
 * Slots live in each hero's abilitySlots, keyed by the index as a string. updateHeroAbilitySlots
 * sizes them from the expertise levels, getSlot rejects blocked or missing ones, and the setters
 * move cards between stock and slots. The effect methods only read: they gather the level effects
 * of filled slots, then the effects of the set bonuses those slots complete.
 */
namespace evtedor.modules.heroes
{
	/// <summary>
	/// Hero ability cards: the player's cards by id and level (self.heroAbilityCards), the
	/// ability slots of each hero (hero.abilitySlots: state Empty, Filled or Blocked, the slot's
	/// ability type and, when filled, the card), the effects the slotted cards and their set bonuses
	/// give, and the workshop's selling and levelling up of cards.
	/// </summary>
	public class HeroAbilitiesModule : global::haxe.lang.HxObject
	{
		public HeroAbilitiesModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// All storage, defs, other modules and the transaction's change list are reached through
		/// this context.
		/// </summary>
		public HeroAbilitiesModule(global::evtedor.Context context)
		{
			global::evtedor.modules.heroes.HeroAbilitiesModule.__hx_ctor_evtedor_modules_heroes_HeroAbilitiesModule(this, context);
		}
		
		
		protected static void __hx_ctor_evtedor_modules_heroes_HeroAbilitiesModule(global::evtedor.modules.heroes.HeroAbilitiesModule __hx_this, global::evtedor.Context context)
		{
			__hx_this.context = context;
		}
		
		
		public global::evtedor.Context context;
		
		/// <summary>
		/// Turns a ResourceChangeReason into a new stat through the player module. Any other value,
		/// null included, comes back unchanged, so callers can share one stat across several calls,
		/// or pass null to log nothing.
		/// </summary>
		public virtual object toStat(object reasonOrStat)
		{
			if (( reasonOrStat is global::evtedor.ResourceChangeReason ))
			{
				return this.context.modules.player.createResourceChangeStat(((global::evtedor.ResourceChangeReason) (reasonOrStat) ), null);
			}
			
			return reasonOrStat;
		}
		
		
		public virtual int getCardCount(string defId, int level)
		{
			// Counts are keyed by defId, then by the level as a string. A missing key reads as
			// zero.
			object count = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroAbilityCards", defId, global::haxe.root.Std.@string(level)}));
			return ( (( count != null )) ? (global::haxe.lang.Runtime.toInt(count)) : (0) );
		}
		
		
		/// <summary>
		/// The last argument is a ResourceChangeReason or a stat already made for it.
		/// </summary>
		public virtual void addHeroAbilityCardItems(string defId, int level, int count, object reasonOrStat)
		{
			// Only the card def's existence is checked; the level is stored as given.
			if (( this.context.defs._get(new global::haxe.root.Array(new object[]{"heroAbilityCards", defId})) == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Нет такой карты способности: ", defId));
			}
			
			// The new count is written before the stat is logged.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroAbilityCards", defId, global::haxe.root.Std.@string(level)}), ((object) (( this.getCardCount(defId, level) + count )) ));
			object stat = this.toStat(reasonOrStat);
			if (( stat != null ))
			{
				global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.receiveItem(stat, defId, "heroAbilityCard", count);
			}
			
		}
		
		
		public virtual void removeHeroAbilityCardItems(string defId, int level, int count, object reasonOrStat)
		{
			int have = this.getCardCount(defId, level);
			// Asking for more than is held throws before storage or stats change.
			if (( have < count ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Недостаточно карт способности: ", defId), global::haxe.root.Std.@string(level)));
			}
			
			// Removing exactly the held count deletes the level key instead of storing zero, so
			// the stored map lists only levels the player actually has.
			if (( have == count ))
			{
				this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroAbilityCards", defId, global::haxe.root.Std.@string(level)}));
			}
			else
			{
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroAbilityCards", defId, global::haxe.root.Std.@string(level)}), ((object) (( have - count )) ));
			}
			
			object stat = this.toStat(reasonOrStat);
			if (( stat != null ))
			{
				global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.spendItem(stat, defId, "heroAbilityCard", count);
			}
			
		}
		
		
		public virtual object getHero(int heroId)
		{
			// Heroes are stored under their id as a string, and a missing hero throws.
			object hero = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId)}));
			if (( hero == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Нет такого героя: ", global::haxe.root.Std.@string(heroId)));
			}
			
			return hero;
		}
		
		
		/// <summary>
		/// Slots open at an expertise level: the additionalAbilitySlots of that level and the ones
		/// below, at most expertiseSettings.maxAbilitySlots.
		/// </summary>
		public virtual int getOpenSlotsCount(int expertiseLevel)
		{
			// Sums levels 0 through expertiseLevel inclusive, then caps the sum at the maximum.
			// With additionalAbilitySlots of 1, 0 and 2 and expertise level 2, the sum is 3.
			// Without a levels def no slots are open, and expertise levels past the array end add
			// nothing.
			global::haxe.root.Array levels = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroExpertiseLevels"}))) );
			int open = 0;
			int i = 0;
			while (( ( levels != null ) && ( i <= expertiseLevel ) && ( i < levels.length ) ))
			{
				object slots = global::haxe.lang.Runtime.getField(levels.__get(i++), "additionalAbilitySlots", 472754738, false);
				open += ( (( slots != null )) ? (global::haxe.lang.Runtime.toInt(slots)) : (0) );
			}
			
			int max = this.getMaxSlotsCount();
			return ( (( open > max )) ? (max) : (open) );
		}
		
		
		public virtual int getMaxSlotsCount()
		{
			// A missing maxAbilitySlots gives 0, and then updateHeroAbilitySlots touches no slot.
			object max = this.context.defs._get(new global::haxe.root.Array(new object[]{"expertiseSettings", "maxAbilitySlots"}));
			return ( (( max != null )) ? (global::haxe.lang.Runtime.toInt(max)) : (0) );
		}
		
		
		/// <summary>
		/// Brings the hero's slots in line with its expertise level: slots up to the open count that
		/// are blocked or missing become empty, the rest are blocked; filled slots stay.
		/// </summary>
		public virtual void updateHeroAbilitySlots(int heroId)
		{
			object hero = this.getHero(heroId);
			// types gives each slot index its ability type. An index past its end gets a null
			// type, and a slot with a null type accepts any card in setAbilityIntoSlot.
			global::haxe.root.Array types = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroes", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)), "abilityTypes"}))) );
			object expertise = global::haxe.lang.Runtime.getField(hero, "expertiseLevel", 1578832691, false);
			// A hero without an expertiseLevel counts as level 0.
			int open = this.getOpenSlotsCount(( (( expertise != null )) ? (global::haxe.lang.Runtime.toInt(expertise)) : (0) ));
			object slots = global::haxe.lang.Runtime.getField(hero, "abilitySlots", 1537484459, false);
			int max = this.getMaxSlotsCount();
			int i = 0;
			while (( i < max ))
			{
				object slot = ( (( slots != null )) ? (global::haxe.root.Reflect.field(slots, global::haxe.root.Std.@string(i))) : (null) );
				string state = ( (( slot != null )) ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(slot, "state", 67859985, true))) : (null) );
				// Worked case: open 2, max 4, stored slots {0: Filled, 1: Blocked}. Slot 0 stays
				// Filled, slot 1 becomes Empty, and the missing slots 2 and 3 become Blocked.
				string newState = ( (( i < open )) ? (( (( state == "Filled" )) ? ("Filled") : ("Empty") )) : ("Blocked") );
				// Only slots whose state changes are written. A Filled slot inside the open count
				// matches its state, so it is skipped and keeps its card. The write holds only
				// state and type.
				if (( newState != state ))
				{
					string type = ( (( ( types != null ) && ( i < types.length ) )) ? (global::haxe.lang.Runtime.toString(types.__get(i))) : (null) );
					this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "abilitySlots", global::haxe.root.Std.@string(i)}), new global::haxe.lang.DynamicObject(new int[]{67859985, 1292432058}, new object[]{newState, type}, new int[]{}, new double[]{}));
				}
				
				i++;
			}
			
		}
		
		
		public virtual void checkHeroesAbilitySlots()
		{
			// A player without heroes is left alone. Each stored hero key is parsed back to the
			// int id that updateHeroAbilitySlots expects.
			object heroes = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes"}));
			if (( heroes == null ))
			{
				return;
			}
			
			global::haxe.root.Array ids = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroes);
			int i = 0;
			while (( i < ids.length ))
			{
				this.updateHeroAbilitySlots(global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(global::haxe.lang.Runtime.toString(ids.__get(i++)))));
			}
			
		}
		
		
		public virtual object getSlot(int heroId, int slotIndex)
		{
			// Throws both for a slot that was never created and for a Blocked one, so callers only
			// ever get Empty or Filled slots.
			object slot = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "abilitySlots", global::haxe.root.Std.@string(slotIndex)}));
			if (( ( slot == null ) || ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(slot, "state", 67859985, true)) == "Blocked" ) ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Слот способности закрыт: ", global::haxe.root.Std.@string(slotIndex)));
			}
			
			return slot;
		}
		
		
		/// <summary>
		/// Puts one of the player's cards into the slot; the slot takes only cards of its ability
		/// type, and a card already there goes back to the player.
		/// </summary>
		public virtual void setAbilityIntoSlot(int heroId, int slotIndex, string cardId, int level, global::evtedor.ResourceChangeReason reason, double time)
		{
			object slot = this.getSlot(heroId, slotIndex);
			string type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(slot, "type", 1292432058, true));
			string cardType = global::haxe.lang.Runtime.toString(this.context.defs._get(new global::haxe.root.Array(new object[]{"heroAbilityCards", cardId, "abilityType"})));
			// A slot with a null type takes any card. Otherwise the card def's abilityType must
			// equal the slot's type.
			if (( ( type != null ) && ( cardType != type ) ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Карта не подходит к слоту: ", cardId), global::haxe.root.Std.@string(slotIndex)));
			}
			
			// The old card goes back to stock before the new one is taken. Swapping a card for one
			// of the same id and level therefore works even when the player holds no spare: the
			// count goes 0, then 1, then back to 0.
			if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(slot, "state", 67859985, true)) == "Filled" ))
			{
				this.removeAbilityFromSlot(heroId, slotIndex, reason);
			}
			
			this.removeHeroAbilityCardItems(cardId, level, 1, reason);
			// The slot stores the card as {id, level} and keeps its own type for later checks.
			object ability = new global::haxe.lang.DynamicObject(new int[]{23515}, new object[]{cardId}, new int[]{1919096196}, new double[]{level});
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "abilitySlots", global::haxe.root.Std.@string(slotIndex)}), new global::haxe.lang.DynamicObject(new int[]{67859985, 761356714, 1292432058}, new object[]{"Filled", ability, type}, new int[]{}, new double[]{}));
		}
		
		
		/// <summary>
		/// Takes the card out of the slot back to the player; an empty slot stays as it is.
		/// </summary>
		public virtual void removeAbilityFromSlot(int heroId, int slotIndex, global::evtedor.ResourceChangeReason reason)
		{
			object slot = this.getSlot(heroId, slotIndex);
			// Calling this on an Empty slot changes nothing; getSlot has already thrown for a
			// Blocked or missing one.
			if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(slot, "state", 67859985, true)) != "Filled" ))
			{
				return;
			}
			
			object ability = global::haxe.lang.Runtime.getField(slot, "ability", 761356714, true);
			this.addHeroAbilityCardItems(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(ability, "id", 23515, true)), ((int) (global::haxe.lang.Runtime.getField_f(ability, "level", 1919096196, true)) ), 1, reason);
			// The emptied slot keeps its type, so the next card put into it is still checked
			// against that type.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "abilitySlots", global::haxe.root.Std.@string(slotIndex)}), new global::haxe.lang.DynamicObject(new int[]{67859985, 1292432058}, new object[]{"Empty", global::haxe.lang.Runtime.getField(slot, "type", 1292432058, true)}, new int[]{}, new double[]{}));
		}
		
		
		/// <summary>
		/// Sets all the hero's slots at once from a list of {id, level} (a null id empties the
		/// slot); the slots are emptied from the last to the first before the new cards go in.
		/// </summary>
		public virtual void setHeroAbilitiesInSlots(int heroId, global::haxe.root.Array slots, double time)
		{
			// getHero throws for an unknown hero before any slot changes. A hero without
			// abilitySlots skips the clearing step.
			object heroSlots = global::haxe.lang.Runtime.getField(this.getHero(heroId), "abilitySlots", 1537484459, false);
			if (( heroSlots != null ))
			{
				global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroSlots);
				keys.sort(new global::evtedor.modules.heroes.HeroAbilitiesModule_setHeroAbilitiesInSlots_228__Fun());
				int k = 0;
				while (( k < keys.length ))
				{
					int index = global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(global::haxe.lang.Runtime.toString(keys.__get(k++))));
					// Only the slot indexes the new list covers are emptied. With a list of length
					// 2 and stored slots 0 to 3, slots 0 and 1 are cleared and slots 2 and 3 keep
					// their cards.
					if (( index < slots.length ))
					{
						this.removeAbilityFromSlot(heroId, index, global::evtedor.ResourceChangeReason.ChangeHeroAbility);
					}
					
				}
				
			}
			
			int i = 0;
			while (( i < slots.length ))
			{
				object slot = slots.__get(i);
				string cardId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(slot, "id", 23515, true));
				// A null id leaves the slot Empty after the clearing above. The position in the
				// list is the slot index, so every index in the list must be an open slot.
				if (( cardId != null ))
				{
					this.setAbilityIntoSlot(heroId, i, cardId, ((int) (global::haxe.lang.Runtime.getField_f(slot, "level", 1919096196, true)) ), global::evtedor.ResourceChangeReason.ChangeHeroAbility, time);
				}
				
				i++;
			}
			
			// One HeroAbilitiesChanged client event is queued on the transaction's changes, after
			// all slots are set.
			this.context.modules.transaction.changes.push(global::evtedor.core.Change.ClientEvent(global::evtedor.client.ClientEvent.HeroAbilitiesChanged(heroId)));
		}
		
		
		/// <summary>
		/// A hero that leaves gives the cards of its slots back to the player.
		/// </summary>
		public virtual void removeHeroAbilities(int heroId, global::evtedor.ResourceChangeReason reason)
		{
			// A missing hero, or one without slots, returns quietly instead of throwing as getHero
			// would.
			object hero = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId)}));
			object heroSlots = ( (( hero != null )) ? (global::haxe.lang.Runtime.getField(hero, "abilitySlots", 1537484459, false)) : (null) );
			if (( heroSlots == null ))
			{
				return;
			}
			
			global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroSlots);
			keys.sort(new global::evtedor.modules.heroes.HeroAbilitiesModule_removeHeroAbilities_205__Fun());
			int k = 0;
			while (( k < keys.length ))
			{
				object slot = global::haxe.root.Reflect.field(heroSlots, global::haxe.lang.Runtime.toString(keys.__get(k++)));
				if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(slot, "state", 67859985, true)) == "Filled" ))
				{
					object ability = global::haxe.lang.Runtime.getField(slot, "ability", 761356714, true);
					this.addHeroAbilityCardItems(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(ability, "id", 23515, true)), ((int) (global::haxe.lang.Runtime.getField_f(ability, "level", 1919096196, true)) ), 1, reason);
				}
				
			}
			
			// The whole abilitySlots object is deleted after its cards go back to stock, so a
			// later updateHeroAbilitySlots builds the slots again from scratch.
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "abilitySlots"}));
		}
		
		
		/// <summary>
		/// Sells cards for the sellCost of their level.
		/// </summary>
		public virtual void sellHeroAbilityCardItems(string id, int level, int count)
		{
			object levelDef = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroAbilityCards", id, "levels"}))) ).__get(level);
			// Cards are removed first, and removal throws when fewer than count are held, before
			// any resources are added. Both steps are logged as a StorageItemSold of this id.
			this.removeHeroAbilityCardItems(id, level, count, global::evtedor.ResourceChangeReason.StorageItemSold(id));
			object sellCost = global::haxe.lang.Runtime.getField(levelDef, "sellCost", 605071103, false);
			if (( sellCost != null ))
			{
				// The payout is sellCost scaled by count through ResourceTools.mul: a sellCost of
				// 10 of a resource for 3 cards adds 30. A level without a sellCost gives nothing
				// for the removed cards.
				this.context.modules.player.addResources(global::evtedor.ResourceTools.mul(sellCost, ((double) (count) )), global::evtedor.ResourceChangeReason.StorageItemSold(id));
			}
			
		}
		
		
		/// <summary>
		/// The workshop turns upgradeSlotsRequired cards of one level into one card of the next
		/// level, for the upgrade entry's cost and restriction.
		/// </summary>
		public virtual void sacrificeCardsToLevelUpAbilities(string itemsId, int level)
		{
			object settings = this.context.defs._get(new global::haxe.root.Array(new object[]{"workshopAbilitiesUpgradeSettings"}));
			global::haxe.root.Array entries = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(settings, "upgradeEntries", 1855630356, true)) );
			global::haxe.root.Array levels = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroAbilityCards", itemsId, "levels"}))) );
			// entries[level] describes the step from level to level+1, so both that entry and the
			// level def for level+1 must exist. With 3 card levels, level 1 can go up to 2, but
			// level 2 throws.
			if (( ( level >= entries.length ) || ( ( level + 1 ) >= levels.length ) ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Карта уже максимального уровня: ", itemsId));
			}
			
			object entry = entries.__get(level);
			object restriction = global::haxe.lang.Runtime.getField(entry, "upgradeRestriction", 1103569104, false);
			if (( restriction != null ))
			{
				// The restriction is checked before any cards or resources move.
				this.context.modules.restrictions.ensureRestrictionsMet(restriction);
			}
			
			// The required cards are removed first, then the cost is spent, then the card of the
			// next level is added, all logged as LevelUpHeroAbility.
			this.removeHeroAbilityCardItems(itemsId, level, ((int) (global::haxe.lang.Runtime.getField_f(settings, "upgradeSlotsRequired", 1565316344, true)) ), global::evtedor.ResourceChangeReason.LevelUpHeroAbility);
			object cost = global::haxe.lang.Runtime.getField(entry, "upgradeCost", 1866210569, false);
			if (( cost != null ))
			{
				this.context.modules.player.spendResources(cost, global::evtedor.ResourceChangeReason.LevelUpHeroAbility, null, null);
			}
			
			this.addHeroAbilityCardItems(itemsId, ( level + 1 ), 1, global::evtedor.ResourceChangeReason.LevelUpHeroAbility);
		}
		
		
		/// <summary>
		/// Gives the tutorial card of the slot type (one of ReservedDefId.AbilitiesTutorialCards)
		/// and returns its id, or null when there is none.
		/// </summary>
		public virtual string addAbilitiesCardsForTutorial(string slotType)
		{
			// Cards are tried in the list's order. The first whose abilityType matches the slot
			// type is given at level 0.
			global::haxe.root.Array cards = ((global::haxe.root.Array) (global::evtedor.ReservedDefId.AbilitiesTutorialCards) );
			int i = 0;
			while (( i < cards.length ))
			{
				string cardId = global::haxe.lang.Runtime.toString(cards.__get(i++));
				if (( global::haxe.lang.Runtime.toString(this.context.defs._get(new global::haxe.root.Array(new object[]{"heroAbilityCards", cardId, "abilityType"}))) == slotType ))
				{
					this.addHeroAbilityCardItems(cardId, 0, 1, global::evtedor.ResourceChangeReason.Tutorial);
					return cardId;
				}
				
			}
			
			return null;
		}
		
		
		public virtual string getBonusForAbility(string id)
		{
			// The set a card belongs to is its def's setId.
			return global::haxe.lang.Runtime.toString(this.context.defs._get(new global::haxe.root.Array(new object[]{"heroAbilityCards", id, "setId"})));
		}
		
		
		public virtual global::haxe.root.Array getAbilitiesForBonus(object bonusDef, int rank)
		{
			global::haxe.root.Array result = new global::haxe.root.Array(new object[]{});
			global::haxe.root.Array abilities = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(bonusDef, "abilities", 1370543240, true)) );
			global::haxe.root.Array ranks = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(bonusDef, "ranks", 1679796551, true)) );
			// Every card of the set gets the same level: the abilitiesLevel of the given rank.
			double level = global::haxe.lang.Runtime.getField_f(ranks.__get(rank), "abilitiesLevel", 518538204, true);
			int i = 0;
			while (( i < abilities.length ))
			{
				// Each entry has the {id, level} shape that slots use for their ability.
				result.push(new global::haxe.lang.DynamicObject(new int[]{23515}, new object[]{abilities.__get(i++)}, new int[]{1919096196}, new double[]{level}));
			}
			
			return result;
		}
		
		
		/// <summary>
		/// The set bonuses the filled slots complete, as {id, rank}: a set counts when all its cards
		/// are slotted, at the highest rank whose abilitiesLevel the lowest of their levels reaches.
		/// </summary>
		public virtual global::haxe.root.Array getAbilitySetBonuses(object slots)
		{
			global::haxe.root.Array result = new global::haxe.root.Array(new object[]{});
			object bonuses = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroAbilitySetBonuses"}));
			// Returns an empty result when there are no set bonus defs or the hero has no slots.
			if (( ( bonuses == null ) || ( slots == null ) ))
			{
				return result;
			}
			
			// levels maps each slotted card id to its level. When one id sits in two slots, the
			// slot later in field order decides the level.
			object levels = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			global::haxe.root.Array slotKeys = global::haxe.root.Reflect.fields(slots);
			int s = 0;
			while (( s < slotKeys.length ))
			{
				object slot = global::haxe.root.Reflect.field(slots, global::haxe.lang.Runtime.toString(slotKeys.__get(s++)));
				if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(slot, "state", 67859985, true)) == "Filled" ))
				{
					object ability = global::haxe.lang.Runtime.getField(slot, "ability", 761356714, true);
					global::haxe.root.Reflect.setField(levels, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(ability, "id", 23515, true)), global::haxe.lang.Runtime.getField(ability, "level", 1919096196, true));
				}
				
			}
			
			global::haxe.root.Array bonusIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(bonuses);
			int b = 0;
			while (( b < bonusIds.length ))
			{
				string bonusId = global::haxe.lang.Runtime.toString(bonusIds.__get(b++));
				object bonus = global::haxe.root.Reflect.field(bonuses, bonusId);
				global::haxe.root.Array abilities = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(bonus, "abilities", 1370543240, true)) );
				// A minLevel of -1 means no level has been seen yet. Any card of the set that is
				// not slotted resets it to -1 and stops the scan, so that set is skipped.
				double minLevel = -1;
				int a = 0;
				while (( a < abilities.length ))
				{
					object level = global::haxe.root.Reflect.field(levels, global::haxe.lang.Runtime.toString(abilities.__get(a++)));
					if (( level == null ))
					{
						minLevel = -1;
						break;
					}
					
					if (( ( minLevel < 0 ) || ( global::haxe.lang.Runtime.toDouble(level) < minLevel ) ))
					{
						minLevel = global::haxe.lang.Runtime.toDouble(level);
					}
					
				}
				
				if (( minLevel < 0 ))
				{
					continue;
				}
				
				global::haxe.root.Array ranks = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(bonus, "ranks", 1679796551, true)) );
				int rank = -1;
				int r = 0;
				while (( r < ranks.length ))
				{
					// Ranks are scanned to the end, and the last one whose abilitiesLevel is at
					// most minLevel wins. Ranks needing 0, 2 and 4 with minLevel 3 give rank 1.
					if (( global::haxe.lang.Runtime.getField_f(ranks.__get(r), "abilitiesLevel", 518538204, true) <= minLevel ))
					{
						rank = r;
					}
					
					r++;
				}
				
				// When even the first rank needs more than minLevel, the set adds nothing.
				if (( rank >= 0 ))
				{
					result.push(new global::haxe.lang.DynamicObject(new int[]{23515}, new object[]{bonusId}, new int[]{1269058988}, new double[]{rank}));
				}
				
			}
			
			return result;
		}
		
		
		public virtual global::haxe.root.Array getHeroAbilitySetBonuses(int heroId)
		{
			return this.getAbilitySetBonuses(global::haxe.lang.Runtime.getField(this.getHero(heroId), "abilitySlots", 1537484459, false));
		}
		
		
		/// <summary>
		/// The effects a set bonus {id, rank} gives.
		/// </summary>
		public virtual global::haxe.root.Array getAbilitySetEfects(object setBonus)
		{
			object bonus = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroAbilitySetBonuses", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(setBonus, "id", 23515, true))}));
			object rank = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(bonus, "ranks", 1679796551, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(setBonus, "rank", 1269058988, true)) ));
			// Returns a copy of the rank's effects array, so callers can push to it without
			// changing the def's array.
			return ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(rank, "effects", 776725698, true)) ).copy();
		}
		
		
		/// <summary>
		/// The effects of the slotted cards, then those of the set bonuses they complete.
		/// </summary>
		public virtual global::haxe.root.Array getAbilityEffectsForHero(object hero)
		{
			// A hero without slots has no ability effects.
			global::haxe.root.Array result = new global::haxe.root.Array(new object[]{});
			object slots = global::haxe.lang.Runtime.getField(hero, "abilitySlots", 1537484459, false);
			if (( slots == null ))
			{
				return result;
			}
			
			global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(slots);
			int i = 0;
			while (( i < keys.length ))
			{
				object slot = global::haxe.root.Reflect.field(slots, global::haxe.lang.Runtime.toString(keys.__get(i++)));
				if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(slot, "state", 67859985, true)) == "Filled" ))
				{
					object ability = global::haxe.lang.Runtime.getField(slot, "ability", 761356714, true);
					// Each filled slot reads the effects from its card's level def, in orderedKeys
					// order. A level def without effects adds nothing.
					object levelDef = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroAbilityCards", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(ability, "id", 23515, true)), "levels"}))) ).__get(((int) (global::haxe.lang.Runtime.getField_f(ability, "level", 1919096196, true)) ));
					global::haxe.root.Array effects = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(levelDef, "effects", 776725698, false)) );
					int e = 0;
					while (( ( effects != null ) && ( e < effects.length ) ))
					{
						result.push(effects.__get(e++));
					}
					
				}
				
			}
			
			// Set bonus effects are appended after all card effects, in the order
			// getAbilitySetBonuses returns them.
			global::haxe.root.Array sets = this.getAbilitySetBonuses(slots);
			int j = 0;
			while (( j < sets.length ))
			{
				global::haxe.root.Array setEffects = this.getAbilitySetEfects(sets.__get(j++));
				int e = 0;
				while (( e < setEffects.length ))
				{
					result.push(setEffects.__get(e++));
				}
				
			}
			
			return result;
		}
		
		
		public virtual global::haxe.root.Array getHeroAbilityEffects(int heroId)
		{
			// getHero throws for an unknown id, while getAbilityEffectsForHero works on any hero
			// object that has slots.
			return this.getAbilityEffectsForHero(this.getHero(heroId));
		}
		
	}
}
