/*
 * Fuses a hero, advancing its fusionCounter by one and charging a cost taken from the next
 * heroFuses row, scaled up for rare heroes. doFuse checks availability, gets the cost from
 * calculateHeroFuseCost and enforces its restrictions. It then spends bucks unless the fuse is
 * free and removes the consumables. Next it writes the new counter and the rescaled exp, adds fuse
 * expertise through the heroExpertise module and emits a FuseHero event. Finally it calls
 * heroFuseChanged listeners with the hero reloaded from storage and queues a server command when
 * the player has a clan.
 */
using System;
namespace evtedor.modules.heroes{
	public class HeroFuseModule : global::haxe.lang.HxObject {
		public HeroFuseModule(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public HeroFuseModule(global::evtedor.Context context) {
			evtedor.modules.heroes.HeroFuseModule.__hx_ctor_rambo_modules_heroes_HeroFuseModule(this, context);
		}
		
		
		/// <summary>
		/// The listener array starts empty and is filled by callers after construction.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_heroes_HeroFuseModule(global::evtedor.modules.heroes.HeroFuseModule __hx_this, global::evtedor.Context context) {
			global::haxe.root.Array listeners = new global::haxe.root.Array(new object[]{});
			__hx_this.heroFuseChanged = listeners;
			__hx_this.context = context;
		}
		
		
		/// <summary>
		/// Builds the cost of the next fuse as an object with restriction, materials and bucks,
		/// taken from heroFuses at fusionCounter + 1.
		/// </summary>
		public virtual object calculateHeroFuseCost(object hero) {
			unchecked {
				object heroDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroes", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true))}));
				if (heroDef == null) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroFuseModule.hx:49: characters 23-66)");
				}
				
				object fusedef = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroFuses"}))) ).__get(( ((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) ) + 1 ));
				// The restriction is copied, so rewriting its heroLevel entry below does not
				// change the shared definition.
				object restriction = global::evtedor.core.CopyObject.copyObjectDynamic(global::haxe.lang.Runtime.getField(fusedef, "restriction", 996864012, true));
				object heroLevel = global::haxe.lang.Runtime.getField(restriction, "heroLevel", 783688490, true);
				if (heroLevel == null) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroFuseModule.hx:55: characters 29-65)");
				}
				
				object restrictionHeroId = ((object) (global::haxe.lang.Runtime.getField_f(hero, "heroId", 138734197, true)) );
				int restrictionLevel = ((int) (global::haxe.lang.Runtime.getField_f(heroLevel, "level", 1919096196, true)) );
				// The heroLevel restriction is rebuilt as the required level bound to this hero's
				// heroId.
				object o = new global::haxe.lang.DynamicObject(new int[]{138734197}, new object[]{restrictionHeroId}, new int[]{1919096196}, new double[]{((double) (restrictionLevel) )});
				global::haxe.lang.Runtime.setField(restriction, "heroLevel", 783688490, o);
				string skillType = global::haxe.lang.Runtime.toString(this.context.defs._get(new global::haxe.root.Array(new object[]{"heroSkills", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroDef, "skillId", 857480140, true)), "type"})));
				if (skillType == null) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroFuseModule.hx:61: characters 29-86)");
				}
				
				double rareHeroCoef = ( (double) (1) );
				if (((bool) (this.context.modules.heroes.queries.checkRareHero(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)), default(bool))) )) {
					rareHeroCoef = ( (double) (global::haxe.lang.Runtime.toDouble(this.context.defs._get(new global::haxe.root.Array(new object[]{"rareHeroesSettings", "rareHeroCoefs", "fuseCoef"})))) );
				}
				
				// Materials are picked by the type of the hero's skill and copied before scaling.
				// Each amount is multiplied by the rare coefficient and truncated. Example: 15 ×
				// 1.5 stores 22.
				object materials = global::evtedor.core.CopyObject.copyObjectDynamic(global::haxe.root.Reflect.@field(global::haxe.lang.Runtime.getField(fusedef, "materials", 537638380, true), skillType));
				int index = 0;
				global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(materials);
				while (( index < keys.length )) {
					string key = global::haxe.lang.Runtime.toString(keys.__get(index));
					++index;
					global::haxe.root.Reflect.setField(materials, key, ((object) (((int) (( global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.@field(materials, key)) * rareHeroCoef )) )) ));
				}
				
				// Example: bucksCost 100 with a rare coefficient of 1.5 gives 150. Non-rare heroes
				// keep a coefficient of 1.
				int bucks = ((int) (( ((int) (global::haxe.lang.Runtime.getField_f(fusedef, "bucksCost", 623346501, true)) ) * rareHeroCoef )) );
				// Materials are stored under the same field hash that doFuse reads back as
				// consumables.
				return new global::haxe.lang.DynamicObject(new int[]{996864012, 1021241968}, new object[]{restriction, materials}, new int[]{988171480}, new double[]{bucks});
			}
		}
		
		
		/// <summary>
		/// free skips only the bucks payment; restrictions and consumables are still applied.
		/// spendReal is passed through to spendResources.
		/// </summary>
		public virtual void doFuse(int heroId, bool free, bool spendReal, double time) {
			unchecked {
				if (! (this.context.modules.heroes.isHeroAvailable(heroId, time)) ) {
					throw global::haxe.lang.HaxeException.wrap("Trying to fuse unavailable hero");
				}
				
				global::haxe.root.Array heroBoostLevels = ( (global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroBoostLevels"}))) );
				object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object heroes = ( ( self != null ) ? ( global::haxe.lang.Runtime.getField(self, "heroes", 138740456, true) ) : ( null ) );
				object hero = ( ( heroes != null ) ? ( global::haxe.root.Reflect.@field(heroes, global::haxe.root.Std.@string(((object) (heroId) ))) ) : ( null ) );
				if (hero == null) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroFuseModule.hx:84: characters 20-67)");
				}
				
				// The level cap for the current fusionCounter, read before the counter is
				// incremented.
				int fuseTime = ((int) (this.context.modules.heroes.queries.getMaxHeroLevel(((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) ))) );
				object cost = this.calculateHeroFuseCost(hero);
				this.context.modules.restrictions.ensureRestrictionsMet(global::haxe.lang.Runtime.getField(cost, "restriction", 996864012, true));
				// Reason text is defId, "_fuse_" and the new fuse number, for example "x_fuse_3"
				// on the third fuse.
				string changeReasonText = global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)), "_fuse_"), global::haxe.lang.Runtime.toString(((object) (( ((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) ) + 1 )) )));
				if ((!free)) {
					object o = global::haxe.root._DynamicObject.DynamicObject_Impl_.make("bucks", ((object) (((int) (global::haxe.lang.Runtime.getField_f(cost, "bucks", 988171480, true)) )) ));
					this.context.modules.player.spendResources(o, evtedor.ResourceChangeReason.HeroFuse(changeReasonText), ((object) (spendReal) ), null);
				}
				
				this.context.modules.consumables.removeConsumables(global::haxe.lang.Runtime.getField(cost, "consumables", 1021241968, true), evtedor.ResourceChangeReason.HeroFuse(changeReasonText));
				double rareCoef = ( (double) (1) );
				if (((bool) (this.context.modules.heroes.queries.checkRareHero(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)), default(bool))) )) {
					rareCoef = ( (double) (global::haxe.lang.Runtime.toDouble(this.context.defs._get(new global::haxe.root.Array(new object[]{"rareHeroesSettings", "rareHeroCoefs", "fuseCoef"})))) );
				}
				
				double progress = ( (double) (0) );
				// Below the cap, progress is the fraction of the way from the current level's exp
				// threshold to the next level's, with both thresholds scaled by the rare
				// coefficient. Example: thresholds 1000 and 1500 with exp 1200 give 0.4.
				if (( ((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) ) < fuseTime )) {
					int currentLevelExp = ((int) (( ((int) (global::haxe.lang.Runtime.getField_f(heroBoostLevels.__get(((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) )), "requiredExp", 231610494, true)) ) * rareCoef )) );
					progress = ( (double) (( ((double) (( ((int) (global::haxe.lang.Runtime.getField_f(hero, "exp", 5049501, true)) ) - currentLevelExp )) ) / ((double) (( ((int) (( ((int) (global::haxe.lang.Runtime.getField_f(heroBoostLevels.__get(( ((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) ) + 1 )), "requiredExp", 231610494, true)) ) * rareCoef )) ) - currentLevelExp )) ) )) );
				}
				else {
					progress = ( (double) (0) );
				}
				
				int prevFusionCounter = ((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) );
				int newFusionCounter = ((int) (( ((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) ) + 1 )) );
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (((int) (global::haxe.lang.Runtime.getField_f(hero, "heroId", 138734197, true)) )) )), "fusionCounter"}), ((object) (newFusionCounter) ));
				object stat = this.context.modules.player.createResourceChangeStat(evtedor.ResourceChangeReason.HeroFuse(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true))), null);
				// Passing the counter from before the fuse makes addFuseExpertise add exactly the
				// new fuse row's points.
				this.context.modules.heroExpertise.addFuseExpertise(heroId, prevFusionCounter, true, stat);
				this.context.modules.commandEvents.events.push(evtedor.Event.FuseHero(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true))));
				int newExpForLevel = 0;
				// Below the cap, exp is rebuilt from progress using the same thresholds, so it
				// stays at the same place in the level apart from truncation. At or above the cap,
				// exp is reset to the level's own threshold, dropping any excess. Example:
				// threshold 1000 and exp 1300 store 1000.
				if (( ((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) ) < fuseTime )) {
					int currentLevelExp1 = ((int) (( ((int) (global::haxe.lang.Runtime.getField_f(heroBoostLevels.__get(((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) )), "requiredExp", 231610494, true)) ) * rareCoef )) );
					int requiredExp = ((int) (( ((int) (global::haxe.lang.Runtime.getField_f(heroBoostLevels.__get(( ((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) ) + 1 )), "requiredExp", 231610494, true)) ) * rareCoef )) );
					newExpForLevel = ( currentLevelExp1 + ((int) (( ( ((double) (( requiredExp - currentLevelExp1 )) ) * progress )) )) );
				}
				else {
					newExpForLevel = ((int) (( ((int) (global::haxe.lang.Runtime.getField_f(heroBoostLevels.__get(((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) )), "requiredExp", 231610494, true)) ) * rareCoef )) );
				}
				
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (((int) (global::haxe.lang.Runtime.getField_f(hero, "heroId", 138734197, true)) )) )), "exp"}), ((object) (newExpForLevel) ));
				// The hero is read again from storage after the writes, so listeners and the clan
				// command see the stored hero.
				object updatedSelf = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object updatedHeroes = ( ( updatedSelf != null ) ? ( global::haxe.lang.Runtime.getField(updatedSelf, "heroes", 138740456, true) ) : ( null ) );
				object hero1 = ( ( updatedHeroes != null ) ? ( global::haxe.root.Reflect.@field(updatedHeroes, global::haxe.root.Std.@string(((object) (((int) (global::haxe.lang.Runtime.getField_f(hero, "heroId", 138734197, true)) )) ))) ) : ( null ) );
				if (hero1 == null) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroFuseModule.hx:136: characters 30-82)");
				}
				
				global::haxe.root.Array listeners = this.heroFuseChanged;
				int index = 0;
				while (( index < listeners.length )) {
					global::haxe.lang.Function f = ((global::haxe.lang.Function) (listeners.__get(index++)) );
					// Each listener receives 0.0 and the reloaded hero.
					f.__hx_invoke1_o(0.0, ((object) (hero1) ));
				}
				
				object clanSelf = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				string clanId = ( ( clanSelf != null ) ? ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(clanSelf, "clanId", 84724049, true)) ) : ( null ) );
				// Any non-null clanId queues a server command with the hero id, the new exp and
				// the new fusion counter.
				if ((clanId != null)) {
					this.context.modules.transaction.changes.push(((global::evtedor.core.Change) (global::evtedor.core.Change.ExecuteServerCommand("fuseClanHero", new global::haxe.root.Array(new object[]{global::haxe.lang.Runtime.getField_f(hero1, "heroId", 138734197, true), newExpForLevel, newFusionCounter}))) ));
				}
				
			}
		}
		
		
		/// <summary>
		/// Assigns the two declared fields by field hash; any other hash goes to the base object.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1923374457:
					{
						this.heroFuseChanged = ((global::haxe.root.Array) (value) );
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
					case 331912396:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), "doFuse", 331912396)) );
					}
					
					
					case 835755822:
					{
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), "calculateHeroFuseCost", 835755822)) );
					}
					
					
					case 1923374457:
					{
						return ((object) (this.heroFuseChanged) );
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
		/// Converts the dynamic arguments by position; doFuse falls through to the null return.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 331912396:
					{
						this.doFuse(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toBool(dynargs[1]), global::haxe.lang.Runtime.toBool(dynargs[2]), global::haxe.lang.Runtime.toDouble(dynargs[3]));
						break;
					}
					
					
					case 835755822:
					{
						return ((object) (this.calculateHeroFuseCost(dynargs[0])) );
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
				return default(object);
			}
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("heroFuseChanged");
			baseArr.push("context");
			{
				base.__hx_getFields(baseArr);
			}
		}
		
		
		/// <summary>
		/// Shared game context providing storage, defs and the other modules.
		/// </summary>
		public global::evtedor.Context context;
		
		/// <summary>
		/// Functions called after each successful fuse.
		/// </summary>
		public global::haxe.root.Array heroFuseChanged;
	}
}
