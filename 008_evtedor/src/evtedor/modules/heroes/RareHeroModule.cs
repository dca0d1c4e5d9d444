/*
 * Runs the two rare hero actions that consume other heroes, and the rare skill cycle that follows
 * them. bornRareHero checks the donors against the receipt, pays, takes the boost from
 * HeroesQueries before the donors are removed, and adds the new hero. The skill cycle runs in
 * order: sacrificeHeroesForRareSkill or changeRandomRareSkill call rollRareSkill, which stores a
 * pending notAppliedRareSkill. setRareSkill then makes that roll the hero's rareSkillId, and
 * clearNotAppliedRareSkillData resets the pending roll, the change count and the dropped list.
 * Every hero read goes through getHero, so an unknown id throws.
 */
namespace evtedor.modules.heroes
{
	/// <summary>
	/// Rare heroes: made from the donor heroes their def's rareReceipt names (with the boost the
	/// donors give, HeroesQueries.calculateDonorsRareBoostData), and given a rare
	/// skill rolled (by hero, from rareHeroesSettings.hqLevelWeights) for sacrificed heroes; a roll
	/// is kept as notAppliedRareSkill until it is set or rerolled.
	/// </summary>
	public class RareHeroModule : global::haxe.lang.HxObject
	{
		public RareHeroModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public RareHeroModule(global::evtedor.Context context)
		{
			global::evtedor.modules.heroes.RareHeroModule.__hx_ctor_evtedor_modules_heroes_RareHeroModule(this, context);
		}
		
		
		protected static void __hx_ctor_evtedor_modules_heroes_RareHeroModule(global::evtedor.modules.heroes.RareHeroModule __hx_this, global::evtedor.Context context)
		{
			__hx_this.context = context;
		}
		
		
		public global::evtedor.Context context;
		
		/// <summary>
		/// Unlike HeroesQueries.getHero, this throws for an unknown id, so callers here read fields
		/// without a null check.
		/// </summary>
		public virtual object getHero(int heroId)
		{
			object hero = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId)}));
			if (( hero == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Нет такого героя: ", global::haxe.root.Std.@string(heroId)));
			}
			
			return hero;
		}
		
		
		/// <summary>
		/// The reason carries the hero's current rareSkillId (which may be absent), defId, level
		/// and fusionCounter with each payment.
		/// </summary>
		public virtual global::evtedor.ResourceChangeReason changeReason(object hero)
		{
			return global::evtedor.ResourceChangeReason.ChangeRareSkill(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "rareSkillId", 1075329738, false)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)), ((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) ));
		}
		
		
		/// <summary>
		/// Sacrifices heroes to roll a rare skill for a rare hero: each victim counts its
		/// fusionCounter + 1, double when it is of the hero's def, and the sum must reach
		/// rareSkillFuseCost. The victims go only after rareSkillCost is paid.
		/// </summary>
		public virtual void sacrificeHeroesForRareSkill(int heroId, global::haxe.root.Array heroes, double time, bool spendReal)
		{
			// An empty list is refused up front instead of reaching the fuse check with a total of
			// 0.
			if (( heroes.length == 0 ))
			{
				throw global::haxe.lang.HaxeException.wrap("Не выбраны герои для жертвы!");
			}
			
			object hero = this.getHero(heroId);
			// With checkExistance true, a def that is no longer known throws rather than being
			// reported as not rare.
			if (( ! (this.context.modules.heroes.queries.checkRareHero(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)), true)) ))
			{
				throw global::haxe.lang.HaxeException.wrap("Редкий навык можно дать только редкому герою!");
			}
			
			// The target must be alive and not held by an npc chain at time.
			this.context.modules.heroes.queries.checkHeroAvailability(heroId, time);
			int totalFuse = 0;
			int i = 0;
			while (( i < heroes.length ))
			{
				int victimId = global::haxe.lang.Runtime.toInt(heroes.__get(i++));
				// Every victim is validated and counted before anything is paid or removed, so a
				// bad victim id throws with nothing changed yet.
				if (( victimId == heroId ))
				{
					throw global::haxe.lang.HaxeException.wrap("Герой не может быть жертвой для себя!");
				}
				
				object victim = this.getHero(victimId);
				// Each victim counts its fusionCounter + 1, and the shift by one doubles that for
				// a victim of the hero's own def. Victims with fusionCounter 0 (same def) and 2
				// (other def) count (0 + 1) × 2 + (2 + 1) = 5.
				int fuse = ( ((int) (global::haxe.lang.Runtime.getField_f(victim, "fusionCounter", 245947224, true)) ) + 1 );
				if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(victim, "defId", 1461859584, true)) == global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)) ))
				{
					fuse = ( fuse << 1 );
				}
				
				totalFuse += fuse;
			}
			
			// The cost is checked against the total rather than per victim, so several weak heroes
			// can add up to the required amount.
			if (( totalFuse < global::haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array(new object[]{"rareHeroesSettings", "rareSkillFuseCost"}))) ))
			{
				throw global::haxe.lang.HaxeException.wrap("Суммарный фьюз героев меньше необходимого для редкого навыка!");
			}
			
			// Payment comes after all checks and before removal, so if spendResources throws, no
			// victim has been removed.
			this.context.modules.player.spendResources(this.context.defs._get(new global::haxe.root.Array(new object[]{"rareHeroesSettings", "rareSkillCost"})), this.changeReason(hero), ((object) (spendReal) ), null);
			i = 0;
			while (( i < heroes.length ))
			{
				this.context.modules.heroes.removeHero(global::haxe.lang.Runtime.toInt(heroes.__get(i++)), time);
			}
			
			// The roll comes last, once the victims are gone.
			this.rollRareSkill(heroId);
		}
		
		
		/// <summary>
		/// Rerolls the pending rare skill for the next of rareSkillChangeCosts.
		/// </summary>
		public virtual void changeRandomRareSkill(int heroId)
		{
			object hero = this.getHero(heroId);
			// A reroll needs a pending roll, so it can only follow a sacrifice or an earlier
			// reroll.
			if (( global::haxe.lang.Runtime.getField(hero, "notAppliedRareSkill", 2004517701, false) == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Нет выпавшего редкого навыка!");
			}
			
			object number = global::haxe.lang.Runtime.getField(hero, "rareSkillChangeNumber", 472367112, false);
			int changeNumber = ( (( number != null )) ? (global::haxe.lang.Runtime.toInt(number)) : (0) );
			global::haxe.root.Array costs = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"rareHeroesSettings", "rareSkillChangeCosts"}))) );
			if (( costs.length > 0 ))
			{
				// The price index is clamped like getFuseDef. With three costs, changes 0, 1 and 2
				// pay each cost in turn, and every later change pays the last one. An empty table
				// makes rerolls free.
				this.context.modules.player.spendResources(costs.__get(( (( changeNumber < costs.length )) ? (changeNumber) : (( costs.length - 1 )) )), this.changeReason(hero), null, null);
			}
			
			// The count rises before the roll and goes back to 0 only in
			// clearNotAppliedRareSkillData.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "rareSkillChangeNumber"}), ((object) (( changeNumber + 1 )) ));
			this.rollRareSkill(heroId);
		}
		
		
		/// <summary>
		/// Rolls one of the rare skills the hero may get and has not dropped yet and keeps it as
		/// notAppliedRareSkill.
		/// </summary>
		public virtual void rollRareSkill(int heroId)
		{
			global::haxe.root.Array weights = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"rareHeroesSettings", "hqLevelWeights"}))) );
			global::haxe.root.Array<object> candidates = new global::haxe.root.Array<object>(new object[]{});
			int i = 0;
			while (( i < weights.length ))
			{
				// Builds the candidate list from hqLevelWeights. The two filters below then narrow
				// it one after the other through each restriction's resolved method.
				candidates.push(weights.__get(i++));
			}
			
			// The headquarter restriction gets the map storage and the restrictions module. The
			// type restriction gets the hero's skill type, looked up by the hero id as a string.
			global::haxe.root.Array filters = new global::haxe.root.Array(new object[]{new global::evtedor.modules.heroskills.restrictions.HeadquarterLevelRareSkillRestriction(this.context.modules.mapStorage, this.context.modules.restrictions), new global::evtedor.modules.heroskills.restrictions.RareSkillTypeRestriction(this.context.defs, this.context.modules.heroSkills.getHeroSkillType(global::haxe.root.Std.@string(heroId)))});
			i = 0;
			while (( i < filters.length ))
			{
				candidates = candidates.filter(new global::haxe.lang.Closure(filters.__get(i++), "resolved", 212892664));
			}
			
			// availableWithoutDropped narrows the candidates by what the control holds for this
			// hero. The weighted pick among the rest uses a RareSkillsRandom built from storage
			// and the hero id.
			global::evtedor.modules.heroskills.sessiondrop.RareSkillDropControl control = new global::evtedor.modules.heroskills.sessiondrop.RareSkillDropControl(this.context.storage, candidates, heroId);
			object picked = new global::evtedor.modules.heroes._RareHeroModule.RareSkillsRandom(this.context.storage, heroId).weightedRandom(control.availableWithoutDropped(), new global::evtedor.modules.heroes.HeroSkillsModule_getRandomSlotSkill_97__Fun());
			// An empty pool throws before anything is stored, so any earlier pending roll stays as
			// it was.
			if (( picked == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Нет доступных редких навыков!");
			}
			
			string skillId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(picked, "skillId", 857480140, true));
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "notAppliedRareSkill"}), new global::haxe.lang.DynamicObject(new int[]{857480140}, new object[]{skillId}, new int[]{}, new double[]{}));
			// The skill is marked as dropped only after it becomes the pending roll, so later
			// rerolls for this hero can leave it out.
			control.markSkillAsDropped(skillId);
		}
		
		
		public virtual void clearNotAppliedRareSkillData(int heroId)
		{
			// Resets the whole cycle: the pending roll and the dropped list are removed, and the
			// next reroll pays the first of rareSkillChangeCosts again.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "rareSkillChangeNumber"}), ((object) (0) ));
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "notAppliedRareSkill"}));
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "droppedRareSkills"}));
		}
		
		
		/// <summary>
		/// Makes the pending roll the hero's rare skill.
		/// </summary>
		public virtual void setRareSkill(int heroId)
		{
			object pending = global::haxe.lang.Runtime.getField(this.getHero(heroId), "notAppliedRareSkill", 2004517701, false);
			if (( pending == null ))
			{
				throw global::haxe.lang.HaxeException.wrap("Нет выпавшего редкого навыка!");
			}
			
			string skillId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(pending, "skillId", 857480140, true));
			// Writing rareSkillId replaces any earlier rare skill of the hero.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "rareSkillId"}), skillId);
			this.clearNotAppliedRareSkillData(heroId);
			// The event and the clan command are queued rather than run here; the clan command is
			// queued only when the player has a clanId.
			this.context.modules.commandEvents.events.push(global::evtedor.Event.AddHeroSkill(heroId, skillId));
			if (( this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "clanId"})) != null ))
			{
				this.context.modules.transaction.changes.push(global::evtedor.core.Change.ExecuteServerCommand("updateClanHeroRareSkill", new global::haxe.root.Array(new object[]{heroId})));
			}
			
		}
		
		
		/// <summary>
		/// Makes a rare hero of defId from the donors its rareReceipt names, in that order: each
		/// donor must be of the named def with at least the named fusionCounter. The donors go once
		/// rareHeroCost is paid.
		/// </summary>
		public virtual void bornRareHero(string defId, global::haxe.root.Array heroes, double time)
		{
			// A def without rareReceipt, or an unknown def, is refused.
			global::haxe.root.Array receipt = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroes", defId, "rareReceipt"}))) );
			if (( receipt == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Герой не редкий: ", defId));
			}
			
			// Donors are matched to receipt entries by position, so the list must have the same
			// length and follow the receipt's order.
			if (( heroes.length != receipt.length ))
			{
				throw global::haxe.lang.HaxeException.wrap("Неверное количество героев-доноров!");
			}
			
			int i = 0;
			while (( i < receipt.length ))
			{
				object need = receipt.__get(i);
				object donor = this.getHero(global::haxe.lang.Runtime.toInt(heroes.__get(i++)));
				// A receipt entry with some def and fusionCounter 2 accepts a donor of that def
				// with fusionCounter 3. It refuses a donor with fusionCounter 1 or one of another
				// def.
				if (( ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(donor, "defId", 1461859584, true)) != global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(need, "defId", 1461859584, true)) ) || ( global::haxe.lang.Runtime.getField_f(donor, "fusionCounter", 245947224, true) < global::haxe.lang.Runtime.getField_f(need, "fusionCounter", 245947224, false) ) ))
				{
					throw global::haxe.lang.HaxeException.wrap("Донор не подходит для редкого героя!");
				}
				
			}
			
			// Payment comes after every donor passes its check and before any donor is removed.
			this.context.modules.player.spendResources(this.context.defs._get(new global::haxe.root.Array(new object[]{"rareHeroesSettings", "rareHeroCost"})), global::evtedor.ResourceChangeReason.CreateRareHero(defId), null, null);
			// The boost must be computed before removal. calculateDonorsRareBoostData reads the
			// donors from storage and skips missing ones, so once they are removed it would sum
			// nothing.
			object boost = this.context.modules.heroes.queries.calculateDonorsRareBoostData(heroes);
			i = 0;
			while (( i < heroes.length ))
			{
				this.context.modules.heroes.removeHero(global::haxe.lang.Runtime.toInt(heroes.__get(i++)), time);
			}
			
			// The new hero receives the boost computed from the donors it replaces.
			this.context.modules.heroes.addHero(defId, new global::haxe.lang.DynamicObject(new int[]{1269059874}, new object[]{true}, new int[]{}, new double[]{}), time, boost);
		}
		
	}
}
