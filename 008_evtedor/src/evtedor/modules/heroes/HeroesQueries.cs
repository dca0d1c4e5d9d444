/*
 * Answers questions about heroes from the defs and the player's stored data without writing to
 * either. Fusion limits come from the heroFuses table through getFuseDef, which clamps the index
 * so high fusion counters reuse the last entry. Stats combine three tables: level multipliers from
 * heroBoostLevels, fusion multipliers from heroFuses and percent bonuses from heroExpertiseLevels.
 * The rare boost sums the donors first and then picks a level. getSquadHeroRelativeHealth ties
 * these together: it finds the squad's hero, recomputes its full health with calculateHeroStats
 * and divides the saved health by it.
 */
namespace evtedor.modules.heroes
{
	/// <summary>
	/// Read-only facts about heroes: limits by fusion (heroFuses), expertise levels, stats, rare
	/// heroes (a rareReceipt in the def), and whether a hero can be used now.
	/// </summary>
	public class HeroesQueries : global::haxe.lang.HxObject
	{
		public HeroesQueries(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public HeroesQueries(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.npcChains.NpcChainQueries chainQueries, global::evtedor.modules.player.PlayerQueries playerQueries, global::evtedor.modules.heroes.HeroesRentModule heroesRent)
		{
			global::evtedor.modules.heroes.HeroesQueries.__hx_ctor_rambo_modules_heroes_HeroesQueries(this, storage, defs, chainQueries, playerQueries, heroesRent);
		}
		
		
		/// <summary>
		/// Only stores the collaborators; none of them is checked for null here.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_heroes_HeroesQueries(global::evtedor.modules.heroes.HeroesQueries __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.npcChains.NpcChainQueries chainQueries, global::evtedor.modules.player.PlayerQueries playerQueries, global::evtedor.modules.heroes.HeroesRentModule heroesRent)
		{
			__hx_this.storage = storage;
			__hx_this.defs = defs;
			__hx_this.chainQueries = chainQueries;
			__hx_this.playerQueries = playerQueries;
			__hx_this.heroesRent = heroesRent;
		}
		
		
		public global::evtedor.core.DataStorage storage;
		
		public global::evtedor.core.DefStorage defs;
		
		public global::evtedor.modules.npcChains.NpcChainQueries chainQueries;
		
		public global::evtedor.modules.player.PlayerQueries playerQueries;
		
		public global::evtedor.modules.heroes.HeroesRentModule heroesRent;
		
		/// <summary>
		/// Picks the heroFuses entry for a fusion counter and uses the last entry for any counter
		/// past the end. With 5 entries, counter 2 reads index 2 and counter 7 reads index 4.
		/// </summary>
		public virtual object getFuseDef(int fusionCounter)
		{
			global::haxe.root.Array fuses = ((global::haxe.root.Array) (this.defs._get(new global::haxe.root.Array(new object[]{"heroFuses"}))) );
			return fuses.__get(( (( fusionCounter < fuses.length )) ? (fusionCounter) : (( fuses.length - 1 )) ));
		}
		
		
		/// <summary>
		/// Both limits read a field of the clamped fuse entry, so they stop growing once the
		/// counter passes the end of the table.
		/// </summary>
		public virtual int getMaxHeroLevel(int fusionCounter)
		{
			return ((int) (global::haxe.lang.Runtime.getField_f(this.getFuseDef(fusionCounter), "maxHeroLevel", 1178174438, true)) );
		}
		
		
		public virtual int getHeroSlotsCount(int fusionCounter)
		{
			return ((int) (global::haxe.lang.Runtime.getField_f(this.getFuseDef(fusionCounter), "skillSlots", 1302228324, true)) );
		}
		
		
		/// <summary>
		/// The highest expertise level whose requiredPoints the points reach.
		/// </summary>
		public virtual int getExpertiseLevel(int points)
		{
			// Scans every entry without stopping early, so the result is the last index whose
			// requiredPoints the points reach. With requiredPoints 0, 100 and 250, 180 points give
			// 1 and 250 points give 2. Points below every entry, or an empty table, give 0.
			global::haxe.root.Array levels = ((global::haxe.root.Array) (this.defs._get(new global::haxe.root.Array(new object[]{"heroExpertiseLevels"}))) );
			int level = 0;
			int i = 0;
			while (( i < levels.length ))
			{
				if (( global::haxe.lang.Runtime.getField_f(levels.__get(i), "requiredPoints", 1784604898, true) <= points ))
				{
					level = i;
				}
				
				i++;
			}
			
			return level;
		}
		
		
		/// <summary>
		/// A rare hero is one made from other heroes (its def has a rareReceipt). With
		/// checkExistance an unknown def throws instead of counting as not rare.
		/// </summary>
		public virtual bool checkRareHero(string defId, bool checkExistance)
		{
			// Rarity depends only on whether rareReceipt is present, not on what it holds.
			object def = this.defs._get(new global::haxe.root.Array(new object[]{"heroes", defId}));
			if (( def == null ))
			{
				if (checkExistance)
				{
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Нет такого героя: ", defId));
				}
				
				return false;
			}
			
			return ( global::haxe.lang.Runtime.getField(def, "rareReceipt", 928283574, false) != null );
		}
		
		
		/// <summary>
		/// The boost a rare hero gets from its donors: their summed exp, fusion counters and
		/// expertise points, each scaled by its coefficient of rareHeroesSettings.donorSacrificeCoefs
		/// and rounded down; the level is the highest of heroBoostLevels whose requiredExp, scaled
		/// by the rare hero boost coefficient, that exp reaches, up to the fusion's maxHeroLevel.
		/// </summary>
		public virtual object calculateDonorsRareBoostData(global::haxe.root.Array heroIds)
		{
			// The sums are kept as doubles and floored only after scaling, so a fractional
			// coefficient acts on the total. For example, two donors with fusionCounter 1 each and
			// fuseCoef 0.5 give floor(2 × 0.5) = 1, whereas flooring each donor's share would give
			// 0.
			object coefs = this.defs._get(new global::haxe.root.Array(new object[]{"rareHeroesSettings", "donorSacrificeCoefs"}));
			double exp = 0.0;
			double fusionCounter = 0.0;
			double expertisePoints = 0.0;
			int i = 0;
			while (( i < heroIds.length ))
			{
				// The index moves inside the lookup before the null check, so a missing hero is
				// skipped without stalling the loop. Absent fields count as 0.
				object hero = this.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroIds.__get(i++))}));
				if (( hero == null ))
				{
					continue;
				}
				
				exp += global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(hero, "exp", 5049501, false) ?? 0.0);
				fusionCounter += global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(hero, "fusionCounter", 245947224, false) ?? 0.0);
				expertisePoints += global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(hero, "expertisePoints", 1282674068, false) ?? 0.0);
			}
			
			int rareFusionCounter = ((int) (global::System.Math.Floor(fusionCounter * global::haxe.lang.Runtime.getField_f(coefs, "fuseCoef", 445231694, true))) );
			int rareExp = ((int) (global::System.Math.Floor(exp * global::haxe.lang.Runtime.getField_f(coefs, "expCoef", 206175562, true))) );
			double boostCoef = global::haxe.lang.Runtime.toDouble(this.defs._get(new global::haxe.root.Array(new object[]{"rareHeroesSettings", "rareHeroCoefs", "boostCoef"})));
			global::haxe.root.Array boostLevels = ((global::haxe.root.Array) (this.defs._get(new global::haxe.root.Array(new object[]{"heroBoostLevels"}))) );
			// maxLevel comes from the boosted fusion counter, so the donors' fusion caps the level
			// their exp can buy.
			int maxLevel = this.getMaxHeroLevel(rareFusionCounter);
			int level = 0;
			// Climbs while the next level exists, stays within the cap, and its requiredExp ×
			// boostCoef is covered. With requiredExp 0, 100 and 300, boostCoef 1.5 and rareExp
			// 200, it stops at level 1, since 300 × 1.5 = 450 > 200.
			while (( ( level < maxLevel ) && ( ( level + 1 ) < boostLevels.length ) && ( ( global::haxe.lang.Runtime.getField_f(boostLevels.__get(( level + 1 )), "requiredExp", 231610494, true) * boostCoef ) <= rareExp ) ))
			{
				level++;
			}
			
			// Only the floored expertise points are returned; the expertise level is left to
			// whoever applies the boost.
			return new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{245947224, 1282674068, 1919096196}, new double[]{((double) (rareFusionCounter) ), global::System.Math.Floor(expertisePoints * global::haxe.lang.Runtime.getField_f(coefs, "expertiseCoef", 1294483262, true)), ((double) (level) )});
		}
		
		
		/// <summary>
		/// The def's baseStats, scaled by the statsMultiplier of the level (heroBoostLevels) and of
		/// the fusion (heroFuses) where they name one, plus the expertise level's health and damage
		/// bonus in percent.
		/// </summary>
		public virtual object calculateHeroStatsByDef(object heroDef, int level, int fusionCounter, int expertiseLevel)
		{
			object baseStats = global::haxe.lang.Runtime.getField(heroDef, "baseStats", 334504014, true);
			double multiplier = 1.0;
			global::haxe.root.Array boostLevels = ((global::haxe.root.Array) (this.defs._get(new global::haxe.root.Array(new object[]{"heroBoostLevels"}))) );
			// A missing table, a level past its end or a missing statsMultiplier leaves the level
			// factor at 1. The fuse factor behaves the same way when its entry has no
			// statsMultiplier.
			object levelMultiplier = ( (( ( boostLevels != null ) && ( level < boostLevels.length ) )) ? (global::haxe.lang.Runtime.getField(boostLevels.__get(level), "statsMultiplier", 938729088, false)) : (null) );
			if (( levelMultiplier != null )) multiplier *= global::haxe.lang.Runtime.toDouble(levelMultiplier);
			object fuseMultiplier = global::haxe.lang.Runtime.getField(this.getFuseDef(fusionCounter), "statsMultiplier", 938729088, false);
			if (( fuseMultiplier != null )) multiplier *= global::haxe.lang.Runtime.toDouble(fuseMultiplier);
			double healthBonus = 0.0;
			double damageBonus = 0.0;
			global::haxe.root.Array expertiseLevels = ((global::haxe.root.Array) (this.defs._get(new global::haxe.root.Array(new object[]{"heroExpertiseLevels"}))) );
			// An expertiseLevel of -1, which getSquadHeroRelativeHealth passes for a hero without
			// one, or a level past the table end adds no bonus.
			if (( ( expertiseLevel >= 0 ) && ( expertiseLevels != null ) && ( expertiseLevel < expertiseLevels.length ) ))
			{
				object expertise = expertiseLevels.__get(expertiseLevel);
				object health = global::haxe.lang.Runtime.getField(expertise, "healthBonus", 2105145443, false);
				object damage = global::haxe.lang.Runtime.getField(expertise, "damageBonus", 391336880, false);
				healthBonus = ( (( health != null )) ? (global::haxe.lang.Runtime.toDouble(health)) : (0.0) );
				damageBonus = ( (( damage != null )) ? (global::haxe.lang.Runtime.toDouble(damage)) : (0.0) );
			}
			
			// The int cast truncates toward zero after all factors apply. Damage 100 with
			// multipliers 1.5 and 2 and damageBonus 10 gives 100 × 3 × 1.1 = 330. Health 75 under
			// the same factors gives 247.5, which becomes 247.
			return new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{501518447, 2097555612}, new double[]{((double) (((int) (( ( global::haxe.lang.Runtime.getField_f(baseStats, "damage", 501518447, true) * multiplier ) * ( 1 + ( damageBonus / 100 ) ) ))) )), ((double) (((int) (( ( global::haxe.lang.Runtime.getField_f(baseStats, "health", 2097555612, true) * multiplier ) * ( 1 + ( healthBonus / 100 ) ) ))) ))});
		}
		
		
		public virtual object calculateHeroStats(string defId, int level, int fusionCounter, int expertiseLevel)
		{
			// Throws on an unknown def before any table is read.
			object def = this.defs._get(new global::haxe.root.Array(new object[]{"heroes", defId}));
			if (( def == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Нет такого героя: ", defId));
			}
			
			return this.calculateHeroStatsByDef(def, level, fusionCounter, expertiseLevel);
		}
		
		
		/// <summary>
		/// Returns null for an unknown id; checkHeroAvailability turns that null into an error.
		/// </summary>
		public virtual object getHero(int heroId)
		{
			return this.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId)}));
		}
		
		
		/// <summary>
		/// Throws unless the hero exists, is alive at the time and is not held by an npc chain.
		/// </summary>
		public virtual void checkHeroAvailability(int heroId, double time)
		{
			object hero = this.getHero(heroId);
			if (( hero == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Нет такого героя: ", global::haxe.root.Std.@string(heroId)));
			}
			
			object deathEndTime = global::haxe.lang.Runtime.getField(hero, "deathEndTime", 823340212, false);
			// Death blocks the hero only while deathEndTime lies after time. At or past that time
			// the hero is usable again, and a hero without deathEndTime counts as alive.
			if (( ( deathEndTime != null ) && ( global::haxe.lang.Runtime.toDouble(deathEndTime) > time ) ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Герой мёртв: ", global::haxe.root.Std.@string(heroId)));
			}
			
			// Any npcChainId, whatever its value, marks the hero as taken.
			if (( global::haxe.lang.Runtime.getField(hero, "npcChainId", 519344987, false) != null ))
			{
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Герой занят в цепочке: ", global::haxe.root.Std.@string(heroId)));
			}
			
		}
		
		
		/// <summary>
		/// The newest hero of the def, or -1 when the player has none.
		/// </summary>
		public virtual int getLastHeroIdByDefId(string defId)
		{
			object heroes = this.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes"}));
			int result = -1;
			if (( heroes == null ))
			{
				return result;
			}
			
			// Hero ids are storage keys, so each key is parsed back to an int for comparison. The
			// greatest id of the def wins, which is the newest hero since HeroManager.addHero
			// hands out increasing ids.
			global::haxe.root.Array ids = global::haxe.root.Reflect.fields(heroes);
			int i = 0;
			while (( i < ids.length ))
			{
				string id = global::haxe.lang.Runtime.toString(ids.__get(i++));
				int heroId = global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(id));
				if (( ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(heroes, id), "defId", 1461859584, true)) == defId ) && ( heroId > result ) ))
				{
					result = heroId;
				}
				
			}
			
			return result;
		}
		
		
		/// <summary>
		/// The health the squad's hero kept from earlier battles (savedHeroHealth of the squad, or
		/// of the chain's squad) over its full health; 1 when nothing is saved.
		/// </summary>
		public virtual double getSquadHeroRelativeHealth(string squadId, string chainDefId)
		{
			// A chainDefId selects the squad inside that npc chain; without one, the player's own
			// squads are used.
			object squad = ( (( chainDefId != null )) ? (this.storage._get(new global::haxe.root.Array(new object[]{"self", "npcChains", chainDefId, "squads", squadId}))) : (this.storage._get(new global::haxe.root.Array(new object[]{"self", "squads", squadId}))) );
			object saved = ( (( squad != null )) ? (global::haxe.lang.Runtime.getField(squad, "savedHeroHealth", 518482333, false)) : (null) );
			object heroId = ( (( squad != null )) ? (global::haxe.lang.Runtime.getField(squad, "heroId", 138734197, false)) : (null) );
			// Without a saved value or a hero id, the hero counts as at full health.
			if (( ( saved == null ) || ( heroId == null ) ))
			{
				return 1.0;
			}
			
			object hero = this.getHero(global::haxe.lang.Runtime.toInt(heroId));
			object expertiseLevel = global::haxe.lang.Runtime.getField(hero, "expertiseLevel", 1578832691, false);
			// Full health is recomputed from the hero's current level, fusion and expertise. A
			// missing expertiseLevel is passed as -1 so that no bonus applies.
			double full = global::haxe.lang.Runtime.getField_f(this.calculateHeroStats(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)), ((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) ), ( (( expertiseLevel != null )) ? (global::haxe.lang.Runtime.toInt(expertiseLevel)) : (-1) )), "health", 2097555612, true);
			// Guards the division when the stats give no health.
			if (( full <= 0 ))
			{
				return 1.0;
			}
			
			double relative = ( global::haxe.lang.Runtime.toDouble(saved) / full );
			// The ratio is capped at 1. A saved 450 of a full 600 gives 0.75, while a saved 700 of
			// 600 gives 1.
			return ( (( relative > 1.0 )) ? (1.0) : (relative) );
		}
		
	}
}
