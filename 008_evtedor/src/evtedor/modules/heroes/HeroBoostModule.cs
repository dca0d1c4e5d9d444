/*
 * Computes and applies a hero boost, in which experience from medal-type consumables and
 * sacrificed heroes raises a stored hero's level at a cost in bucks. doBoost calls
 * calculateHeroBoost first. That call reads the target hero and each donor (through
 * calculateHeroSacrificeExp) from context.storage and the tables in context.defs. Only after that
 * does doBoost write the new exp and level, spend the cost, remove consumables and donors, and
 * emit events and tutorial updates. Two function objects compare values by their integer parse,
 * and a two-tag enum, AddedParts and AddedHero, is declared alongside. The reflection overrides
 * route dynamic field access and calls to the three boost methods and the context field.
 */
namespace evtedor.modules.heroes {
    /// <summary>
    /// Function object that compares two dynamic arguments by their integer value, for use where a
    /// two-argument comparator is expected.
    /// </summary>
    public class HeroAbilitiesModule_removeHeroAbilities_205__Fun : haxe.lang.Function {
        public static evtedor.modules.heroes.HeroAbilitiesModule_removeHeroAbilities_205__Fun __hx_current;

        public HeroAbilitiesModule_removeHeroAbilities_205__Fun() : base(2, 1) {
        }
        
        public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
            // An argument arrives either boxed or as an unboxed double when its dynamic slot holds
            // the undefined marker. Both forms are turned into a string, so they parse the same
            // way.
            string a = __fn_dyn2 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString((( object )( __fn_float2 ) )) : haxe.lang.Runtime.toString(__fn_dyn2);
            string b = __fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString((( object )( __fn_float1 ) )) : haxe.lang.Runtime.toString(__fn_dyn1);
            // Compares the first argument against the second, so a sort with this function puts
            // smaller numbers first. For example, "10" against "9" gives a positive result and
            // orders 9 before 10, where a string comparison would not.
            return haxe.root.Reflect.compare(((object) (((int) (haxe.lang.Runtime.toDouble(haxe.root.Std.parseInt(b)))) )), ((object) (((int) (haxe.lang.Runtime.toDouble(haxe.root.Std.parseInt(a)))) )));
        }
        
    }
}


namespace evtedor.modules.heroes {
    /// <summary>
    /// Same comparison as the class above: both arguments are parsed as integers and ordered
    /// ascending.
    /// </summary>
    public class HeroAbilitiesModule_setHeroAbilitiesInSlots_228__Fun : haxe.lang.Function {
        public static evtedor.modules.heroes.HeroAbilitiesModule_setHeroAbilitiesInSlots_228__Fun __hx_current;

        public HeroAbilitiesModule_setHeroAbilitiesInSlots_228__Fun() : base(2, 1) {
        }
        
        /// <summary>
        /// The undefined marker selects the double slot, exactly as in the comparator above.
        /// </summary>
        public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
            string a = __fn_dyn2 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString((( object )( __fn_float2 ) )) : haxe.lang.Runtime.toString(__fn_dyn2);
            string b = __fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString((( object )( __fn_float1 ) )) : haxe.lang.Runtime.toString(__fn_dyn1);
            return haxe.root.Reflect.compare(((object) (((int) (haxe.lang.Runtime.toDouble(haxe.root.Std.parseInt(b)))) )), ((object) (((int) (haxe.lang.Runtime.toDouble(haxe.root.Std.parseInt(a)))) )));
        }
        
    }
}

namespace evtedor.modules.heroes {
    /// <summary>
    /// Holds only the shared Context. Every method reads hero records from context.storage.data
    /// under self.heroes, keyed by the hero id as a string, and reads tables from context.defs.
    /// </summary>
    public class HeroBoostModule : haxe.lang.HxObject {
        
        /// <summary>
        /// This constructor skips initialisation and leaves context null, so the methods fail until
        /// context is set, for example through __hx_setField.
        /// </summary>
        public HeroBoostModule(haxe.lang.EmptyObject empty) {
        }
        
        public HeroBoostModule(evtedor.Context context) {
            evtedor.modules.heroes.HeroBoostModule.__hx_ctor_rambo_modules_heroes_HeroBoostModule(this, context);
        }
        
        protected static void __hx_ctor_rambo_modules_heroes_HeroBoostModule(evtedor.modules.heroes.HeroBoostModule __hx_this, evtedor.Context context) {
            __hx_this.context = context;
        }
        
        public evtedor.Context context;
        
        /// <summary>
        /// Applies a boost to heroId and returns the result object from calculateHeroBoost.
        /// consumables maps consumable keys to counts, and heroes lists the ids to sacrifice. time
        /// goes to the availability and removal calls, and spendReal is passed on to the resource
        /// spend.
        /// </summary>
        public virtual object doBoost(int heroId, object consumables, haxe.root.Array heroes, double time, bool spendReal) {
            // An unavailable hero stops the boost before its cost is computed or anything is
            // spent.
            if (( !this.context.modules.heroes.isHeroAvailable(heroId, time) )) {
                throw haxe.lang.HaxeException.wrap(( "Trying to boost unavailable hero" ));
            }
            
            // This must run before the donors are removed below, because calculateHeroSacrificeExp
            // looks each donor up in storage and throws when one is missing. It also reads the
            // hero's old exp and level before they are overwritten.
            object boostResults = this.calculateHeroBoost(heroId, consumables, heroes);
            object self = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
            object playerHeroes = ( ( self != null ) ? haxe.lang.Runtime.getField(self, "heroes", 138740456, true) : null );
            object playerHero = ( ( playerHeroes != null ) ? haxe.root.Reflect.@field(playerHeroes, haxe.root.Std.@string(((object) (heroId)))) : null );
            // The hero's definition id tags every resource change reason in this method. A missing
            // record throws here, although calculateHeroBoost would already have thrown for it.
            string defId = ( ( playerHero != null ) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(playerHero, "defId", 1461859584, true)) : null );
            string defIdStr = null;
            if (( defId != null )) {
                defIdStr = defId;
            }
            else {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroBoostModule.hx:33: characters 25-78)");
            }
            
            // The cost is cast to int before spending, so a fractional bucks total such as 12.7 is
            // charged as 12.
            this.context.modules.player.spendResources(haxe.root._DynamicObject.DynamicObject_Impl_.make(( "bucks" ), ((object) (((int) (haxe.lang.Runtime.getField_f(boostResults, "cost", 1103412813, true))) ))), evtedor.ResourceChangeReason.HeroBoost(defIdStr), ((object) (spendReal)), null);
            // The new exp and level are written by key path at self.heroes.<id>.exp and
            // self.heroes.<id>.level.
            this.context.storage._set(new haxe.root.Array(new object[]{( "self" ), ( "heroes" ), haxe.root.Std.@string(((object) (heroId))), ( "exp" )}), ((object) (haxe.lang.Runtime.getField_f(boostResults, "newExp", 1905750045, true))));
            this.context.storage._set(new haxe.root.Array(new object[]{( "self" ), ( "heroes" ), haxe.root.Std.@string(((object) (heroId))), ( "level" )}), ((object) (haxe.lang.Runtime.getField_f(boostResults, "newLevel", 363682052, true))));
            object clanSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
            // The boostClanHero server command, carrying the hero id with the new exp and level,
            // is queued only when the self record has a non-null clanId.
            if (( ( ( clanSelf != null ) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(clanSelf, "clanId", 84724049, true)) : null ) != null )) {
                this.context.modules.transaction.changes.push(evtedor.core.Change.ExecuteServerCommand(( "boostClanHero" ), new haxe.root.Array(new object[]{heroId, haxe.lang.Runtime.getField_f(boostResults, "newExp", 1905750045, true), haxe.lang.Runtime.getField_f(boostResults, "newLevel", 363682052, true)})));
            }
            
            this.context.modules.consumables.removeConsumables(consumables, evtedor.ResourceChangeReason.HeroBoost(defIdStr));
            // Each listed donor is removed after its exp has been counted. A duplicate id in
            // heroes adds its sacrifice exp twice in calculateHeroBoost.
            int i = 0;
            while (( i < heroes.length )) {
                int heroId1 = haxe.lang.Runtime.toInt(heroes.__get(i));
                i++;
                this.context.modules.heroes.removeHero(heroId1, time);
            }
            
            // The event carries the gains rather than the totals. For example, level 1 to 2 and
            // exp 40 to 140 give deltas of 1 and 100.
            this.context.modules.commandEvents.events.push(evtedor.Event.BoostHero(heroId, ( ((int) (haxe.lang.Runtime.getField_f(boostResults, "newLevel", 363682052, true))) - ((int) (haxe.lang.Runtime.getField_f(boostResults, "oldLevel", 1496199005, true))) ), ( ((int) (haxe.lang.Runtime.getField_f(boostResults, "newExp", 1905750045, true))) - ((int) (haxe.lang.Runtime.getField_f(boostResults, "oldExp", 1395772982, true))) )));
            // maxLevelReached is true only when the level loop in calculateHeroBoost ended exactly
            // at maxLevel.
            if (haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(boostResults, "maxLevelReached", 235029042, true))) {
                this.context.modules.tutorial.tryStartHeroFuseTutor(heroId);
            }
            
            object sender = this.context.modules.player.createResourceChangeStat(evtedor.ResourceChangeReason.HeroBoost(defIdStr), null);
            // Expertise is computed from the level the hero had before the boost.
            this.context.modules.heroExpertise.addBoostExpertise(heroId, ((int) (haxe.lang.Runtime.getField_f(boostResults, "oldLevel", 1496199005, true))), true, sender);
            evtedor.modules.TutorialModule tutorial = this.context.modules.tutorial;
            // The "boost0" stage is always marked as done. The current tutorialStage is cleared
            // only when it equals that stage, and any other current stage is left as it is.
            string stage = ( "boost0" );
            object tutorialSelf = haxe.lang.Runtime.getField(tutorial.context.storage.data, "self", 1280347020, true);
            string tutValueStr = ( ( tutorialSelf != null ) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(tutorialSelf, "tutorialStage", 1499459136, true)) : null );
            if (( tutValueStr != null && tutValueStr == stage )) {
                tutorial.context.storage._delete(new haxe.root.Array(new object[]{( "self" ), ( "tutorialStage" )}));
            }
            
            tutorial.context.storage._set(new haxe.root.Array(new object[]{( "self" ), ( "tutorialStagesDone" ), stage}), ((object) (true)));
            return boostResults;
        }
        
        /// <summary>
        /// Computes the boost without writing storage. Returns maxLevelReached, cost (the bucks
        /// part of the summed cost), newLevel, oldExp, oldLevel and newExp. Throws when nothing is
        /// offered, when the hero is missing or already at its cap, or when a consumable is not of
        /// type medal.
        /// </summary>
        public virtual object calculateHeroBoost(int heroId, object consumables, haxe.root.Array heroes) {
            // Throws only when both the consumable map and the donor list are empty; either one
            // alone is enough.
            if (((((int) (haxe.root.Reflect.fields(consumables).length) )) == 0 && ((((int) (heroes.length) )) == 0))) {
                throw haxe.lang.HaxeException.wrap(( "не выбраны расходники или герои для жертвы" ));
            }
            
            object self = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
            object playerHeroes = ( ( self != null ) ? haxe.lang.Runtime.getField(self, "heroes", 138740456, true) : null );
            object heroEntry = ( ( playerHeroes != null ) ? haxe.root.Reflect.@field(playerHeroes, haxe.root.Std.@string(((object) (heroId)))) : null );
            object hero = null;
            if (( heroEntry != null )) {
                hero = heroEntry;
            }
            else {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroBoostModule.hx:67: characters 20-67)");
            }
            
            // The level cap depends on the hero's fusionCounter.
            int maxLevel = this.context.modules.heroes.queries.getMaxHeroLevel(((int) (haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true))));
            if ((((int) (haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true))) >= maxLevel)) {
                throw haxe.lang.HaxeException.wrap(( "герой достиг максимального уровня" ));
            }
            
            int sumExp = ((int) (0) );
            {
                int keyIndex = 0;
                haxe.root.Array keys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(consumables);
                while (( keyIndex < keys.length )) {
                    string key = haxe.lang.Runtime.toString(keys.__get(keyIndex));
                    keyIndex++;
                    // Every consumable key must be defined with type "medal". The first key that
                    // is not aborts the whole boost.
                    if ((haxe.lang.Runtime.toString(this.context.defs._get(new haxe.root.Array(new object[]{( "heroBoostConsumables" ), key, ( "type" )}))) != ( "medal" ))) {
                        throw haxe.lang.HaxeException.wrap(( "Попытка буста расходником неверного типа" ));
                    }
                    
                    // Adds the exp per unit times the count in consumables; for example, 3 units
                    // worth 50 each add 150. A key without an exp entry adds nothing.
                    object expAdded = this.context.defs._get(new haxe.root.Array(new object[]{( "heroBoostConsumables" ), key, ( "exp" )}));
                    if ((expAdded != null)) {
                        sumExp += haxe.lang.Runtime.toInt(expAdded) * haxe.lang.Runtime.toInt(haxe.root.Reflect.@field(consumables, key));
                    }
                    
                }
                
            }
            
            // coef scales the requiredExp thresholds and the per-level spans, not the exp gained.
            // It is rareHeroCoefs.boostCoef for a rare hero and 1 otherwise.
            double coef = (1);
            if (this.context.modules.heroes.queries.checkRareHero(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(hero, "defId", 1461859584, true)), false)) {
                coef = haxe.lang.Runtime.toDouble(this.context.defs._get(new haxe.root.Array(new object[]{( "rareHeroesSettings" ), ( "rareHeroCoefs" ), ( "boostCoef" )})));
            }
            
            {
                int heroIndex = 0;
                while (( heroIndex < heroes.length )) {
                    int heroId1 = haxe.lang.Runtime.toInt(heroes.__get(heroIndex));
                    heroIndex++;
                    // Passing heroId as the acceptor lets a donor of the same definition count
                    // double.
                    sumExp += this.calculateHeroSacrificeExp(heroId1, heroId);
                }
                
            }
            
            // totalCost starts as an empty resource object. It collects each level's boostCost,
            // scaled by the fraction of that level's span that gets filled.
            object totalCost = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
            haxe.root.Array heroBoostLevels = ((haxe.root.Array) (this.context.defs._get(new haxe.root.Array(new object[]{( "heroBoostLevels" )}))) );
            // The target exp is capped at the scaled requiredExp of maxLevel, so any surplus exp
            // is lost. heroBoostLevels is indexed directly by level number.
            int wantedHeroExp = ((int) (global::System.Math.Min(((double) (((int) (haxe.lang.Runtime.getField_f(hero, "exp", 5049501, true))) + sumExp)), ((int) (haxe.lang.Runtime.getField_f(heroBoostLevels.__get(maxLevel), ( "requiredExp" ), 231610494, true))) * coef)) );
            int level = ((int) (haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) );
            {
                int prevHeroExp = ((int) (haxe.lang.Runtime.getField_f(hero, "exp", 5049501, true)) );
                // Worked example with coef 1, requiredExp 0, 100 and 250 for levels 1 to 3,
                // maxLevel 3, and a hero at level 1 with 40 exp gaining 100. The target is 140.
                // Level 1 takes 60 of its 100 span, adds 0.6 of its boostCost and moves on. Level
                // 2 adds 40/150 of its boostCost and stops, because 140 is below 250, leaving the
                // hero at level 2.
                while (( level < maxLevel )) {
                    object currLvlBoostInfo = heroBoostLevels.__get(level);
                    object nextLvlBoostInfo = heroBoostLevels.__get(( level + 1 ));
                    int expDeltaToRegularLevelUp = ((int) (( ((int) (haxe.lang.Runtime.getField_f(nextLvlBoostInfo, ( "requiredExp" ), 231610494, true))) - ((int) (haxe.lang.Runtime.getField_f(currLvlBoostInfo, ( "requiredExp" ), 231610494, true))) ) * coef) );
                    // The exp put into this level runs from where the previous step stopped up to
                    // the lower of the target and the next threshold.
                    int expAfterLevel = ((int) (global::System.Math.Min(((double) (wantedHeroExp)), ((double) (((int) (haxe.lang.Runtime.getField_f(nextLvlBoostInfo, ( "requiredExp" ), 231610494, true))))) * coef)) ) - prevHeroExp;
                    totalCost = ResourceTools.add(totalCost, ResourceTools.mul(haxe.lang.Runtime.getField(currLvlBoostInfo, ( "boostCost" ), 121364240, true), ((double) (expAfterLevel)) / ((double) (expDeltaToRegularLevelUp))));
                    prevHeroExp += ((int) (expAfterLevel) );
                    // Reaching a threshold exactly still counts as a level up, because the break
                    // needs the target to be strictly below it.
                    if ((wantedHeroExp < ((int) (((int) (haxe.lang.Runtime.getField_f(nextLvlBoostInfo, ( "requiredExp" ), 231610494, true))) * coef)))) {
                        break;
                    }
                    
                    level++;
                }
                
            }
            
            // Only the bucks entry of the summed cost is returned; other resources in totalCost
            // are dropped.
            object bucks = haxe.root.Reflect.@field(totalCost, ( "bucks" ));
            int oldHeroExpInt = ((int) (haxe.lang.Runtime.getField_f(hero, "exp", 5049501, true)) );
            int oldHeroLevelInt = ((int) (haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) );
            // Fields are keyed by hash. doBoost reads maxLevelReached and cost from the first pair
            // of arrays, and newLevel, oldExp, oldLevel and newExp, in that order, from the
            // numeric arrays.
            return new haxe.lang.DynamicObject(new int[] {235029042, 1103412813}, new object[] {( level == maxLevel ), bucks}, new int[] {363682052, 1395772982, 1496199005, 1905750045}, new double[] {level, oldHeroExpInt, oldHeroLevelInt, wantedHeroExp});
        }
        
        /// <summary>
        /// Gives the exp a donor yields when sacrificed; an acceptorHeroId of -1 skips the
        /// same-definition doubling. Worked example: defaultHeroSacrificeExp is 50, and a donor exp
        /// of 200 with multiplier 0.5 adds 100. A fusionCounter of 2 with requiredParts 10 and 20
        /// and partSacrificeExp 3 adds 90. The total is 240, or 480 for an acceptor with the same
        /// defId.
        /// </summary>
        public virtual int calculateHeroSacrificeExp(int donorHeroId, int acceptorHeroId) {
            object self = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
            object playerHeroes = ( ( self != null ) ? haxe.lang.Runtime.getField(self, "heroes", 138740456, true) : null );
            object donorEntry = ( ( playerHeroes != null ) ? haxe.root.Reflect.@field(playerHeroes, haxe.root.Std.@string(((object) (donorHeroId)))) : null );
            object donorHero = null;
            if (( donorEntry != null )) {
                donorHero = donorEntry;
            }
            else {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroBoostModule.hx:126: characters 25-77)");
            }
            
            int donor_heroFusionCounterInt = ((int) (haxe.lang.Runtime.getField_f(donorHero, "fusionCounter", 245947224, true)) );
            haxe.root.Array heroPartSettings = ((haxe.root.Array) (this.context.defs._get(new haxe.root.Array(new object[]{( "heroPartSettings" )}))) );
            // Both the parts list and the exp per part come from the heroPartSettings entry at the
            // donor's fusionCounter.
            haxe.root.Array requiredParts = ((haxe.root.Array) (haxe.lang.Runtime.getField(heroPartSettings.__get(donor_heroFusionCounterInt), ( "requiredParts" ), 1981421377, true)) );
            int partSacrificeExp = ((int) (haxe.lang.Runtime.getField_f(heroPartSettings.__get(donor_heroFusionCounterInt), ( "partSacrificeExp" ), 483365375, true)) );
            int sumExp = haxe.lang.Runtime.toInt(this.context.defs._get(new haxe.root.Array(new object[]{( "commonVariables" ), ( "defaultHeroSacrificeExp" )})));
            // The multiplied exp is cast to int before it is added, which drops any fraction.
            sumExp += ((int) (((int) (haxe.lang.Runtime.getField_f(donorHero, "exp", 5049501, true))) * haxe.lang.Runtime.toDouble(this.context.defs._get(new haxe.root.Array(new object[]{( "commonVariables" ), ( "heroSacrificeExpMultiplier" )})))) );
            int partIndex = 0;
            int donorFusionCounterInt = ((int) (haxe.lang.Runtime.getField_f(donorHero, "fusionCounter", 245947224, true)) );
            // Adds the first fusionCounter entries of requiredParts, each times partSacrificeExp.
            // A fusionCounter of 0 adds nothing.
            while (( partIndex < donorFusionCounterInt )) {
                int j = partIndex++;
                sumExp += haxe.lang.Runtime.toInt(requiredParts.__get(j)) * partSacrificeExp;
            }
            
            // calculateHeroBoost always calls this with the boosted hero as the acceptor.
            if ((acceptorHeroId != -1)) {
                object acceptorSelf = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
                object acceptorHeroes = ( ( acceptorSelf != null ) ? haxe.lang.Runtime.getField(acceptorSelf, "heroes", 138740456, true) : null );
                object acceptorEntry = ( ( acceptorHeroes != null ) ? haxe.root.Reflect.@field(acceptorHeroes, haxe.root.Std.@string(((object) (acceptorHeroId)))) : null );
                object acceptorHero = null;
                if (( acceptorEntry != null )) {
                    acceptorHero = acceptorEntry;
                }
                else {
                    throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroBoostModule.hx:143: characters 32-87)");
                }
                
                // The bonus depends only on matching defId strings, not on level or exp.
                if ((haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(acceptorHero, "defId", 1461859584, true)) == haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(donorHero, "defId", 1461859584, true)))) {
                    sumExp *= 2;
                }
                
            }
            
            return sumExp;
        }
        
        /// <summary>
        /// Only context is settable here, matched by its hash. Every other field goes to the base
        /// class.
        /// </summary>
        public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
            int fieldHash = ((int) (hash) );
            if ((fieldHash == 427267567)) {
                return this.context = ((evtedor.Context) (((object) (value)) )) ;
            }
            
            return base.__hx_setField(field, hash, value, handleProperties);
        }
        
        /// <summary>
        /// Method names return closures bound to this instance, and context returns the field
        /// itself. Any other hash falls through to the base class.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
                case 71266828: {
                    return new haxe.lang.Closure(this, ( "calculateHeroSacrificeExp" ), 71266828);
                }
                
                
                case 132424323: {
                    return new haxe.lang.Closure(this, ( "calculateHeroBoost" ), 132424323);
                }
                
                
                case 1780811672: {
                    return new haxe.lang.Closure(this, ( "doBoost" ), 1780811672);
                }
                
                
                case 427267567: {
                    return this.context;
                }
                
                
                default: {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
            
        }
        
        /// <summary>
        /// Dynamic calls unpack positional arguments in each method's parameter order, converting
        /// them to int, double or bool. Too few arguments make the dynargs indexing throw.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, object[] dynargs) {
            switch (hash) {
                case 71266828: {
                    return this.calculateHeroSacrificeExp(haxe.lang.Runtime.toInt(dynargs[0]), haxe.lang.Runtime.toInt(dynargs[1]));
                }
                
                
                case 132424323: {
                    return this.calculateHeroBoost(haxe.lang.Runtime.toInt(dynargs[0]), dynargs[1], ((haxe.root.Array) (dynargs[2]) ));
                }
                
                
                case 1780811672: {
                    return this.doBoost(haxe.lang.Runtime.toInt(dynargs[0]), dynargs[1], ((haxe.root.Array) (dynargs[2]) ), haxe.lang.Runtime.toDouble(dynargs[3]), haxe.lang.Runtime.toBool(dynargs[4]));
                }
                
                
                default: {
                    return base.__hx_invokeField(field, hash, dynargs);
                }
                
            }
            
        }
        
        /// <summary>
        /// Adds context to the reflected field list before the base class adds its own.
        /// </summary>
        public override void __hx_getFields(haxe.root.Array baseArr) {
            baseArr.push(( "context" ));
            base.__hx_getFields(baseArr);
        }
        
    }
}


namespace evtedor.modules.heroes {
    /// <summary>
    /// Enum with two constructors, AddedParts at index 0 and AddedHero at index 1, each exposed as
    /// a static readonly instance.
    /// </summary>
    public class AddHeroPartsResultKind : haxe.lang.Enum {
        
        protected AddHeroPartsResultKind(int index) : base(index) {
        }
        
        public static readonly evtedor.modules.heroes.AddHeroPartsResultKind AddedParts = new evtedor.modules.heroes.AddHeroPartsResultKind_AddedParts();
        
        public static readonly evtedor.modules.heroes.AddHeroPartsResultKind AddedHero = new evtedor.modules.heroes.AddHeroPartsResultKind_AddedHero();
        
        /// <summary>
        /// Holds the tag names in index order, matching the indices passed by the two subclasses.
        /// </summary>
        protected static new readonly string[] __hx_constructs = new string[]{"AddedParts", "AddedHero"};
        
    }
}


namespace evtedor.modules.heroes {
    public sealed class AddHeroPartsResultKind_AddedParts : evtedor.modules.heroes.AddHeroPartsResultKind {
        
        /// <summary>
        /// Index 0 matches the position of "AddedParts" in __hx_constructs.
        /// </summary>
        public AddHeroPartsResultKind_AddedParts() : base(0) {
        }
        
        public override string getTag() {
            return "AddedParts";
        }
        
    }
}


namespace evtedor.modules.heroes {
    public sealed class AddHeroPartsResultKind_AddedHero : evtedor.modules.heroes.AddHeroPartsResultKind {
        
        /// <summary>
        /// Index 1 matches the position of "AddedHero" in __hx_constructs.
        /// </summary>
        public AddHeroPartsResultKind_AddedHero() : base(1) {
        }
        
        public override string getTag() {
            return "AddedHero";
        }
        
    }
}
