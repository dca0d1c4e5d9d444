/*
 * Tracks each hero's expertise points and expertise level in context storage, plus a player-wide
 * pool of free expertise points that is counted in expertise cards. addBoostExpertise,
 * addFuseExpertise and addTalantExpertise each turn a progression step into a point amount read
 * from defs tables and pass it to addExpertise. addExpertise recomputes the level, notifies
 * expertiseLevelChanged listeners, grows the free pool and queues a server command for clan map
 * heroes. spendExpertiseCards validates the hero and the card count, removes cards through
 * removeExpertiseCards and feeds the returned points back into addExpertise with free points
 * turned off. sellExpertiseCard removes cards the same way but credits their sell cost as
 * resources instead.
 */
using System;
namespace evtedor.modules.heroes{
	public class HeroExpertiseModule : global::haxe.lang.HxObject {
		/// <summary>
		/// Sets no fields, so context and expertiseLevelChanged stay null until they are assigned,
		/// for example through __hx_setField.
		/// </summary>
		public HeroExpertiseModule(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public HeroExpertiseModule(global::evtedor.Context context) {
			evtedor.modules.heroes.HeroExpertiseModule.__hx_ctor_rambo_modules_heroes_HeroExpertiseModule(this, context);
		}
		
		
		/// <summary>
		/// The listener array starts empty; callers subscribe by pushing functions into
		/// expertiseLevelChanged after construction.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_heroes_HeroExpertiseModule(global::evtedor.modules.heroes.HeroExpertiseModule __hx_this, global::evtedor.Context context) {
			__hx_this.context = context;
			__hx_this.expertiseLevelChanged = new global::haxe.root.Array(new object[]{});
		}
		
		
		/// <summary>
		/// Adds points to one hero and, unless the cap blocks it, recomputes the level. With
		/// checkMaxExpertiseLevel false, the cap check and the clamp are both skipped.
		/// addFreePoints also grows the player's free pool, and stat receives any card gains.
		/// </summary>
		public virtual void addExpertise(int heroId, int points, bool addFreePoints, bool checkMaxExpertiseLevel, object stat) {
			unchecked {
				object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object heroes = ( ( self != null ) ? ( global::haxe.lang.Runtime.getField(self, "heroes", 138740456, true) ) : ( null ) );
				object hero = ( ( heroes != null ) ? ( global::haxe.root.Reflect.@field(heroes, global::haxe.root.Std.@string(((object) (heroId) ))) ) : ( null ) );
				if (hero == null) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroExpertiseModule.hx:20: characters 14-61)");
				}
				
				object expertiseLevelValue = global::haxe.lang.Runtime.getField(hero, "expertiseLevel", 1578832691, true);
				// A missing level counts as -1, so the first computed level (for example 0)
				// differs from it and is written and announced.
				int curExpertiseLevel = ( ( expertiseLevelValue != null ) ? ( global::haxe.lang.Runtime.toInt(expertiseLevelValue) ) : ( -1 ) );
				this.context.defs._get(new global::haxe.root.Array(new object[]{"heroExpertiseLevels"}));
				// The cap comes from the heroFuses row at the hero's current fusionCounter, so
				// each fuse can raise the allowed maximum.
				object fuse = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroFuses"}))) ).__get(((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) ));
				object expertisePointsValue = global::haxe.lang.Runtime.getField(hero, "expertisePoints", 1282674068, true);
				// Example: a stored value of 120 plus points 30 gives 150. A missing value counts
				// as 0.
				int expertisePoints = ( ( ( expertisePointsValue != null ) ? ( global::haxe.lang.Runtime.toInt(expertisePointsValue) ) : ( 0 ) ) + points );
				// With the cap on and the hero already at maxExpertiseLevel (for example both 5),
				// the level is not recalculated, but the points are still saved further down.
				if (( ( ! (checkMaxExpertiseLevel) ) || ( ((int) (global::haxe.lang.Runtime.getField_f(fuse, "maxExpertiseLevel", 427002103, true)) ) > curExpertiseLevel ) )) {
					int newExpertiseLevel = ((int) (this.context.modules.heroes.queries.getExpertiseLevel(expertisePoints)) );
					if (checkMaxExpertiseLevel) {
						// Clamps the level derived from the points to the fuse cap. Example:
						// points that map to level 7 with a cap of 5 store 5. Math.Min works on
						// doubles here, and the result is cast back to int.
						newExpertiseLevel = ((int) (global::System.Math.Min(((double) (newExpertiseLevel) ), ((double) (((int) (global::haxe.lang.Runtime.getField_f(fuse, "maxExpertiseLevel", 427002103, true)) )) ))) );
					}
					
					// The level write, the ability slot refresh and the listener calls all happen
					// only on a real change, so repeated calls at the same level cause no side
					// effects.
					if (newExpertiseLevel != curExpertiseLevel) {
						this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "expertiseLevel"}), ((object) (newExpertiseLevel) ));
						this.context.modules.heroAbilities.updateHeroAbilitySlots(heroId);
						int index = 0;
						global::haxe.root.Array listeners = this.expertiseLevelChanged;
						// Each listener gets the new level as a double; the second argument is
						// left undefined.
						while (( index < listeners.length )) {
							global::haxe.lang.Function f = ((global::haxe.lang.Function) (listeners.__get(index++)) );
							f.__hx_invoke1_o(((double) (newExpertiseLevel) ), ((object) (global::haxe.lang.Runtime.undefined) ));
						}
						
					}
					
				}
				
				// Points are stored even when the level did not change or was clamped, so points
				// past the cap keep accumulating.
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "expertisePoints"}), ((object) (expertisePoints) ));
				if (addFreePoints) {
					// freePointsCoef scales the added points into free points, and
					// expertiseCardPoints is how many free points make one card. A missing card
					// definition throws before any free points are written.
					double freePointsCoef = ( global::haxe.lang.Runtime.toDouble(this.context.defs._get(new global::haxe.root.Array(new object[]{"expertiseSettings", "freePointsCoef"}))) );
					object expertiseCardBoostDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroBoostConsumables", "expertiseCard", "expertisePoints"}));
					int expertiseCardPoints = 0;
					if (expertiseCardBoostDef != null) {
						expertiseCardPoints = ((int) (global::haxe.lang.Runtime.toInt(expertiseCardBoostDef)) );
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroExpertiseModule.hx:46: characters 30-120)");
					}
					
					object freeSelf = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
					object freePointsValue = ( ( freeSelf != null ) ? ( global::haxe.lang.Runtime.getField(freeSelf, "freeExpertisePoints", 552114760, true) ) : ( null ) );
					int oldFreeExpertisePoints = ( ( freePointsValue != null ) ? ( global::haxe.lang.Runtime.toInt(freePointsValue) ) : ( 0 ) );
					// The scaled amount is truncated toward zero. Example: 45 points × 0.5 = 22.5
					// adds 22.
					int newFreeExpertisePoints = ( oldFreeExpertisePoints + ((int) (( ((double) (points) ) * freePointsCoef )) ) );
					this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "freeExpertisePoints"}), ((object) (newFreeExpertisePoints) ));
					this.context.modules.tutorial.tryStartExpCardTutorial();
					// Card counts use integer division of the pool by the card size. Example: card
					// size 100, old pool 180, new pool 210 gives 1 → 2, so one card is reported as
					// received through stat.
					int prevReceivedExpertiseCards = ((int) (( oldFreeExpertisePoints / expertiseCardPoints )) );
					int newReceivedExpertiseCards = ((int) (( newFreeExpertisePoints / expertiseCardPoints )) );
					if (( newReceivedExpertiseCards > prevReceivedExpertiseCards )) {
						global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.receiveItem(stat, "expertiseCard", "consumable", ( newReceivedExpertiseCards - prevReceivedExpertiseCards ));
					}
					
				}
				
				// For clan map heroes a server command carrying only the hero id is queued after
				// all local writes are done.
				if (this.context.modules.heroes.isClanMapHero(heroId)) {
					this.context.modules.transaction.changes.push(((global::evtedor.core.Change) (global::evtedor.core.Change.ExecuteServerCommand("updateClanHeroExpertiseData", new global::haxe.root.Array(new object[]{heroId}))) ));
				}
				
			}
		}
		
		
		/// <summary>
		/// Sums the expertisePoints of the heroBoostLevels entries after prevLevel, for each level
		/// the hero gained. The upper bound is level+1, with level clamped to the last table index.
		/// </summary>
		public virtual void addBoostExpertise(int heroId, int prevLevel, bool checkMaxExpertiseLevel, object stat) {
			unchecked {
				object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object heroes = ( ( self != null ) ? ( global::haxe.lang.Runtime.getField(self, "heroes", 138740456, true) ) : ( null ) );
				object hero = ( ( heroes != null ) ? ( global::haxe.root.Reflect.@field(heroes, global::haxe.root.Std.@string(((object) (heroId) ))) ) : ( null ) );
				if (hero == null) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroExpertiseModule.hx:63: characters 14-61)");
				}
				
				global::haxe.root.Array heroBoostLevels = ( (global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroBoostLevels"}))) );
				// Because the upper bound is excluded, the loop covers levels prevLevel+1 through
				// level. A level past the last table index is clamped to that index, which is still
				// included. If prevLevel is already at or past the bound, the sum is 0.
				int expertisePointsOnMaxPossibleLevel = ( ((int) (global::System.Math.Min(((double) (((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) )) ), ((double) (( heroBoostLevels.length - 1 )) )) )) + 1 );
				int sumExpertisePoints = 0;
				int level = ( prevLevel + 1 );
				while (( level < expertisePointsOnMaxPossibleLevel )) {
					object levelPoints = global::haxe.lang.Runtime.getField(heroBoostLevels.__get(level++), "expertisePoints", 1282674068, true);
					sumExpertisePoints = ( sumExpertisePoints + ( ( levelPoints != null ) ? ( global::haxe.lang.Runtime.toInt(levelPoints) ) : ( 0 ) ) );
				}
				
				this.addExpertise(heroId, sumExpertisePoints, true, checkMaxExpertiseLevel, stat);
			}
		}
		
		
		/// <summary>
		/// Sums the expertisePoints of the heroFuses rows after prevFuse up to the hero's
		/// fusionCounter, which is clamped to the last row. Example: prevFuse 1 and fusionCounter 3
		/// with 10 rows gives rows 2 and 3. The sum goes through addExpertise with free points on.
		/// </summary>
		public virtual void addFuseExpertise(int heroId, int prevFuse, bool checkMaxExpertiseLevel, object stat) {
			unchecked {
				object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object heroes = ( ( self != null ) ? ( global::haxe.lang.Runtime.getField(self, "heroes", 138740456, true) ) : ( null ) );
				object hero = ( ( heroes != null ) ? ( global::haxe.root.Reflect.@field(heroes, global::haxe.root.Std.@string(((object) (heroId) ))) ) : ( null ) );
				if (hero == null) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroExpertiseModule.hx:76: characters 14-61)");
				}
				
				global::haxe.root.Array heroFuses = ( (global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroFuses"}))) );
				int sumExpertisePoints = 0;
				int fuse = ( prevFuse + 1 );
				int lastFuse = ( ((int) (global::System.Math.Min(((double) (((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) )) ), ((double) (( heroFuses.length - 1 )) )) )) + 1 );
				while (( fuse < lastFuse )) {
					sumExpertisePoints = ( sumExpertisePoints + ((int) (global::haxe.lang.Runtime.getField_f(heroFuses.__get(fuse++), "expertisePoints", 1282674068, true)) ) );
				}
				
				this.addExpertise(heroId, sumExpertisePoints, true, checkMaxExpertiseLevel, stat);
			}
		}
		
		
		/// <summary>
		/// prevTalantLevel -1 means the talent is newly gained, so the full skillLevelPoints entry
		/// for newTalantLevel is added. Otherwise only the difference between the two entries is
		/// added. Example: table [10, 25, 45] with prev 0 and new 2 adds 45 - 10 = 35. An equal or
		/// lower new level adds nothing.
		/// </summary>
		public virtual void addTalantExpertise(int heroId, int prevTalantLevel, int newTalantLevel, bool checkMaxExpertiseLevel, object stat) {
			unchecked {
				object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object heroes = ( ( self != null ) ? ( global::haxe.lang.Runtime.getField(self, "heroes", 138740456, true) ) : ( null ) );
				object hero = ( ( heroes != null ) ? ( global::haxe.root.Reflect.@field(heroes, global::haxe.root.Std.@string(((object) (heroId) ))) ) : ( null ) );
				if (hero == null) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroExpertiseModule.hx:89: characters 17-64)");
				}
				
				global::haxe.root.Array skillLevelPoints = ( (global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"expertiseSettings", "skillLevelPoints"}))) );
				if (( prevTalantLevel == -1 )) {
					this.addExpertise(heroId, global::haxe.lang.Runtime.toInt(skillLevelPoints.__get(newTalantLevel)), true, checkMaxExpertiseLevel, stat);
				}
				else if (( newTalantLevel > prevTalantLevel )) {
					this.addExpertise(heroId, ( global::haxe.lang.Runtime.toInt(skillLevelPoints.__get(newTalantLevel)) - global::haxe.lang.Runtime.toInt(skillLevelPoints.__get(prevTalantLevel)) ), true, checkMaxExpertiseLevel, stat);
				}
				
			}
		}
		
		
		/// <summary>
		/// Deducts cardsCount × the card's expertisePoints from the free pool, records the spent
		/// cards on stat and returns the deducted points. Example: card size 100 and 3 cards deduct
		/// 300. Both callers in this class run checkExpertiseCardsCount first.
		/// </summary>
		public virtual int removeExpertiseCards(int cardsCount, object stat) {
			unchecked {
				object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object oldFreeExpertisePoints = ( ( self != null ) ? ( global::haxe.lang.Runtime.getField(self, "freeExpertisePoints", 552114760, true) ) : ( null ) );
				object expertiseCardBoostDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroBoostConsumables", "expertiseCard"}));
				if (expertiseCardBoostDef == null) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroExpertiseModule.hx:103: characters 26-100)");
				}
				
				object expertisePointsValue = global::haxe.lang.Runtime.getField(expertiseCardBoostDef, "expertisePoints", 1282674068, true);
				int expertiseCardPoints = 0;
				if (expertisePointsValue != null) {
					expertiseCardPoints = ((int) (global::haxe.lang.Runtime.toInt(expertisePointsValue)) );
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroExpertiseModule.hx:104: characters 27-63)");
				}
				
				int expertisePointToSpend = ((int) (( expertiseCardPoints * cardsCount )) );
				// A missing pool counts as 0 before the subtraction.
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "freeExpertisePoints"}), ((object) (( ( ( oldFreeExpertisePoints != null ) ? ( global::haxe.lang.Runtime.toInt(oldFreeExpertisePoints) ) : ( 0 ) ) - expertisePointToSpend )) ));
				global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.spendItem(stat, "expertiseCard", "consumable", cardsCount);
				return ((int) (expertisePointToSpend) );
			}
		}
		
		
		/// <summary>
		/// Rejects a negative count. Zero always passes. Otherwise the count is compared with the
		/// number of whole cards that playerQueries derives from the free pool. The thrown message
		/// reports an attempt to spend more cards than are available.
		/// </summary>
		public virtual void checkExpertiseCardsCount(int cardsCount) {
			unchecked {
				if (( cardsCount < 0 )) {
					throw global::haxe.lang.HaxeException.wrap("Invalid expertise cards count");
				}
				
				object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object freePointsValue = ( ( self != null ) ? ( global::haxe.lang.Runtime.getField(self, "freeExpertisePoints", 552114760, true) ) : ( null ) );
				int expertiseCards = this.context.modules.player.playerQueries.getExpertiseCards(( ( freePointsValue != null ) ? ( global::haxe.lang.Runtime.toInt(freePointsValue) ) : ( 0 ) ));
				if (( expertiseCards < cardsCount )) {
					throw global::haxe.lang.HaxeException.wrap("Попытка потратить больше карточек экспертизы, чем имеется!!!");
				}
				
			}
		}
		
		
		/// <summary>
		/// True once the stored level reaches the maxExpertiseLevel of the hero's current fuse row.
		/// Here a missing level counts as 0, not -1, so a cap of 0 already reads as reached.
		/// </summary>
		public virtual bool isMaxExpertiseLevelReached(int heroId) {
			unchecked {
				object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object heroes = ( ( self != null ) ? ( global::haxe.lang.Runtime.getField(self, "heroes", 138740456, true) ) : ( null ) );
				object hero = ( ( heroes != null ) ? ( global::haxe.root.Reflect.@field(heroes, global::haxe.root.Std.@string(((object) (heroId) ))) ) : ( null ) );
				if (hero == null) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroExpertiseModule.hx:120: characters 14-61)");
				}
				
				int maxExpertiseLevel = ((int) (global::haxe.lang.Runtime.getField_f(((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroFuses"}))) ).__get(((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) )), "maxExpertiseLevel", 427002103, true)) );
				object expertiseLevelValue = global::haxe.lang.Runtime.getField(hero, "expertiseLevel", 1578832691, true);
				return ( maxExpertiseLevel <= ( ( expertiseLevelValue != null ) ? ( global::haxe.lang.Runtime.toInt(expertiseLevelValue) ) : ( 0 ) ) );
			}
		}
		
		
		/// <summary>
		/// The card removal is logged with an empty sold-item reason. The payout is sellCost
		/// multiplied by cardsCount and is logged under the expertiseCard reason.
		/// </summary>
		public virtual void sellExpertiseCard(int cardsCount) {
			unchecked {
				this.checkExpertiseCardsCount(cardsCount);
				object expertiseCardBoostDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroBoostConsumables", "expertiseCard"}));
				if (expertiseCardBoostDef == null) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroExpertiseModule.hx:129: characters 16-90)");
				}
				
				this.removeExpertiseCards(cardsCount, this.context.modules.player.createResourceChangeStat(evtedor.ResourceChangeReason.StorageItemSold(""), null));
				this.context.modules.player.addResources(global::evtedor.ResourceTools.mul(global::haxe.lang.Runtime.getField(expertiseCardBoostDef, "sellCost", 605071103, true), cardsCount), evtedor.ResourceChangeReason.StorageItemSold("expertiseCard"));
			}
		}
		
		
		/// <summary>
		/// Checks run in this order before anything is written: hero availability at time, card
		/// count, then the level cap.
		/// </summary>
		public virtual void spendExpertiseCards(int heroId, int cardsCount, double time) {
			unchecked {
				if (! (this.context.modules.heroes.isHeroAvailable(heroId, time)) ) {
					throw global::haxe.lang.HaxeException.wrap("Trying to increase expertise of unavailable hero");
				}
				
				this.checkExpertiseCardsCount(cardsCount);
				if (this.isMaxExpertiseLevelReached(heroId)) {
					throw global::haxe.lang.HaxeException.wrap("Maximal expetrise level reached");
				}
				
				bool expTutorialStarted = false;
				object tutorialSelf = global::haxe.lang.Runtime.getField(this.context.modules.tutorial.context.storage.data, "self", 1280347020, true);
				string stage = ( ( tutorialSelf != null ) ? ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(tutorialSelf, "tutorialStage", 1499459136, true)) ) : ( null ) );
				// Only the tutorial stage equal to expertiseCards0 counts as started.
				if (( ( stage != null ) && ( stage == "expertiseCards0" ) )) {
					expTutorialStarted = true;
				}
				
				// When that stage is not current, expertiseCards0 is written into
				// tutorialStagesDone.
				if (! (expTutorialStarted) ) {
					TutorialModule tutorial = this.context.modules.tutorial;
					string tutorialName = "expertiseCards0";
					object skipSelf = global::haxe.lang.Runtime.getField(tutorial.context.storage.data, "self", 1280347020, true);
					string currentStage = ( ( skipSelf != null ) ? ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(skipSelf, "tutorialStage", 1499459136, true)) ) : ( null ) );
					if (( ( currentStage != null ) && ( currentStage == tutorialName ) )) {
						tutorial.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "tutorialStage"}));
					}
					
					tutorial.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", tutorialName}), ((object) (true) ));
				}
				
				object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object heroes = ( ( self != null ) ? ( global::haxe.lang.Runtime.getField(self, "heroes", 138740456, true) ) : ( null ) );
				object hero = ( ( heroes != null ) ? ( global::haxe.root.Reflect.@field(heroes, global::haxe.root.Std.@string(((object) (heroId) ))) ) : ( null ) );
				// The hero's defId names the HeroBoost reason for the stat that is shared by the
				// card removal and the expertise gain.
				string defId = ( ( hero != null ) ? ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)) ) : ( null ) );
				if (defId == null) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroExpertiseModule.hx:145: characters 19-72)");
				}
				
				object stat = this.context.modules.player.createResourceChangeStat(evtedor.ResourceChangeReason.HeroBoost(defId), null);
				// removeExpertiseCards runs first, as an argument, so the pool is debited before
				// the points are added. addFreePoints is false so spent card points do not refill
				// the pool, and the cap is enforced.
				this.addExpertise(heroId, this.removeExpertiseCards(cardsCount, stat), false, true, stat);
			}
		}
		
		
		/// <summary>
		/// Assigns the two declared fields by field hash; any other hash goes to the base object.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 686285313:
					{
						this.expertiseLevelChanged = ((global::haxe.root.Array) (value) );
						return value;
					}
					
					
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
		}
		
		
		/// <summary>
		/// Method names return closures bound to this instance, and the two fields return their
		/// current values.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 452203088:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), "spendExpertiseCards", 452203088)) );
					}
					
					
					case 2044468239:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), "sellExpertiseCard", 2044468239)) );
					}
					
					
					case 1639709797:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), "isMaxExpertiseLevelReached", 1639709797)) );
					}
					
					
					case 1546064181:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), "checkExpertiseCardsCount", 1546064181)) );
					}
					
					
					case 568694198:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), "removeExpertiseCards", 568694198)) );
					}
					
					
					case 453485672:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), "addTalantExpertise", 453485672)) );
					}
					
					
					case 1182438863:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), "addFuseExpertise", 1182438863)) );
					}
					
					
					case 1159536367:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), "addBoostExpertise", 1159536367)) );
					}
					
					
					case 206726704:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), "addExpertise", 206726704)) );
					}
					
					
					case 686285313:
					{
						return ((object) (this.expertiseLevelChanged) );
					}
					
					
					case 427267567:
					{
						return ((object) (this.context) );
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Converts the dynamic arguments by position into each method's parameter types. Void
		/// methods fall through to the null return.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 452203088:
					{
						this.spendExpertiseCards(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toDouble(dynargs[2]));
						break;
					}
					
					
					case 2044468239:
					{
						this.sellExpertiseCard(global::haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					}
					
					
					case 1639709797:
					{
						return ((object) (this.isMaxExpertiseLevelReached(global::haxe.lang.Runtime.toInt(dynargs[0]))) );
					}
					
					
					case 1546064181:
					{
						this.checkExpertiseCardsCount(global::haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					}
					
					
					case 568694198:
					{
						return ((object) (this.removeExpertiseCards(global::haxe.lang.Runtime.toInt(dynargs[0]), dynargs[1])) );
					}
					
					
					case 453485672:
					{
						this.addTalantExpertise(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toBool(dynargs[3]), dynargs[4]);
						break;
					}
					
					
					case 1182438863:
					{
						this.addFuseExpertise(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toBool(dynargs[2]), dynargs[3]);
						break;
					}
					
					
					case 1159536367:
					{
						this.addBoostExpertise(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toBool(dynargs[2]), dynargs[3]);
						break;
					}
					
					
					case 206726704:
					{
						this.addExpertise(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toBool(dynargs[2]), global::haxe.lang.Runtime.toBool(dynargs[3]), dynargs[4]);
						break;
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Lists the two instance fields ahead of the base class fields.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("expertiseLevelChanged");
			baseArr.push("context");
			{
				base.__hx_getFields(baseArr);
			}
		}
		
		
		/// <summary>
		/// Shared game context: storage holds player state, defs holds configuration tables, and
		/// modules reaches the other game modules.
		/// </summary>
		public global::evtedor.Context context;
		
		/// <summary>
		/// Functions called with the new expertise level whenever addExpertise changes it.
		/// </summary>
		public global::haxe.root.Array expertiseLevelChanged;
	}
}
