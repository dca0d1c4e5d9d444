/*
 * Keeps the state of a duel club mini-game in the player's storage under self.miniGames[gameId]
 * and exposes its rules: energy that restores over time and resets at each new stage, choosing and
 * attacking an own base, and scoring battles against opponents. DuelClubModule is the entry point:
 * it hands modifier work to a DuelClubModifiersController, base choice to OwnDuelBaseSelector, and
 * the stage-change energy reset to a function object it builds in update. To find stages it reads
 * the activity behind the game's event, going through EventsModule, which caches Event objects
 * and, as a registered activity listener, updates events whose activity has started or ended.
 * spendEnergy, buyEnergy, selectOwnBase and tryStartOwnBaseBattle call update first, so a stage
 * change resets energy before any check or change is made.
 */
using System;

namespace evtedor.modules.duelClub {
    /// <summary>
    /// The duel club mini-game. A game lives under self.miniGames[gameId]: common.eventId names
    /// the event whose activity stages run it (stage 0: the player proves new modifiers on an own
    /// base by beating it; stage 1: the players attack each other's bases for score), and duelClub
    /// holds the game's state: energy, the own base and its candidates, the parameters the game
    /// started with, the score and the best score against each opponent. Energy restores by one
    /// every parameters.energyGenerationSpeed milliseconds up to parameters.maxEnergyAmount,
    /// counted from energy.lastUpdateTime.
    /// </summary>
    public class DuelClubModule : global::haxe.lang.HxObject, global::evtedor.modules.MiniGame {
        /// <summary>
        /// Leaves every field unset; this constructor only builds an empty instance for the runtime
        /// to fill.
        /// </summary>
        public DuelClubModule(global::haxe.lang.EmptyObject empty) {
        }
        
        
        /// <summary>
        /// The context must already expose storage, defs and the player, battle, events,
        /// resourceExchange and commandEvents modules, which the methods below read.
        /// </summary>
        public DuelClubModule(global::evtedor.Context context) {
            global::evtedor.modules.duelClub.DuelClubModule.__hx_ctor_rambo_modules_duelClub_DuelClubModule(this, context);
        }
        
        
        /// <summary>
        /// Creates the modifiers controller with this module as its owner and the own-base selector
        /// with the same context, so all three share one storage.
        /// </summary>
        protected static void __hx_ctor_rambo_modules_duelClub_DuelClubModule(global::evtedor.modules.duelClub.DuelClubModule __hx_this, global::evtedor.Context context) {
            __hx_this.context = context;
            __hx_this.modifiersController = new global::evtedor.modules.duelClub.DuelClubModifiersController(context, __hx_this);
            __hx_this.ownBaseSelector = new global::evtedor.modules.duelClub.OwnDuelBaseSelector(context);
        }
        
        
        /// <summary>
        /// Shared context; every read and write of game state goes through context.storage.
        /// </summary>
        public global::evtedor.Context context;
        
        /// <summary>
        /// Receives all modifier calls, which are passed through unchanged, and pins the modifiers
        /// on an own-base win.
        /// </summary>
        public global::evtedor.modules.duelClub.DuelClubModifiersController modifiersController;
        
        /// <summary>
        /// Picks the own base from the candidates and finds the duelBases def group for a level.
        /// </summary>
        public global::evtedor.modules.duelClub.OwnDuelBaseSelector ownBaseSelector;
        
        /// <summary>
        /// A duel club def is {duelClub: parameters}; any other def is not this game's. The game
        /// starts with startEnergyAmount energy, no score and no own base (the server offers the
        /// candidates), at the player's current level.
        /// </summary>
        public virtual object createData(object defData, global::System.String gameId) {
            // Only the duelClub key is read; a def without it gives null, so the caller can treat
            // the def as another game's.
            object parameters = global::haxe.lang.Runtime.getField(defData, "duelClub", 384931726, true);
            if (parameters == null) {
                return null;
            }
            // Energy starts with an amount only and no lastUpdateTime, so nothing restores until
            // the first update inside the activity stamps the time.
            object energy = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{1426264536}, new double[]{((double) (((int) (global::haxe.lang.Runtime.getField_f(parameters, "startEnergyAmount", 1856946242, true)) )) )});
            // The game stores parameters through CopyObject.copyObjectDynamic, the energy above,
            // the player's level now as userLevelAtStart (later used to pick the duelBases group),
            // and a score of 0; scorePerOpponent and ownBase are absent until written.
            object duelClub = new global::haxe.lang.DynamicObject(new int[]{1367260842, 2067310792}, new object[]{global::evtedor.core.CopyObject.copyObjectDynamic(parameters), energy}, new int[]{891677750, 2027516754}, new double[]{((double) (this.context.modules.player.getCurrentLevel()) ), 0d});
            // Wraps the state as {duelClub: ...}, the shape that getDuelClubData expects to find
            // under the game id.
            return new global::haxe.lang.DynamicObject(new int[]{384931726}, new object[]{duelClub}, new int[]{}, new double[]{});
        }
        
        
        /// <summary>
        /// The index of the event's activity stage at time, or null outside the activity.
        /// </summary>
        public virtual object getStage(global::System.String gameId, double time) {
            return global::evtedor.ActivityTools.getStageIndex(this.getActivityData(gameId), time);
        }
        
        
        /// <summary>
        /// Remaining time of the stage current at time, per ActivityTools, using the same activity
        /// data as getStage.
        /// </summary>
        public virtual object getStageRemainingTime(global::System.String gameId, double time) {
            return global::evtedor.ActivityTools.getCurrentStageRemainingTime(this.getActivityData(gameId), time);
        }
        
        
        /// <summary>
        /// Starts the energy clock at the first update of a game, and resets the energy when the
        /// stage has changed since the energy was last updated (see DuelClubModule_update_82__Fun).
        /// Outside the activity the energy is left as it is.
        /// </summary>
        public virtual void update(global::System.String gameId, double time) {
            // A null stage means time is outside the activity; the energy then keeps both its
            // amount and its stamp.
            object currentStage = this.getStage(gameId, time);
            if (currentStage == null) {
                return;
            }
            object energy = global::haxe.lang.Runtime.getField(this.getDuelClubData(gameId), "energy", 2067310792, true);
            object lastUpdateTime = global::haxe.lang.Runtime.getField(energy, "lastUpdateTime", 2033732780, true);
            // No stamp yet: this is the first update inside the activity.
            if (lastUpdateTime == null) {
                // Keeps the stored amount and stamps time, so restoring counts from now. For
                // example, a fresh game with startEnergyAmount 5 stores {amount: 5,
                // lastUpdateTime: time}.
                this.setEnergy(((int) (global::haxe.lang.Runtime.getField_f(energy, "amount", 1426264536, true)) ), time, gameId);
                return;
            }
            // The stage that was current at the last stamp; comparing it with currentStage tells
            // whether a stage boundary has passed since then.
            object lastStage = this.getStage(gameId, global::haxe.lang.Runtime.toDouble(lastUpdateTime));
            // A stamp taken before the activity gives a null stage, and no reset follows.
            if (lastStage != null) {
                // The function object returns at once when the two stages are equal; otherwise it
                // refills to startEnergyAmount. The last stage is passed as a double with
                // undefined as the dynamic argument, which is how the function object reads it.
                new global::evtedor.modules.duelClub.DuelClubModule_update_82__Fun(gameId, global::haxe.lang.Runtime.toInt(currentStage), this).__hx_invoke1_o(((double) (global::haxe.lang.Runtime.toInt(lastStage)) ), global::haxe.lang.Runtime.undefined);
            }
        }
        
        
        /// <summary>
        /// Overwrites the whole energy record, so the caller must pass the stamp to keep; no limit
        /// or sign check is made here.
        /// </summary>
        public virtual void setEnergy(int amount, double time, global::System.String gameId) {
            this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "miniGames", gameId, "duelClub", "energy"}), new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{1426264536, 2033732780}, new double[]{((double) (amount) ), time}));
        }
        
        
        /// <summary>
        /// The stored amount plus what has restored since lastUpdateTime, never past the limit.
        /// An amount at or over the limit (bought energy can pass it) does not restore.
        /// </summary>
        public virtual int getEnergyAmount(double time, global::System.String gameId) {
            object duelClub = this.getDuelClubData(gameId);
            object energy = global::haxe.lang.Runtime.getField(duelClub, "energy", 2067310792, true);
            object parameters = global::haxe.lang.Runtime.getField(duelClub, "parameters", 1367260842, true);
            // The stored amount may be over maxEnergyAmount after a purchase, or below what has
            // restored since the stamp.
            int amount = ((int) (global::haxe.lang.Runtime.getField_f(energy, "amount", 1426264536, true)) );
            int maxAmount = ((int) (global::haxe.lang.Runtime.getField_f(parameters, "maxEnergyAmount", 2124394884, true)) );
            object lastUpdateTime = global::haxe.lang.Runtime.getField(energy, "lastUpdateTime", 2033732780, true);
            // With no stamp nothing restores. At or over the limit the stored amount is returned
            // as it is, e.g. 12 stays 12 with a limit of 10.
            if (lastUpdateTime == null || amount >= maxAmount) {
                return amount;
            }
            // Whole periods since the stamp. Example: stamp 1000, time 190000,
            // energyGenerationSpeed 60000 gives floor(189000 / 60000) = 3.
            int restored = ((int) (global::System.Math.Floor((time - global::haxe.lang.Runtime.toDouble(lastUpdateTime)) / global::haxe.lang.Runtime.getField_f(parameters, "energyGenerationSpeed", 130719719, true))) );
            // Continuing the example, a stored 3 with a limit of 10 gives min(3 + 3, 10) = 6; a
            // stored 8 would give 10, not 11.
            return global::System.Math.Min(amount + restored, maxAmount);
        }
        
        
        /// <summary>
        /// When the next unit of energy restores, or null when nothing is restoring.
        /// </summary>
        public virtual object getNextEnergyUpdateTime(global::System.String gameId, double time) {
            object duelClub = this.getDuelClubData(gameId);
            object parameters = global::haxe.lang.Runtime.getField(duelClub, "parameters", 1367260842, true);
            object lastUpdateTime = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(duelClub, "energy", 2067310792, true), "lastUpdateTime", 2033732780, true);
            // Nothing is restoring when the clock has not started or the current amount, restored
            // units included, has reached the limit.
            if (lastUpdateTime == null || this.getEnergyAmount(time, gameId) >= ((int) (global::haxe.lang.Runtime.getField_f(parameters, "maxEnergyAmount", 2124394884, true)) )) {
                return null;
            }
            double speed = global::haxe.lang.Runtime.getField_f(parameters, "energyGenerationSpeed", 130719719, true);
            double last = global::haxe.lang.Runtime.toDouble(lastUpdateTime);
            // The next period boundary after time, counted from the stamp. With stamp 1000, time
            // 190000 and speed 60000: 1000 + (3 + 1) * 60000 = 241000.
            return last + (global::System.Math.Floor((time - last) / speed) + 1) * speed;
        }
        
        
        /// <summary>
        /// Compares against the amount with restored units included, not the stored amount alone.
        /// </summary>
        public virtual bool isEnoughEnergy(int amount, double time, global::System.String gameId) {
            return this.getEnergyAmount(time, gameId) >= amount;
        }
        
        
        /// <summary>
        /// The real price of amount energy: that of waiting for it to restore, the rest of the
        /// unit restoring now and a whole period for each further unit.
        /// </summary>
        public virtual int getEnergyCost(int amount, double time, global::System.String gameId) {
            // Zero or negative amounts cost nothing and skip the exchange call.
            if (amount <= 0) {
                return 0;
            }
            double speed = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(this.getDuelClubData(gameId), "parameters", 1367260842, true), "energyGenerationSpeed", 130719719, true);
            object next = this.getNextEnergyUpdateTime(gameId, time);
            // The first unit costs the time left until it restores, or a whole period when nothing
            // is restoring; each further unit adds a whole period. Example: amount 2, next 241000,
            // time 190000, speed 60000 gives 51000 + 60000 = 111000.
            double wait = ((next != null) ? (global::haxe.lang.Runtime.toDouble(next) - time) : speed) + (amount - 1) * speed;
            // The wait is converted to a price by the resource exchange's "default" rate, passing
            // the same wait in both arguments.
            return this.context.modules.resourceExchange.exchangeTime(wait, wait, "default");
        }
        
        
        /// <summary>
        /// Throws without changing anything when the energy, restored units included, is below
        /// amount.
        /// </summary>
        public virtual void spendEnergy(int amount, double time, global::System.String gameId) {
            // Runs first so that a stage change refills energy before the check; otherwise a new
            // stage's attack would be judged on the old stage's energy.
            this.update(gameId, time);
            if (!this.isEnoughEnergy(amount, time, gameId)) {
                throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Not enough energy in duel club game ", gameId));
            }
            // Stored through changeEnergy, which keeps the progress of the unit now restoring.
            this.changeEnergy(-amount, time, gameId);
        }
        
        
        /// <summary>
        /// The price is charged before the energy is added; if spendResources fails, the energy is
        /// left unchanged.
        /// </summary>
        public virtual void buyEnergy(int amount, double time, global::System.String gameId) {
            // Resets energy on a stage change first, so both the price and the added energy apply
            // to the current stage's energy.
            this.update(gameId, time);
            // The price is read after the update, so it reflects the wait from the refreshed
            // energy.
            this.context.modules.player.spendResources(global::haxe.root._DynamicObject.DynamicObject_Impl_.make("real", ((object) (this.getEnergyCost(amount, time, gameId)) )), global::evtedor.ResourceChangeReason.DuelCompetitionEnergy(amount), null, null);
            // Adds without a limit check, so a purchase can lift the amount over maxEnergyAmount;
            // it then stops restoring until spent below the limit.
            this.changeEnergy(amount, time, gameId);
        }
        
        
        /// <summary>
        /// Stores the energy at time changed by delta. While energy restores, the part of a unit
        /// restored so far is kept; from the limit (or before the clock started) it counts anew.
        /// </summary>
        public virtual void changeEnergy(int delta, double time, global::System.String gameId) {
            object duelClub = this.getDuelClubData(gameId);
            object parameters = global::haxe.lang.Runtime.getField(duelClub, "parameters", 1367260842, true);
            object lastUpdateTime = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(duelClub, "energy", 2067310792, true), "lastUpdateTime", 2033732780, true);
            // Includes units restored since the stamp, so they are folded into the stored amount.
            int amount = this.getEnergyAmount(time, gameId);
            double updateTime = time;
            // Only while energy is restoring is the stamp moved back to the last period boundary;
            // otherwise the new stamp is time itself.
            if (lastUpdateTime != null && amount < ((int) (global::haxe.lang.Runtime.getField_f(parameters, "maxEnergyAmount", 2124394884, true)) )) {
                double speed = global::haxe.lang.Runtime.getField_f(parameters, "energyGenerationSpeed", 130719719, true);
                double last = global::haxe.lang.Runtime.toDouble(lastUpdateTime);
                // With stamp 1000, time 190000 and speed 60000 the new stamp is 1000 + 3 * 60000 =
                // 181000. The 9000 ms already spent toward the next unit survives, and the 3 units
                // since the stamp are counted in amount.
                updateTime = last + global::System.Math.Floor((time - last) / speed) * speed;
            }
            // For example, spending 2 from 6 at that time stores {amount: 4, lastUpdateTime:
            // 181000}.
            this.setEnergy(amount + delta, updateTime, gameId);
        }
        
        
        /// <summary>
        /// The energy of an attack: parameters.attackEnergyCost and the power attack's
        /// additionalPrice.
        /// </summary>
        public virtual int getAttackTotalCost(global::System.String gameId, global::System.String attackId) {
            // An unknown attack id throws before any state is touched.
            object attackDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"duelPowerAttacks", attackId}));
            if (attackDef == null) {
                throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Undefined duel power attack ", attackId));
            }
            object parameters = global::haxe.lang.Runtime.getField(this.getDuelClubData(gameId), "parameters", 1367260842, true);
            // Example: attackEnergyCost 3 and additionalPrice 2 cost 5 energy.
            return ((int) (global::haxe.lang.Runtime.getField_f(parameters, "attackEnergyCost", 2111512861, true)) ) + ((int) (global::haxe.lang.Runtime.getField_f(attackDef, "additionalPrice", 1330913314, true)) );
        }
        
        
        /// <summary>
        /// Attacks the own base with its current modifiers and the power attack's; allowed in stage
        /// 0 once a modifier has been activated since the last win, as the client checks. A win
        /// makes the current modifiers the passed ones (processOwnBaseWin).
        /// </summary>
        public virtual void tryStartOwnBaseBattle(global::System.String gameId, global::System.String attackTypeId, double time) {
            // A stage change is applied before the stage and energy are checked.
            this.update(gameId, time);
            object ownBase = global::haxe.lang.Runtime.getField(this.getDuelClubData(gameId), "ownBase", 507793783, true);
            object activatedModifiers = ((ownBase != null) ? global::haxe.lang.Runtime.getField(ownBase, "activatedModifiers", 1552063915, true) : null);
            object stage = this.getStage(gameId, time);
            // Requires stage 0, an own base, and an activatedModifiers object with at least one
            // field; a game without an own base fails here with the same message.
            if (stage == null || global::haxe.lang.Runtime.toInt(stage) != 0 || activatedModifiers == null || global::haxe.root.Reflect.fields(activatedModifiers).length <= 0) {
                throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Own base can't be attacked now in duel club game ", gameId));
            }
            // Computed before energy is spent, so an unknown attack throws with the energy
            // untouched.
            int cost = this.getAttackTotalCost(gameId, attackTypeId);
            // Turns the own base's currentModifiers into the modifiers actually in effect; these
            // are also what the battle data carries.
            object actualModifiers = this.modifiersController.getActualModifiers(global::haxe.lang.Runtime.getField(ownBase, "currentModifiers", 1263044035, true));
            // The battle gets the defs of those modifiers together with the power attack's def.
            global::haxe.root.Array modifiers = this.modifiersController.getModifiersDefs(actualModifiers, this.context.defs._get(new global::haxe.root.Array(new object[]{"duelPowerAttacks", attackTypeId})));
            // Energy is spent only once the checks and lookups above have passed, and before the
            // battle is started.
            this.spendEnergy(cost, time, gameId);
            // Battle data holds the game id, a copy of ownBase.passedModifiers and the actual
            // modifiers, for use when the battle ends.
            object battleData = new global::haxe.lang.DynamicObject(new int[]{1358533741, 1614968325, 1955206332}, new object[]{gameId, global::evtedor.core.CopyObject.copyObjectDynamic(global::haxe.lang.Runtime.getField(ownBase, "passedModifiers", 1056649132, true)), actualModifiers}, new int[]{}, new double[]{});
            // The battle runs on the own base's location, read as a string.
            this.context.modules.battle.startOwnBaseDuelClubBattle(time, modifiers, battleData, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(ownBase, "location", 1699114549, true)));
        }
        
        
        /// <summary>
        /// Runs after a won own-base battle; newModifiers are pinned by the modifiers controller
        /// before the activity time is stamped.
        /// </summary>
        public virtual void processOwnBaseWin(object newModifiers, global::System.String gameId, double time) {
            this.modifiersController.pinNewOwnBaseModifiers(gameId, newModifiers);
            // Records the win time as the player's last event activity.
            this.setLastActivity(time);
        }
        
        
        /// <summary>
        /// Scores a battle against an opponent's base: each source of parameters.scorePerSource
        /// gives its points when met ("victory": the battle is won; "destruction": no building is
        /// left standing) and 0 otherwise.
        /// </summary>
        public virtual object calculateOpponentBattleResult(global::System.String gameId, double time, object battleData, global::evtedor.battle.ProcessResult result) {
            object scorePerSource = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(this.getDuelClubData(gameId), "parameters", 1367260842, true), "scorePerSource", 392654822, true);
            object scoresBySource = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
            // Sources are scored in the key order of scorePerSource, which is also the order they
            // are written into scoresBySource.
            global::haxe.root.Array sources = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(scorePerSource);
            int i = 0;
            while (i < sources.length) {
                global::System.String source = global::haxe.lang.Runtime.toString(sources.__get(i++));
                bool met = false;
                switch (source) {
                    case "victory":
                    {
                        // Uses the battle result's own victory flag.
                        met = result.victory;
                        break;
                    }
                    
                    
                    case "destruction":
                    {
                        // Assumes full destruction until a building with health left is found, so
                        // a battle with no buildings counts as destroyed.
                        met = true;
                        // Walks the health left of each building; any value above 0 clears met.
                        global::haxe.ds._IntMap.IntMapValueIterator healths = new global::haxe.ds._IntMap.IntMapValueIterator(result.buildingsHealthLeft);
                        while (healths.hasNext()) {
                            if (global::haxe.lang.Runtime.toInt(healths.next()) > 0) {
                                met = false;
                            }
                        }
                        break;
                    }
                    
                    
                    // A source other than victory or destruction throws, so a def naming another
                    // source fails every opponent battle.
                    default:
                    {
                        throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Unknown duel score source ", source));
                    }
                    
                }
                // Example: scorePerSource {victory: 10, destruction: 5}, a won battle with one
                // building at 20 health gives {victory: 10, destruction: 0}.
                global::haxe.root.Reflect.setField(scoresBySource, source, ((object) ((met ? global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(scorePerSource, source)) : 0)) ));
            }
            // Pairs the per-source scores with the game id and the opponent from battleData;
            // processOpponentBaseBattleEnd reads them back.
            object opponentBattle = new global::haxe.lang.DynamicObject(new int[]{1067020307, 1358533741, 2025372061}, new object[]{scoresBySource, gameId, global::haxe.lang.Runtime.getField(battleData, "opponent", 2025372061, true)}, new int[]{}, new double[]{});
            // The scores sit under duelClubOpponentBattle, the field that
            // processOpponentBaseBattleEnd reads, beside one numeric field set to 0.
            return new global::haxe.lang.DynamicObject(new int[]{343445219}, new object[]{opponentBattle}, new int[]{998913053}, new double[1]);
        }
        
        
        /// <summary>
        /// The score against an opponent is the best battle's; only the part over the earlier best
        /// adds to the game's score, and it is told as a Duel event.
        /// </summary>
        public virtual void processOpponentBaseBattleEnd(global::System.String gameId, double time, object resultForClient) {
            // Reads the record built by calculateOpponentBattleResult.
            object battleData = global::haxe.lang.Runtime.getField(resultForClient, "duelClubOpponentBattle", 343445219, true);
            global::System.String opponent = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(battleData, "opponent", 2025372061, true));
            object scoresBySource = global::haxe.lang.Runtime.getField(battleData, "scoresBySource", 1067020307, true);
            int battleScore = 0;
            // Sums the points over all sources, so a battle's score is the total of its met
            // sources.
            global::haxe.root.Array sources = global::haxe.root.Reflect.fields(scoresBySource);
            int i = 0;
            while (i < sources.length) {
                battleScore += global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(scoresBySource, global::haxe.lang.Runtime.toString(sources.__get(i++))));
            }
            object duelClub = this.getDuelClubData(gameId);
            object scorePerOpponent = global::haxe.lang.Runtime.getField(duelClub, "scorePerOpponent", 1713672552, true);
            // No earlier battle against this opponent counts as a best of 0.
            object previous = ((scorePerOpponent != null) ? global::haxe.root.Reflect.@field(scorePerOpponent, opponent) : null);
            // Example: an earlier best of 10 and a battle worth 15 give a delta of 5.
            int delta = battleScore - ((previous != null) ? global::haxe.lang.Runtime.toInt(previous) : 0);
            // An equal or lower score changes nothing and raises no event, so replaying a weaker
            // battle never lowers the stored best.
            if (delta <= 0) {
                return;
            }
            // Stores the new best against this opponent.
            this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "miniGames", gameId, "duelClub", "scorePerOpponent", opponent}), ((object) (battleScore) ));
            // Adds only the improvement: with the example, the game score rises by 5, not 15.
            this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "miniGames", gameId, "duelClub", "score"}), ((object) (((int) (global::haxe.lang.Runtime.getField_f(duelClub, "score", 2027516754, true)) ) + delta) ));
            // The event carries the delta, matching what was added to the score.
            this.context.modules.commandEvents.events.push(global::evtedor.Event.Duel(gameId, delta));
        }
        
        
        /// <summary>
        /// The choice is made once; while an own base exists the selector returns without a change.
        /// </summary>
        public virtual void selectOwnBase(global::System.String gameId, int index, double time) {
            // Applies a stage change before the base is chosen, as the other actions do.
            this.update(gameId, time);
            this.ownBaseSelector.selectOwnBase(gameId, index);
        }
        
        
        /// <summary>
        /// The time the player last had proven modifiers to be attacked with; 0 when none are left.
        /// </summary>
        public virtual void setLastActivity(double time) {
            this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "lastEventActivity"}), ((object) (time) ));
        }
        
        
        /// <summary>
        /// Throws when no own base is chosen yet.
        /// </summary>
        public virtual global::System.String getDuelClubMapId(global::System.String gameId) {
            object ownBase = global::haxe.lang.Runtime.getField(this.getDuelClubData(gameId), "ownBase", 507793783, true);
            if (ownBase == null) {
                throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("No own base in duel club game ", gameId));
            }
            return global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(ownBase, "mapId", 52439447, true));
        }
        
        
        /// <summary>
        /// Throws through getDuelClubMapId when no own base is chosen; otherwise it may still be
        /// null when the group lacks that map.
        /// </summary>
        public virtual object getOwnDuelClubBase(global::System.String gameId) {
            return this.getBaseDefForCurrentUserLevel(gameId, this.getDuelClubMapId(gameId));
        }
        
        
        /// <summary>
        /// The duelBases def of mapId in the group of the level the player had when the game
        /// started, so the bases stay those of the game; null when the group lacks it.
        /// </summary>
        public virtual object getBaseDefForCurrentUserLevel(global::System.String gameId, global::System.String mapId) {
            // Uses userLevelAtStart, not the player's level now. For example, a game started at
            // level 7 keeps using that level's group after the player levels up.
            object group = this.ownBaseSelector.getDuelBasesGroup(((int) (global::haxe.lang.Runtime.getField_f(this.getDuelClubData(gameId), "userLevelAtStart", 891677750, true)) ));
            return ((group != null) ? global::haxe.root.Reflect.@field(group, mapId) : null);
        }
        
        
        /// <summary>
        /// This and the following modifier methods pass their arguments straight to the modifiers
        /// controller.
        /// </summary>
        public virtual global::System.String findActivatedModifierSlot(global::System.String modifierId, global::System.String gameId) {
            return this.modifiersController.findActivatedModifierSlot(modifierId, gameId);
        }
        
        
        public virtual global::System.String findCurrentModifierSlot(global::System.String modifierId, global::System.String gameId) {
            return this.modifiersController.findCurrentModifierSlot(modifierId, gameId);
        }
        
        
        public virtual global::evtedor.modules.duelClub.DuelClubModifierState getActivatedModifierState(global::System.String gameId, global::System.String slotId) {
            return this.modifiersController.getActivatedModifierState(gameId, slotId);
        }
        
        
        public virtual global::evtedor.modules.duelClub.DuelClubModifierState getCurrentModifierState(global::System.String gameId, global::System.String slotId) {
            return this.modifiersController.getCurrentModifierState(gameId, slotId);
        }
        
        
        public virtual int getActivatedModifierRemoveCost(global::System.String gameId, int slotId) {
            return this.modifiersController.getActivatedModifierRemoveCost(gameId, slotId);
        }
        
        
        public virtual int getCurrentModifierRemoveCost(global::System.String gameId, int slotId) {
            return this.modifiersController.getCurrentModifierRemoveCost(gameId, slotId);
        }
        
        
        public virtual void removeActivatedModifier(int slotId, double time, global::System.String gameId) {
            this.modifiersController.removeActivatedModifier(slotId, time, gameId);
        }
        
        
        public virtual void removeCurrentModifier(int slotId, double time, global::System.String gameId) {
            this.modifiersController.removeCurrentModifier(slotId, time, gameId);
        }
        
        
        /// <summary>
        /// Each level of the path may be missing, and any gap ends in the same exception.
        /// </summary>
        public virtual object getDuelClubData(global::System.String gameId) {
            object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
            object miniGames = ((self != null) ? global::haxe.lang.Runtime.getField(self, "miniGames", 1108368938, true) : null);
            object game = ((miniGames != null) ? global::haxe.root.Reflect.@field(miniGames, gameId) : null);
            object duelClub = ((game != null) ? global::haxe.lang.Runtime.getField(game, "duelClub", 384931726, true) : null);
            // Throws when the game is absent or is not a duel club game.
            if (duelClub == null) {
                throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/DuelClubModule.hx:33: characters 16-75)");
            }
            return duelClub;
        }
        
        
        /// <summary>
        /// Holds eventId, through which getActivityData finds the activity and its stages.
        /// </summary>
        public virtual object getCommonData(global::System.String gameId) {
            object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
            object miniGames = ((self != null) ? global::haxe.lang.Runtime.getField(self, "miniGames", 1108368938, true) : null);
            object game = ((miniGames != null) ? global::haxe.root.Reflect.@field(miniGames, gameId) : null);
            object common = ((game != null) ? global::haxe.lang.Runtime.getField(game, "common", 1194226987, true) : null);
            if (common == null) {
                throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/DuelClubModule.hx:25: characters 16-73)");
            }
            return common;
        }
        
        
        /// <summary>
        /// The data of the game's event's activity: the saved one, or else one made from the def
        /// with only stageDurations and startTime (as in DuelClubModule_update_82__Fun).
        /// </summary>
        public virtual object getActivityData(global::System.String gameId) {
            // getEvent creates and caches the Event when it is not cached yet, and throws for an
            // id that is not in the event defs.
            global::evtedor.modules.Event eventObj = this.context.modules.events.getEvent(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(this.getCommonData(gameId), "eventId", 110805653, true)));
            object eventsSelf = global::haxe.lang.Runtime.getField(eventObj.storage.data, "self", 1280347020, true);
            object savedEvents = ((eventsSelf != null) ? global::haxe.lang.Runtime.getField(eventsSelf, "events", 376065817, true) : null);
            object savedEvent = ((savedEvents != null) ? global::haxe.root.Reflect.@field(savedEvents, eventObj.eventId) : null);
            // A started event has startData; its parameters then take the place of the event def
            // when the activity id is looked up.
            object startData = ((savedEvent != null) ? global::haxe.lang.Runtime.getField(savedEvent, "startData", 2069286828, true) : null);
            object eventDef = eventObj.defs._get(new global::haxe.root.Array(new object[]{"events", eventObj.eventId}));
            if (eventDef == null) {
                throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
            }
            // The activity id comes from the start parameters when the event has started, else
            // from the event def; the Activity object comes from the event's activities module.
            global::evtedor.modules.Activity activity = eventObj.activities.getActivity(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(((startData != null) ? global::haxe.lang.Runtime.getField(startData, "parameters", 1367260842, true) : eventDef), "activityId", 1492434826, true)));
            object activitiesSelf = global::haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
            object savedActivities = ((activitiesSelf != null) ? global::haxe.lang.Runtime.getField(activitiesSelf, "activities", 1491645421, true) : null);
            object savedActivity = ((savedActivities != null) ? global::haxe.root.Reflect.@field(savedActivities, activity.activityId) : null);
            // Saved activity data is preferred over a value rebuilt from defs.
            if (savedActivity != null) {
                return savedActivity;
            }
            object activityDef = activity.defs._get(new global::haxe.root.Array(new object[]{"activities", activity.activityId}));
            if (activityDef == null) {
                throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
            }
            // startType holds a single key naming the start kind; only its first field is read.
            object activityType = global::haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
            double startTime = 0d;
            // "scheduled" asks the scheduler for the start, "single" takes its fixed startTime,
            // and any other kind throws.
            switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(activityType).__get(0))) {
                case "scheduled":
                {
                    startTime = activity.scheduler.getActivityStartTime(activity.activityId);
                    break;
                }
                
                
                case "single":
                {
                    startTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(activityType, "single", 958490248, true), "startTime", 99632527, true);
                    break;
                }
                
                
                default:
                {
                    throw global::haxe.lang.HaxeException.wrap("invalid choice");
                }
                
            }
            
            // The built data has only stageDurations and startTime, which is enough for
            // ActivityTools to find stages.
            return new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{global::haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true)}, new int[]{99632527}, new double[]{startTime});
        }
        
    }
    
    
    /// <summary>
    /// The energy reset run by update when the stage has changed; it looks up the game's activity
    /// data itself instead of calling getActivityData.
    /// </summary>
    public class DuelClubModule_update_82__Fun : haxe.lang.Function {
        /// <summary>
        /// Holds the game id, the stage current at update time and the module, so invoking it needs
        /// only the last-update stage.
        /// </summary>
        public DuelClubModule_update_82__Fun(global::System.String gameId1, int currentStage, global::evtedor.modules.duelClub.DuelClubModule _gthis) : base(1, 0) {
            this.gameId1 = gameId1;
            this.currentStage = currentStage;
            this._gthis = _gthis;
        }
        
        
        private static global::System.Collections.Generic.Dictionary<global::System.String, int> gn;
        
        /// <summary>
        /// Game whose energy the call resets.
        /// </summary>
        public global::System.String gameId1;
        
        /// <summary>
        /// The stage that was current when update ran.
        /// </summary>
        public int currentStage;
        
        /// <summary>
        /// Module whose storage, events module and setEnergy the call uses.
        /// </summary>
        public global::evtedor.modules.duelClub.DuelClubModule _gthis;
        
        /// <summary>
        /// Invoked by update with the stage at the last energy stamp.
        /// </summary>
        public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            // time holds that stage index, taken from the double argument when the dynamic one is
            // undefined.
            int time = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((int) (__fn_float1) ) : global::haxe.lang.Runtime.toInt(__fn_dyn1));
            // Same stage as now: no reset.
            if (this.currentStage == time) {
                return default(object);
            }
            // Same lookup as getDuelClubData, throwing when the duel club state is missing.
            object self = global::haxe.lang.Runtime.getField(this._gthis.context.storage.data, "self", 1280347020, true);
            object miniGames = ((self != null) ? global::haxe.lang.Runtime.getField(self, "miniGames", 1108368938, true) : null);
            object game = ((miniGames != null) ? global::haxe.root.Reflect.@field(miniGames, this.gameId1) : null);
            object duelClub = ((game != null) ? global::haxe.lang.Runtime.getField(game, "duelClub", 384931726, true) : null);
            if (duelClub == null) {
                throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/DuelClubModule.hx:33: characters 16-75)");
            }
            // The refill amount is the game's own startEnergyAmount, not the current
            // maxEnergyAmount.
            int startEnergy = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(duelClub, "parameters", 1367260842, true), "startEnergyAmount", 1856946242, true)) );
            // Resolves the game's event as EventsModule.getEvent does, caching a newly created
            // Event in the module's map.
            global::evtedor.modules.EventsModule eventsMod = this._gthis.context.modules.events;
            object self1 = global::haxe.lang.Runtime.getField(this._gthis.context.storage.data, "self", 1280347020, true);
            object miniGames1 = ((self1 != null) ? global::haxe.lang.Runtime.getField(self1, "miniGames", 1108368938, true) : null);
            object game1 = ((miniGames1 != null) ? global::haxe.root.Reflect.@field(miniGames1, this.gameId1) : null);
            object common = ((game1 != null) ? global::haxe.lang.Runtime.getField(game1, "common", 1194226987, true) : null);
            if (common == null) {
                throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/DuelClubModule.hx:25: characters 16-73)");
            }
            global::System.String tmp = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(common, "eventId", 110805653, true));
            global::evtedor.modules.Event eventObj = null;
            // A cached event is reused; an unknown id throws before anything is cached.
            if (eventsMod.events.exists(tmp)) {
                eventObj = ((global::evtedor.modules.Event) (eventsMod.events.@get(tmp)) );
            } else {
                global::haxe.IMap events = eventsMod.events;
                if (!global::haxe.root.Reflect.hasField(eventsMod.defs._get(new global::haxe.root.Array(new object[]{"events"})), tmp)) {
                    throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Can\'t create event: Undefined event id \"", tmp), "\""));
                }
                global::evtedor.modules.Event value = new global::evtedor.modules.Event(tmp, eventsMod.defs, eventsMod.storage, eventsMod.activities, eventsMod.restrictions, eventsMod.player);
                ((global::haxe.ds.StringMap) (events) ).@set(tmp, ((object) (value) ));
                eventObj = value;
            }
            // Resolves the activity as getActivityData does, creating and caching the Activity in
            // the activities module when needed.
            global::evtedor.modules.ActivitiesModule activitiesMod = eventObj.activities;
            object eventsSelf = global::haxe.lang.Runtime.getField(eventObj.storage.data, "self", 1280347020, true);
            object savedEvents = ((eventsSelf != null) ? global::haxe.lang.Runtime.getField(eventsSelf, "events", 376065817, true) : null);
            object savedEvent = ((savedEvents != null) ? global::haxe.root.Reflect.@field(savedEvents, eventObj.eventId) : null);
            object startData = ((savedEvent != null) ? global::haxe.lang.Runtime.getField(savedEvent, "startData", 2069286828, true) : null);
            object eventDef = eventObj.defs._get(new global::haxe.root.Array(new object[]{"events", eventObj.eventId}));
            if (eventDef == null) {
                throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
            }
            // Activity id from the start parameters of a started event, else from the event def.
            global::System.String tmp1 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(((startData != null) ? global::haxe.lang.Runtime.getField(startData, "parameters", 1367260842, true) : eventDef), "activityId", 1492434826, true));
            global::evtedor.modules.Activity activity = null;
            // A cached Activity is reused; an id missing from the activity defs throws.
            if (((global::haxe.ds.StringMap) (activitiesMod.activities) ).exists(tmp1)) {
                activity = ((global::evtedor.modules.Activity) (((global::haxe.ds.StringMap) (activitiesMod.activities) ).@get(tmp1)) );
            } else {
                global::haxe.IMap activities = activitiesMod.activities;
                if (!global::haxe.root.Reflect.hasField(activitiesMod.defs._get(new global::haxe.root.Array(new object[]{"activities"})), tmp1)) {
                    throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", tmp1), "\""));
                }
                global::evtedor.modules.Activity value1 = new global::evtedor.modules.Activity(((global::evtedor.modules.IActivityListener) (activitiesMod) ), tmp1, activitiesMod.defs, activitiesMod.storage, activitiesMod.scheduler);
                ((global::haxe.ds.StringMap) (activities) ).@set(tmp1, ((object) (value1) ));
                activity = value1;
            }
            object activitiesSelf = global::haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
            object savedActivities = ((activitiesSelf != null) ? global::haxe.lang.Runtime.getField(activitiesSelf, "activities", 1491645421, true) : null);
            object savedActivity = ((savedActivities != null) ? global::haxe.root.Reflect.@field(savedActivities, activity.activityId) : null);
            // Saved activity data wins; otherwise it is built from the def's stageDurations and
            // start time.
            object activityData = null;
            if (savedActivity != null) {
                activityData = savedActivity;
            } else {
                object activityDef = activity.defs._get(new global::haxe.root.Array(new object[]{"activities", activity.activityId}));
                if (activityDef == null) {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
                }
                object activityType = global::haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
                double startTime = 0d;
                switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(activityType).__get(0))) {
                    case "scheduled":
                    {
                        startTime = activity.scheduler.getActivityStartTime(activity.activityId);
                        break;
                    }
                    
                    
                    case "single":
                    {
                        startTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(activityType, "single", 958490248, true), "startTime", 99632527, true);
                        break;
                    }
                    
                    
                    default:
                    {
                        throw global::haxe.lang.HaxeException.wrap("invalid choice");
                    }
                    
                }
                
                // Built data needs only stageDurations and startTime for ActivityTools.
                global::haxe.root.Array stageDurations = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true)) );
                activityData = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{startTime});
            }
            // Refills to startEnergyAmount with the stamp at the finish of the stage before the
            // current one, so restoring counts from that moment and not from the moment update
            // ran.
            this._gthis.setEnergy(startEnergy, ActivityTools.getStageFinishTime(activityData, this.currentStage - 1), this.gameId1);
            return default(object);
        }
        
    }
    
    
    /// <summary>
    /// Chooses the own base from the stored candidates once and finds the duelBases def group for a
    /// player level.
    /// </summary>
    public class OwnDuelBaseSelector : global::haxe.lang.HxObject {
        /// <summary>
        /// Leaves context unset for the runtime to fill.
        /// </summary>
        public OwnDuelBaseSelector(global::haxe.lang.EmptyObject empty) {
        }
        
        
        public OwnDuelBaseSelector(Context context) {
            unchecked {
                global::evtedor.modules.duelClub.OwnDuelBaseSelector.__hx_ctor_rambo_modules_duelClub_OwnDuelBaseSelector(this, context);
            }
        }
        
        
        protected static void __hx_ctor_rambo_modules_duelClub_OwnDuelBaseSelector(global::evtedor.modules.duelClub.OwnDuelBaseSelector __hx_this, Context context) {
            unchecked {
                __hx_this.context = context;
            }
        }
        
        
        /// <summary>
        /// Storage and defs are read through this context.
        /// </summary>
        public Context context;
        
        /// <summary>
        /// Does nothing when an own base already exists, so a second choice is ignored.
        /// </summary>
        public virtual void selectOwnBase(global::System.String gameId, int index) {
            unchecked {
                if (!(this.canSelectOwnBase(gameId))) {
                    return;
                }
                object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
                object miniGames = ((self != null) ? global::haxe.lang.Runtime.getField(self, "miniGames", 1108368938, true) : null);
                object game = ((miniGames != null) ? global::haxe.root.Reflect.@field(miniGames, gameId) : null);
                object duelClub = ((game != null) ? global::haxe.lang.Runtime.getField(game, "duelClub", 384931726, true) : null);
                // Candidates are required once the choice is allowed; missing ones throw.
                global::haxe.root.Array o = ((duelClub != null) ? ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(duelClub, "ownCandidates", 285933750, true)) ) : null);
                global::haxe.root.Array tmp;
                if (o != null) {
                    tmp = o;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/duelClub/OwnDuelBaseSelector.hx:12: characters 21-94)");
                }
                // Stores the candidate at index as the own base.
                this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "miniGames", gameId, "duelClub", "ownBase"}), tmp.__get(index));
                // Deletes the candidates after the choice, so canSelectOwnBase is false from then
                // on and a repeated call is a no-op.
                this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "miniGames", gameId, "duelClub", "ownCandidates"}));
            }
        }
        
        
        /// <summary>
        /// True while ownBase is absent, including when the game or its duel club state is missing.
        /// </summary>
        public virtual bool canSelectOwnBase(global::System.String gameId) {
            unchecked {
                object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
                object miniGames = ((self != null) ? global::haxe.lang.Runtime.getField(self, "miniGames", 1108368938, true) : null);
                object game = ((miniGames != null) ? global::haxe.root.Reflect.@field(miniGames, gameId) : null);
                object duelClub = ((game != null) ? global::haxe.lang.Runtime.getField(game, "duelClub", 384931726, true) : null);
                // Only the absence of ownBase is tested; candidates are not checked here.
                return ((duelClub != null) ? global::haxe.lang.Runtime.getField(duelClub, "ownBase", 507793783, true) : null) == null;
            }
        }
        
        
        /// <summary>
        /// Keys of duelBases are levels; the group used is the one with the highest key that does
        /// not exceed playerLevel.
        /// </summary>
        public virtual object getDuelBasesGroup(int playerLevel) {
            unchecked {
                object defs = this.context.defs._get(new global::haxe.root.Array(new object[]{"duelBases"}));
                int maxLevel = 0;
                int _g = 0;
                // Every key is scanned, so the key order does not change the result.
                global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(defs);
                while (_g < keys.length) {
                    global::System.String key = global::haxe.lang.Runtime.toString(keys.__get(_g));
                    ++_g;
                    // Each key is parsed as an integer level.
                    object value = global::haxe.root.Std.parseInt(key);
                    // Example: keys "1", "5", "10" and level 7 keep 5; "10" is over the level and
                    // is skipped.
                    if ((global::haxe.lang.Runtime.toInt(value) <= playerLevel) && (global::haxe.lang.Runtime.toInt(value) > maxLevel)) {
                        maxLevel = global::haxe.lang.Runtime.toInt(value);
                    }
                    
                }
                // With no key at or below the level, maxLevel stays 0 and the group under "0" is
                // returned.
                return global::haxe.root.Reflect.@field(defs, global::haxe.root.Std.@string(((object) (maxLevel) )));
            }
        }
        
        
        /// <summary>
        /// Dynamic write by field hash: only context is handled here, all else goes to the base
        /// class.
        /// </summary>
        public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
            unchecked {
                if (hash == 427267567) {
                    this.context = ((Context) (value) );
                    return value;
                }
                else {
                    return base.__hx_setField(field, hash, value, handleProperties);
                }
            }
        }
        
        
        /// <summary>
        /// Dynamic read: context returns the field and each method returns a closure bound to this
        /// instance.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 427267567:
                    {
                        return this.context;
                    }
                    
                    
                    case 1878428715:
                    {
                        return new global::haxe.lang.Closure(this, "getDuelBasesGroup", 1878428715);
                    }
                    
                    
                    case 1415808939:
                    {
                        return new global::haxe.lang.Closure(this, "canSelectOwnBase", 1415808939);
                    }
                    
                    
                    case 1795290587:
                    {
                        return new global::haxe.lang.Closure(this, "selectOwnBase", 1795290587);
                    }
                    
                    
                    default:
                    {
                        return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Dynamic call by method hash, converting the arguments from dynargs.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, object[] dynargs) {
            unchecked {
                switch (hash) {
                    case 1415808939:
                    {
                        return this.canSelectOwnBase(global::haxe.lang.Runtime.toString(dynargs[0]));
                    }
                    
                    
                    case 1795290587:
                    {
                        this.selectOwnBase(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
                        // selectOwnBase returns nothing, so the call falls through to the null
                        // result below.
                        break;
                    }
                    
                    
                    case 1878428715:
                    {
                        return this.getDuelBasesGroup(global::haxe.lang.Runtime.toInt(dynargs[0]));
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
        /// Lists context as this class's field before those of the base class.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array baseArr) {
            unchecked {
                baseArr.push("context");
                {
                    base.__hx_getFields(baseArr);
                }
            }
        }
        
    }
    
}


namespace evtedor.modules {
    /// <summary>
    /// Holds one Event per event id and, as a listener of the activities module, updates the events
    /// whose activity changes state.
    /// </summary>
    public class EventsModule : haxe.lang.HxObject, haxe.lang.IHxObject, IActivityListener {
        /// <summary>
        /// Leaves every field unset for the runtime to fill.
        /// </summary>
        public EventsModule(haxe.lang.EmptyObject empty) {
        }
        
        
        /// <summary>
        /// The activities module must be ready, since the constructor adds this module to its
        /// listeners.
        /// </summary>
        public EventsModule(global::evtedor.core.DefStorage defs, global::evtedor.core.DataStorage storage, global::evtedor.modules.ActivitiesModule activities, global::evtedor.modules.RestrictionsModule restrictions, global::evtedor.modules.player.CurrentLevelProvider player) {
            unchecked {
                global::evtedor.modules.EventsModule.__hx_ctor_rambo_modules_EventsModule(this, defs, storage, activities, restrictions, player);
            }
        }
        
        
        protected static void __hx_ctor_rambo_modules_EventsModule(global::evtedor.modules.EventsModule __hx_this, global::evtedor.core.DefStorage defs, global::evtedor.core.DataStorage storage, global::evtedor.modules.ActivitiesModule activities, global::evtedor.modules.RestrictionsModule restrictions, global::evtedor.modules.player.CurrentLevelProvider player) {
            unchecked {
                // Events are created on demand, so the map starts empty.
                __hx_this.events = new global::haxe.ds.StringMap();
                __hx_this.defs = defs;
                __hx_this.storage = storage;
                __hx_this.activities = activities;
                __hx_this.restrictions = restrictions;
                __hx_this.player = player;
                // Registers for activity updates, which arrive through activityUpdated.
                activities.listeners.@add(__hx_this);
            }
        }
        
        
        private static global::System.Collections.Generic.Dictionary<global::System.String, int> go;
        
        /// <summary>
        /// Cache of Event objects by event id, filled by getEvent and activityUpdated.
        /// </summary>
        public global::haxe.ds.StringMap events;
        
        public global::evtedor.core.DefStorage defs;
        
        public global::evtedor.core.DataStorage storage;
        
        public global::evtedor.modules.ActivitiesModule activities;
        
        public global::evtedor.modules.RestrictionsModule restrictions;
        
        public global::evtedor.modules.player.CurrentLevelProvider player;
        
        /// <summary>
        /// Returns the cached Event for eventId, creating it on first use. Only ids present in the
        /// event definitions can be created; any other id throws.
        /// </summary>
        public virtual global::evtedor.modules.Event getEvent(global::System.String eventId) {
            unchecked {
                if (this.events.exists(eventId)) {
                    return ((global::evtedor.modules.Event) (this.events.@get(eventId)) );
                }
                if (!global::haxe.root.Reflect.hasField(this.defs._get(new global::haxe.root.Array(new object[]{"events"})), eventId)) {
                    throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Can\'t create event: Undefined event id \"", eventId), "\""));
                }
                global::evtedor.modules.Event value = new global::evtedor.modules.Event(eventId, this.defs, this.storage, this.activities, this.restrictions, this.player);
                this.events.@set(eventId, ((object) (value) ));
                return value;
            }
        }
        
        
        /// <summary>
        /// Runs when an activity updates at time; every event in the defs is resolved in key order,
        /// creating and caching it if needed.
        /// </summary>
        public void activityUpdated(global::System.String id, double time) {
            unchecked {
                int _g = 0;
                global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(this.defs._get(new global::haxe.root.Array(new object[]{"events"})));
                while (_g < keys.length) {
                    global::System.String eventId = global::haxe.lang.Runtime.toString(keys.__get(_g));
                    ++_g;
                    // Same cached-or-created lookup as getEvent, throwing for an id outside the
                    // event defs.
                    global::evtedor.modules.Event eventObj = null;
                    if (this.events.exists(eventId)) {
                        eventObj = ((global::evtedor.modules.Event) (this.events.@get(eventId)) );
                    }
                    else {
                        global::haxe.IMap events = this.events;
                        if (!global::haxe.root.Reflect.hasField(this.defs._get(new global::haxe.root.Array(new object[]{"events"})), eventId)) {
                            throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Can\'t create event: Undefined event id \"", eventId), "\""));
                        }
                        global::evtedor.modules.Event value = new global::evtedor.modules.Event(eventId, this.defs, this.storage, this.activities, this.restrictions, this.player);
                        ((global::haxe.ds.StringMap) (events) ).@set(eventId, ((object) (value) ));
                        eventObj = value;
                    }
                    // Set to true for events that need no update; only those left false are
                    // updated.
                    bool negEvent = false;
                    object self = global::haxe.lang.Runtime.getField(eventObj.storage.data, "self", 1280347020, true);
                    object savedEvents = ((self != null) ? global::haxe.lang.Runtime.getField(self, "events", 376065817, true) : null);
                    object savedEvent = ((savedEvents != null) ? global::haxe.root.Reflect.@field(savedEvents, eventObj.eventId) : null);
                    object startData = ((savedEvent != null) ? global::haxe.lang.Runtime.getField(savedEvent, "startData", 2069286828, true) : null);
                    object eventDef = eventObj.defs._get(new global::haxe.root.Array(new object[]{"events", eventObj.eventId}));
                    if (eventDef == null) {
                        throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
                    }
                    // Only events whose activity id is id are considered; a started event takes
                    // the id from its start parameters.
                    if (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(((startData != null) ? global::haxe.lang.Runtime.getField(startData, "parameters", 1367260842, true) : eventDef), "activityId", 1492434826, true)) == id) {
                        object self1 = global::haxe.lang.Runtime.getField(eventObj.storage.data, "self", 1280347020, true);
                        object savedEvents1 = ((self1 != null) ? global::haxe.lang.Runtime.getField(self1, "events", 376065817, true) : null);
                        object savedEvent1 = ((savedEvents1 != null) ? global::haxe.root.Reflect.@field(savedEvents1, eventObj.eventId) : null);
                        // An event counts as started when it has saved startData.
                        bool started = !(((savedEvent1 != null) ? global::haxe.lang.Runtime.getField(savedEvent1, "startData", 2069286828, true) : null) == null);
                        global::evtedor.modules.ActivitiesModule activitiesMod = eventObj.activities;
                        object self2 = global::haxe.lang.Runtime.getField(eventObj.storage.data, "self", 1280347020, true);
                        object savedEvents2 = ((self2 != null) ? global::haxe.lang.Runtime.getField(self2, "events", 376065817, true) : null);
                        object savedEvent2 = ((savedEvents2 != null) ? global::haxe.root.Reflect.@field(savedEvents2, eventObj.eventId) : null);
                        object startData2 = ((savedEvent2 != null) ? global::haxe.lang.Runtime.getField(savedEvent2, "startData", 2069286828, true) : null);
                        object eventDef2 = eventObj.defs._get(new global::haxe.root.Array(new object[]{"events", eventObj.eventId}));
                        if (eventDef2 == null) {
                            throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
                        }
                        // The activity is resolved again in the same way, creating and caching the
                        // Activity when needed.
                        global::System.String activityId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(((startData2 != null) ? global::haxe.lang.Runtime.getField(startData2, "parameters", 1367260842, true) : eventDef2), "activityId", 1492434826, true));
                        global::evtedor.modules.Activity activity = null;
                        if (((global::haxe.ds.StringMap) (activitiesMod.activities) ).exists(activityId)) {
                            activity = ((global::evtedor.modules.Activity) (((global::haxe.ds.StringMap) (activitiesMod.activities) ).@get(activityId)) );
                        }
                        else {
                            global::haxe.IMap activities = activitiesMod.activities;
                            if (!global::haxe.root.Reflect.hasField(activitiesMod.defs._get(new global::haxe.root.Array(new object[]{"activities"})), activityId)) {
                                throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", activityId), "\""));
                            }
                            global::evtedor.modules.Activity value = new global::evtedor.modules.Activity(((global::evtedor.modules.IActivityListener) (activitiesMod) ), activityId, activitiesMod.defs, activitiesMod.storage, activitiesMod.scheduler);
                            ((global::haxe.ds.StringMap) (activities) ).@set(activityId, ((object) (value) ));
                            activity = value;
                        }
                        object activitiesSelf = global::haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
                        object savedActivities = ((activitiesSelf != null) ? global::haxe.lang.Runtime.getField(activitiesSelf, "activities", 1491645421, true) : null);
                        object savedActivity = ((savedActivities != null) ? global::haxe.root.Reflect.@field(savedActivities, activity.activityId) : null);
                        // Saved activity data, or data built from the def's stageDurations and
                        // start time.
                        object activityData = null;
                        if (savedActivity != null) {
                            activityData = savedActivity;
                        } else {
                            object activityDef = activity.defs._get(new global::haxe.root.Array(new object[]{"activities", activity.activityId}));
                            if (activityDef == null) {
                                throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
                            }
                            object activityType = global::haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
                            double startTime = 0d;
                            switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(activityType).__get(0))) {
                                case "scheduled":
                                {
                                    startTime = activity.scheduler.getActivityStartTime(activity.activityId);
                                    break;
                                }
                                
                                
                                case "single":
                                {
                                    startTime = global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(activityType, "single", 958490248, true), "startTime", 99632527, true);
                                    break;
                                }
                                
                                
                                default:
                                {
                                    throw global::haxe.lang.HaxeException.wrap("invalid choice");
                                }
                                
                            }
                            
                            global::haxe.root.Array stageDurations = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true)) );
                            activityData = new global::haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{startTime});
                        }
                        // An active activity with an unstarted event, or an inactive one with a
                        // started event, leaves negEvent false; the two matching cases are
                        // skipped.
                        negEvent = (ActivityTools.isActive(activityData, time) ? started : !started);
                    }
                    else {
                        // Events of other activities are never updated here.
                        negEvent = true;
                    }
                    // Only events whose started state disagrees with their activity are updated.
                    if (!negEvent) {
                        eventObj.update(time);
                    }
                    
                }
            }
        }
        
        
        /// <summary>
        /// Dynamic write by field hash for each of the six fields; any other hash goes to the base
        /// class.
        /// </summary>
        public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 934865761:
                    {
                        this.player = ((global::evtedor.modules.player.CurrentLevelProvider) (value) );
                        return value;
                    }
                    
                    
                    case 1109859047:
                    {
                        this.restrictions = ((global::evtedor.modules.RestrictionsModule) (value) );
                        return value;
                    }
                    
                    
                    case 1491645421:
                    {
                        return this.activities = ((global::evtedor.modules.ActivitiesModule) (value) );
                    }
                    
                    
                    case 1151917883:
                    {
                        return this.storage = ((global::evtedor.core.DataStorage) (value) );
                    }
                    
                    
                    case 1114002190:
                    {
                        return this.defs = ((global::evtedor.core.DefStorage) (value) );
                    }
                    
                    
                    case 376065817:
                    {
                        return this.events = ((global::haxe.ds.StringMap) (value) );
                    }
                    
                    
                    default:
                    {
                        return base.__hx_setField(field, hash, value, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Dynamic read: fields return their values and activityUpdated returns a closure bound to
        /// this instance.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 376065817:
                    {
                        return this.events;
                    }
                    
                    
                    case 495494188:
                    {
                        return new global::haxe.lang.Closure(this, "activityUpdated", 495494188);
                    }
                    
                    
                    case 934865761:
                    {
                        return this.player;
                    }
                    
                    
                    case 1109859047:
                    {
                        return this.restrictions;
                    }
                    
                    
                    case 1114002190:
                    {
                        return this.defs;
                    }
                    
                    
                    case 1151917883:
                    {
                        return this.storage;
                    }
                    
                    
                    case 1491645421:
                    {
                        return this.activities;
                    }
                    
                    
                    default:
                    {
                        return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Dynamic call: only activityUpdated is dispatched here, with its arguments converted from
        /// dynargs.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, object[] dynargs) {
            unchecked {
                switch (hash) {
                    case 495494188:
                    {
                        this.activityUpdated(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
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
        /// Lists this class's six fields before those of the base class.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array baseArr) {
            unchecked {
                baseArr.push("player");
                baseArr.push("restrictions");
                baseArr.push("activities");
                baseArr.push("storage");
                baseArr.push("defs");
                baseArr.push("events");
                {
                    base.__hx_getFields(baseArr);
                }
            }
        }
        
    }
    
}
