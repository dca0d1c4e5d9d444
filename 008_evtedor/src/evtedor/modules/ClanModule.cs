/*
 * Keeps the player's clan state under the "self" branch of the shared data storage and answers
 * clan questions from the defs. Reads walk context.storage.data with null-tolerant field lookups.
 * Writes go through storage._set and _delete with key paths. Clan-war setup flows setClanWarTroop
 * → setClanWarSquad for each squad → setClanWarUnits, then setClanWarHero. setClanWarUnits prices
 * units through calculateClanWarUnitRecruit and adds them to one shared UnitRecruitingTransaction,
 * which is submitted only after every squad is set. applyClanJoin fans out to the clan perks
 * module, the joinClanSignal listeners, the transaction change list and the command events, while
 * the __hx_ methods expose fields and methods by name for dynamic access.
 */
using haxe.lang;
using haxe.root;

using evtedor.client;
using evtedor.core;
using evtedor.modules._UnitsModule;
using evtedor.modules.clan;
using evtedor.modules.perks;
using evtedor.modules.player;

namespace evtedor.modules {
    /// <summary>
    /// Also serves as a LevelProvider by passing getLevel through to a provider that is built
    /// lazily from the clanLevels def.
    /// </summary>
    public class ClanModule: HxObject, IHxObject, LevelProvider {
        /// <summary>
        /// Gives access to defs, storage and the other modules; every method reaches state through
        /// it.
        /// </summary>
        public Context context;
        /// <summary>
        /// Null until getLevelProvider first runs; it can also be replaced through __hx_setField.
        /// </summary>
        public LevelProvider levelProvider;
        /// <summary>
        /// No-argument functions that applyClanJoin invokes in list order; the list starts empty.
        /// </summary>
        public Array joinClanSignal;
        /// <summary>
        /// Created empty in the constructor and reachable by name through the __hx_ accessors.
        /// </summary>
        public Array clanHeroBoostConsumableAdded;
        /// <summary>
        /// Built once in the constructor from the defs and the perks module's ids provider.
        /// </summary>
        public ClanResourceLimitsCalculator clanResourceLimitsCalculator;
        /// <summary>
        /// Creates an instance with no fields set; only the Context constructor initialises state.
        /// </summary>
        public ClanModule(EmptyObject empty) {
        }
        public ClanModule(Context ctx) {
            __hx_ctor_rambo_modules_ClanModule(this, ctx);
        }
        /// <summary>
        /// The last step reads __hx_this.context, so context must be assigned before it, and
        /// ctx.modules.perks must already exist when this module is built.
        /// </summary>
        protected static void __hx_ctor_rambo_modules_ClanModule(ClanModule __hx_this, Context ctx) {
            Array boostListeners = null;
            boostListeners = new Array(new object[]{});
            __hx_this.clanHeroBoostConsumableAdded = boostListeners;
            Array joinListeners = null;
            joinListeners = new Array(new object[]{});
            __hx_this.joinClanSignal = joinListeners;
            __hx_this.context = ctx;
            __hx_this.clanResourceLimitsCalculator = new ClanResourceLimitsCalculator(ctx.defs, __hx_this.context.modules.perks.idsProvider);
        }
        /// <summary>
        /// On the first call this builds the provider from the "clanLevels" def array and caches it
        /// in the field; later calls reuse that instance.
        /// </summary>
        public virtual LevelProvider getLevelProvider() {
            if (levelProvider == null) {
                levelProvider = new DefBasedLevelProvider(((Array)context.defs._get(new Array(new object[]{"clanLevels"}))));
            }
            return levelProvider;
        }
        /// <summary>
        /// Clans count as available once self.levels has a "dock" entry. A missing self, levels or
        /// dock maps to -1 and gives false, and a stored -1 gives false too. Example: dock 0 gives
        /// true, while no dock entry gives false.
        /// </summary>
        public virtual bool isClansAvailable() {
            object selfData = Runtime.getField(context.storage.data, "self", 1280347020, true);
            object levels = (selfData != null ? Runtime.getField(selfData, "levels", 609205871, true) : null);
            object dockLevel = (levels != null ? Reflect.field(levels, "dock") : null);
            return !((((dockLevel != null) ? (Runtime.toInt(dockLevel)) : -1) == -1));
        }
        /// <summary>
        /// Deletes each clan join cooldown whose "time" is at or before the given time. When no
        /// entry is left it also deletes the whole clanJoinCooldowns map. It then clears
        /// deserterRejoinExpireTime by the same rule. Example: with cooldowns {a: time 100, b: time
        /// 300} at time 200, only a is removed and the map stays.
        /// </summary>
        public virtual void clearExpiredClanJoinCooldowns(double time) {
            ClanModule owner = this;
            object selfData = Runtime.getField(context.storage.data, "self", 1280347020, true);
            object cooldowns = (selfData != null ? Runtime.getField(selfData, "clanJoinCooldowns", 58590056, true) : null);
            if (cooldowns != null) {
                object entries = cooldowns;
                // Stays true only if every entry had a time and was deleted, so one entry without
                // a time keeps the map alive.
                bool allExpired = true;
                int index = 0;
                // Keys are read into an array first and then walked by index while entries are
                // deleted from storage.
                Array keys = _DynamicObject.DynamicObject_Impl_.orderedKeys(entries);
                while ((index < keys.length)) {
                    string clanId = Runtime.toString(keys.__get(index));
                    index = (index + 1);
                    // An entry without a "time" field is never treated as expired.
                    if ((Runtime.getField(Reflect.field(entries, clanId), "time", 1291635725, true) != null)) {
                        object timeValue = Runtime.getField(Reflect.field(entries, clanId), "time", 1291635725, true);
                        double expireTime = default(double);
                        if ((timeValue != null)) {
                            expireTime = ((double)(Runtime.toDouble(timeValue)));
                        }
                        else {
                            throw HaxeException.wrap("Value is null! (at src/rambo/modules/ClanModule.hx:205: characters 38-67)");
                        }
                        // Boundary: a cooldown ending exactly at the given time counts as expired.
                        if ((time >= expireTime)) {
                            owner.context.storage._delete(new Array(new object[]{"self", "clanJoinCooldowns", clanId}));
                        }
                        else {
                            allExpired = false;
                        }
                    }
                    else {
                        allExpired = false;
                    }
                }
                // Also true for an empty map, which is then removed as well.
                if (allExpired) {
                    owner.context.storage._delete(new Array(new object[]{"self", "clanJoinCooldowns"}));
                }
            }
            // This check is independent of the cooldown map and runs even when that map was
            // absent.
            object selfDataAgain = Runtime.getField(context.storage.data, "self", 1280347020, true);
            object rejoinExpireTime = (selfDataAgain != null ? Runtime.getField(selfDataAgain, "deserterRejoinExpireTime", 469230507, true) : null);
            if (((rejoinExpireTime != null) && ((time >= Runtime.toDouble(rejoinExpireTime))))) {
                owner.context.storage._delete(new Array(new object[]{"self", "deserterRejoinExpireTime"}));
            }
        }
        /// <summary>
        /// Copies clan data into the player's state: initial perk trees, the last war id and, on
        /// join, the player's role. It then notifies listeners and queues a client event and a
        /// JoinClan command event. self.userId must be set; otherwise it throws after the perk and
        /// war-id writes but before the role, listeners or events.
        /// </summary>
        public virtual void applyClanJoin(object clan, bool join) {
            object perksTrees = Runtime.getField(clan, "perksTrees", 1478286160, true);
            if ((perksTrees != null)) {
                // Grades are added on top of the perk trees already in storage; nothing is reset
                // first.
                context.modules.clanPerks.addInitialTree(perksTrees);
            }
            // Without a last war result, any lastClanWarId already in storage is deleted, so the
            // value always reflects this clan.
            if ((Runtime.getField(clan, "lastWarResultInfo", 173649661, true) != null)) {
                DataStorage storage = context.storage;
                object lastWarResultInfo = Runtime.getField(clan, "lastWarResultInfo", 173649661, true);
                if ((lastWarResultInfo != null)) {
                }
                else {
                    throw HaxeException.wrap("Value is null! (at src/rambo/modules/ClanModule.hx:228: characters 53-82)");
                }
                // Only the warId field of the war result is stored.
                storage._set(new Array(new object[]{"self", "lastClanWarId"}), Runtime.getField_f(lastWarResultInfo, "warId", 1159953187, true));
            }
            else {
                context.storage._delete(new Array(new object[]{"self", "lastClanWarId"}));
            }
            object selfData = Runtime.getField(context.storage.data, "self", 1280347020, true);
            string userIdValue = (selfData != null ? Runtime.toString(Runtime.getField(selfData, "userId", 1106197254, true)) : null);
            string userId = null;
            if ((userIdValue != null)) {
                userId = userIdValue;
            }
            else {
                throw HaxeException.wrap("Value is null! (at src/rambo/modules/ClanModule.hx:232: characters 22-61)");
            }
            // When join is false, the clanRole already in storage is left unchanged.
            if (join) {
                // Default role for a user not listed in clan.members. Example: members {u1: {role:
                // "leader"}} yields "leader" for u1 and "soldier" for u2.
                string role = "soldier";
                if (Reflect.hasField(Runtime.getField(clan, "members", 443559129, true), userId)) {
                    role = Runtime.toString(Runtime.getField(Reflect.field(Runtime.getField(clan, "members", 443559129, true), userId), "role", 1269754742, true));
                }
                context.storage._set(new Array(new object[]{"self", "clanRole"}), role);
            }
            // Listeners run synchronously in list order, before the client event and the command
            // event are queued.
            int index = 0;
            Array listeners = joinClanSignal;
            while ((index < listeners.length)) {
                ((Function)(listeners.__get(index++))).__hx_invoke0_o();
            }
            // The event carries the join flag, so one event type covers both join and non-join
            // applications.
            context.modules.transaction.changes.push(Change.ClientEvent(ClientEvent.ClanCreated(clan, join)));
            context.modules.commandEvents.events.push(evtedor.Event.JoinClan);
        }
        /// <summary>
        /// Read from the defs at clanWar.maxAttacksCount; setClanWarSquad accepts attack ids from 0
        /// up to this value minus one.
        /// </summary>
        public virtual int getAttacksCountPerWar() {
            return Runtime.toInt(context.defs._get(new Array(new object[]{"clanWar", "maxAttacksCount"})));
        }
        /// <summary>
        /// A missing setting means invitations are enabled.
        /// </summary>
        public virtual bool isInvitationsEnabled() {
            object selfData = Runtime.getField(context.storage.data, "self", 1280347020, true);
            object enabled = (selfData != null ? Runtime.getField(selfData, "clanInvitationsEnabled", 279146717, true) : null);
            if ((enabled != null)) {
                return Runtime.toBool(enabled);
            }
            return true;
        }
        /// <summary>
        /// Stores the flipped value explicitly. From the default unset state, which reads as true,
        /// the first call writes false.
        /// </summary>
        public virtual void switchInvitationsEnableState() {
            context.storage._set(new Array(new object[]{"self", "clanInvitationsEnabled"}), !(isInvitationsEnabled()));
        }
        /// <summary>
        /// Clears heroId from every squad, in every attack, that holds the given hero. Squads
        /// marked deployed are skipped. The squad entries and their units stay in storage.
        /// </summary>
        public virtual void removeClanWarHero(int heroId) {
            ClanModule owner = this;
            object selfData = Runtime.getField(context.storage.data, "self", 1280347020, true);
            object clanWarSquads = (selfData != null ? Runtime.getField(selfData, "clanWarSquads", 414590219, true) : null);
            if (clanWarSquads != null) {
                object attacks = clanWarSquads;
                int attackIndex = 0;
                Array attackKeys = _DynamicObject.DynamicObject_Impl_.orderedKeys(attacks);
                while ((attackIndex < attackKeys.length)) {
                    string attackKey = Runtime.toString(attackKeys.__get(attackIndex));
                    attackIndex = (attackIndex + 1);
                    object attackSquads = Reflect.field(attacks, attackKey);
                    int squadIndex = 0;
                    Array squadKeys = _DynamicObject.DynamicObject_Impl_.orderedKeys(attackSquads);
                    while ((squadIndex < squadKeys.length)) {
                        string squadKey = Runtime.toString(squadKeys.__get(squadIndex));
                        squadIndex = (squadIndex + 1);
                        object squadHeroId = Runtime.getField(Reflect.field(attackSquads, squadKey), "heroId", 138734197, true);
                        // A squad without a heroId never matches.
                        if (((squadHeroId != null) && ((Runtime.toInt(squadHeroId) == heroId)))) {
                            object deployed = Runtime.getField(Reflect.field(attackSquads, squadKey), "deployed", 10901062, true);
                            // A missing "deployed" flag is treated as not deployed.
                            if (((deployed == null) || !(Runtime.toBool(deployed)))) {
                                owner.context.storage._delete(new Array(new object[]{"self", "clanWarSquads", attackKey, squadKey, "heroId"}));
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sums the recruit cost over each squad in the buffer that has units, then subtracts the
        /// summed refunds. The result is a net price, and nothing is written. Example: squad costs
        /// 10 and 5 with one refund of 3 give 15 − 3 = 12.
        /// </summary>
        public virtual object calculateClanWarTroopRecruit(int attackId, object buffer) {
            TroopBuffer troop = new TroopBuffer(buffer);
            object cost = new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
            object refund = new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
            object iterator = troop.iterator();
            while (Runtime.toBool(Runtime.callField(iterator, "hasNext", 407283053, null))) {
                SquadBuffer squad = ((SquadBuffer)(Runtime.callField(iterator, "next", 1224901875, null)));
                // Squads without units add neither cost nor refund.
                if (!(squad.get_hasUnits())) {
                }
                else {
                    // Each squad is priced against the units already stored for this attack, so
                    // repeated calls price only the difference the units module computes.
                    object recruit = calculateClanWarUnitRecruit(attackId, squad.squadId, squad.unitDefId);
                    cost = ResourceTools.add(cost, Runtime.getField(recruit, "cost", 1103412813, true));
                    object squadRefund = Runtime.getField(recruit, "refund", 2146215032, true);
                    if ((squadRefund != null)) {
                        refund = ResourceTools.add(refund, squadRefund);
                    }
                }
            }
            return ResourceTools.sub(cost, refund);
        }
        /// <summary>
        /// Prices a squad's war units against what is stored for that attack and squad, which may
        /// be null. It uses the training ground level of the player's regular squad with the same
        /// id. The units module decides the recruit's type, count, cost and refund. It throws when
        /// the player has no such squad or the squad has no training ground level.
        /// </summary>
        public virtual object calculateClanWarUnitRecruit(int attackId, int squadId, string unitId) {
            object selfData = Runtime.getField(context.storage.data, "self", 1280347020, true);
            object clanWarSquads = (selfData != null ? Runtime.getField(selfData, "clanWarSquads", 414590219, true) : null);
            // Attack and squad ids are stored as string keys, so the int ids are converted with
            // Std.string.
            object attackSquads = (clanWarSquads != null ? Reflect.field(clanWarSquads, Std.@string(attackId)) : null);
            object warSquad = (attackSquads != null ? Reflect.field(attackSquads, Std.@string(squadId)) : null);
            object units = (warSquad != null ? Runtime.getField(warSquad, "units", 652700015, true) : null);
            // The level comes from the regular squads map, not from the war squad.
            object selfDataAgain = Runtime.getField(context.storage.data, "self", 1280347020, true);
            object squads = (selfDataAgain != null ? Runtime.getField(selfDataAgain, "squads", 1492251769, true) : null);
            object squad = (squads != null ? Reflect.field(squads, Std.@string(squadId)) : null);
            object trainingGroundLevelValue = ((squad != null) ? (object)Runtime.getField_f(squad, "trainingGroundLevel", 1854885251, true) : null);
            int trainingGroundLevel = default(int);
            if ((trainingGroundLevelValue != null)) {
                trainingGroundLevel = ((int)(Runtime.toInt(trainingGroundLevelValue)));
            }
            else {
                throw HaxeException.wrap("Value is null! (at src/rambo/modules/ClanModule.hx:337: characters 27-95)");
            }
            return context.modules.units.calculateUnitRecruit(unitId, units, trainingGroundLevel);
        }
        /// <summary>
        /// Writes the war squad's unit defId and count, then adds the recruit to the shared
        /// transaction, unless the stored units already match. For a Refill recruit the new count
        /// is the stored count plus the recruit count; otherwise the recruit count replaces it.
        /// Example: 4 stored plus a Refill of 2 stores 6.
        /// </summary>
        public virtual void setClanWarUnits(int attackId, SquadBuffer squadBuffer, UnitRecruitingTransaction transaction) {
            // A squad buffer without units leaves the stored war units untouched and adds nothing
            // to the transaction.
            if (!(squadBuffer.get_hasUnits())) {
                return;
            }
            int squadId = squadBuffer.squadId;
            string unitDefId = squadBuffer.unitDefId;
            object selfData = Runtime.getField(context.storage.data, "self", 1280347020, true);
            object clanWarSquads = (selfData != null ? Runtime.getField(selfData, "clanWarSquads", 414590219, true) : null);
            object attackSquads = (clanWarSquads != null ? Reflect.field(clanWarSquads, Std.@string(attackId)) : null);
            object warSquad = (attackSquads != null ? Reflect.field(attackSquads, Std.@string(squadId)) : null);
            object units = (warSquad != null ? Runtime.getField(warSquad, "units", 652700015, true) : null);
            object currentUnits = units;
            object recruit = calculateClanWarUnitRecruit(attackId, squadId, unitDefId);
            int count = ((((RecruitType)(Runtime.getField(recruit, "type", 1292432058, true))) == RecruitType.Refill)) ? (((int)(Runtime.getField_f(currentUnits, "count", 1248019663, true)) + (int)(Runtime.getField_f(recruit, "count", 1248019663, true)))) : ((int)(Runtime.getField_f(recruit, "count", 1248019663, true)));
            // Returns early when defId and count are unchanged, so an unchanged squad is not
            // charged again.
            if (((currentUnits != null) && ((((Runtime.toString(Runtime.getField(currentUnits, "defId", 1461859584, true)) == unitDefId)) && (((int)(Runtime.getField_f(currentUnits, "count", 1248019663, true)) == count)))))) {
                return;
            }
            // The units entry is replaced as a whole, holding just defId and count.
            context.storage._set(new Array(new object[]{"self", "clanWarSquads", Std.@string(attackId), Std.@string(squadId), "units"}), new DynamicObject(new int[]{1461859584}, new object[]{unitDefId}, new int[]{1248019663}, new double[]{(double)(count)}));
            // The cost is only collected here; it is paid when the caller submits the transaction.
            transaction.add(recruit);
        }
        /// <summary>
        /// Puts the buffer's hero into this attack's war squad after the heroes module ensures a
        /// rented hero is available. It first removes the hero from every war squad slot that holds
        /// it, across all attacks. If any of those squads is deployed, it throws with the hero,
        /// squad key and attack key before writing the new slot. Deletions made earlier in the same
        /// scan may already have happened by then.
        /// </summary>
        public virtual void setClanWarHero(int attackId, SquadBuffer squadBuffer, double time) {
            ClanModule owner = this;
            if (!(squadBuffer.get_hasHero())) {
                return;
            }
            int squadId = squadBuffer.squadId;
            object heroId = squadBuffer.heroId;
            context.modules.heroes.ensureRentedHeroAvailable(Runtime.toInt(heroId), time);
            object selfData = Runtime.getField(context.storage.data, "self", 1280347020, true);
            object clanWarSquads = (selfData != null ? Runtime.getField(selfData, "clanWarSquads", 414590219, true) : null);
            if (clanWarSquads != null) {
                object attacks = clanWarSquads;
                int attackIndex = 0;
                Array attackKeys = _DynamicObject.DynamicObject_Impl_.orderedKeys(attacks);
                while ((attackIndex < attackKeys.length)) {
                    string attackKey = Runtime.toString(attackKeys.__get(attackIndex));
                    attackIndex = (attackIndex + 1);
                    object attackSquads = Reflect.field(attacks, attackKey);
                    int squadIndex = 0;
                    Array squadKeys = _DynamicObject.DynamicObject_Impl_.orderedKeys(attackSquads);
                    while ((squadIndex < squadKeys.length)) {
                        string squadKey = Runtime.toString(squadKeys.__get(squadIndex));
                        squadIndex = (squadIndex + 1);
                        object squadHeroId = Runtime.getField(Reflect.field(attackSquads, squadKey), "heroId", 138734197, true);
                        // Runtime.eq compares the stored int with the buffer's dynamic heroId.
                        if (((squadHeroId != null) && (Runtime.eq(Runtime.toInt(squadHeroId), heroId)))) {
                            object deployed = Runtime.getField(Reflect.field(attackSquads, squadKey), "deployed", 10901062, true);
                            if (((deployed != null) && (Runtime.toBool(deployed)))) {
                                throw HaxeException.wrap(((((((((("Герой " + Runtime.concat(Runtime.toString(heroId), "")) + " уже был использован в отряде ")) + Runtime.concat(squadKey, ""))) + " для атаки ")) + Runtime.concat(attackKey, ""))));
                            }
                            // The target slot itself is cleared here too when it already held the
                            // hero; it is rewritten below.
                            owner.context.storage._delete(new Array(new object[]{"self", "clanWarSquads", attackKey, squadKey, "heroId"}));
                        }
                    }
                }
            }
            // Written last, after every deployed-squad check has passed.
            context.storage._set(new Array(new object[]{"self", "clanWarSquads", Std.@string(attackId), Std.@string(squadId), "heroId"}), heroId);
        }
        /// <summary>
        /// Validates the attack index against the defs and requires the squad to exist in
        /// self.squads. It then sets the units, writes a placeholder units record when none exists,
        /// and sets the hero. Example: with maxAttacksCount 3, attack ids 0 to 2 pass and 3 throws.
        /// </summary>
        public virtual void setClanWarSquad(int attackId, SquadBuffer squadBuffer, UnitRecruitingTransaction transaction, double time) {
            int attacksCount = getAttacksCountPerWar();
            if (((attackId < 0) || ((attackId >= attacksCount)))) {
                throw HaxeException.wrap("Неправильный номер атаки");
            }
            int squadId = squadBuffer.squadId;
            object selfData = Runtime.getField(context.storage.data, "self", 1280347020, true);
            object squads = (selfData != null ? Runtime.getField(selfData, "squads", 1492251769, true) : null);
            if (((squads != null ? Reflect.field(squads, Std.@string(squadId)) : null) == null)) {
                throw HaxeException.wrap(Runtime.concat("Несуществующий отряд ", Runtime.toString(squadId)));
            }
            // Units are set before the hero. A hero conflict that throws later still comes after
            // these unit writes and the transaction entry.
            setClanWarUnits(attackId, squadBuffer, transaction);
            object selfDataAgain = Runtime.getField(context.storage.data, "self", 1280347020, true);
            object clanWarSquads = (selfDataAgain != null ? Runtime.getField(selfDataAgain, "clanWarSquads", 414590219, true) : null);
            object attackSquads = (clanWarSquads != null ? Reflect.field(clanWarSquads, Std.@string(attackId)) : null);
            object warSquad = (attackSquads != null ? Reflect.field(attackSquads, Std.@string(squadId)) : null);
            // A squad left without units gets the unit def that needs the least space with count
            // 0, so the war squad always has a units record after this call.
            if (((warSquad != null ? Runtime.getField(warSquad, "units", 652700015, true) : null) == null)) {
                string defaultUnitDefId = context.modules.units.getUnitDefIdWithMinRequiredSpace();
                context.storage._set(new Array(new object[]{"self", "clanWarSquads", Std.@string(attackId), Std.@string(squadId), "units"}), new DynamicObject(new int[]{1461859584}, new object[]{defaultUnitDefId}, new int[]{1248019663}, new double[]{0.0}));
            }
            setClanWarHero(attackId, squadBuffer, time);
        }
        /// <summary>
        /// Applies every squad in the buffer to one attack through a single transaction built with
        /// spendReal. The transaction is submitted once, with reason ClanTroopsRecruit, after the
        /// loop; if any squad throws, nothing is submitted.
        /// </summary>
        public virtual void setClanWarTroop(int attackId, bool spendReal, object buffer, double time) {
            TroopBuffer troop = new TroopBuffer(buffer);
            UnitRecruitingTransaction transaction = new UnitRecruitingTransaction(spendReal);
            object iterator = troop.iterator();
            while (Runtime.toBool(Runtime.callField(iterator, "hasNext", 407283053, null))) {
                setClanWarSquad(attackId, ((SquadBuffer)(Runtime.callField(iterator, "next", 1224901875, null))), transaction, time);
            }
            transaction.submit(context.modules.player, ResourceChangeReason.ClanTroopsRecruit);
        }
        /// <summary>
        /// LevelProvider implementation: maps an exp value to a level through the lazily built
        /// clanLevels provider.
        /// </summary>
        public virtual int getLevel(int exp) {
            return getLevelProvider().getLevel(exp);
        }
        /// <summary>
        /// Sets the field selected by the integer key; unknown keys fall through to the base class.
        /// </summary>
        public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 1370214110: {
                        this.clanResourceLimitsCalculator = ((ClanResourceLimitsCalculator)(value));
                        return value;
                    }
                    
                    case 680772682: {
                        this.clanHeroBoostConsumableAdded = ((Array)(value));
                        return value;
                    }
                    
                    case 1981255528: {
                        this.joinClanSignal = ((Array)(value));
                        return value;
                    }
                    
                    case 476440277: {
                        this.levelProvider = ((LevelProvider)(value));
                        return value;
                    }
                    
                    case 427267567: {
                        this.context = ((Context)(value));
                        return value;
                    }
                    
                    default: {
                        return base.__hx_setField(field, hash, value, handleProperties);
                    }
                    
                }
            }
        }
        
        /// <summary>
        /// Returns fields by value and methods as Closure objects bound to this instance; unknown
        /// keys fall through to the base class.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 1379542286: {
                        return new Closure(this, "getLevel", 1379542286);
                    }
                    
                    case 1498583810: {
                        return new Closure(this, "setClanWarTroop", 1498583810);
                    }
                    
                    case 1162299690: {
                        return new Closure(this, "setClanWarSquad", 1162299690);
                    }
                    
                    case 1548614538: {
                        return new Closure(this, "setClanWarHero", 1548614538);
                    }
                    
                    case 1779418079: {
                        return new Closure(this, "setClanWarUnits", 1779418079);
                    }
                    
                    case 207959758: {
                        return new Closure(this, "calculateClanWarUnitRecruit", 207959758);
                    }
                    
                    case 914342296: {
                        return new Closure(this, "calculateClanWarTroopRecruit", 914342296);
                    }
                    
                    case 1860196904: {
                        return new Closure(this, "removeClanWarHero", 1860196904);
                    }
                    
                    case 422866824: {
                        return new Closure(this, "switchInvitationsEnableState", 422866824);
                    }
                    
                    case 2121529841: {
                        return new Closure(this, "isInvitationsEnabled", 2121529841);
                    }
                    
                    case 972376773: {
                        return new Closure(this, "getAttacksCountPerWar", 972376773);
                    }
                    
                    case 968215150: {
                        return new Closure(this, "applyClanJoin", 968215150);
                    }
                    
                    case 472737456: {
                        return new Closure(this, "clearExpiredClanJoinCooldowns", 472737456);
                    }
                    
                    case 1145051062: {
                        return new Closure(this, "isClansAvailable", 1145051062);
                    }
                    
                    case 1370214110: {
                        return this.clanResourceLimitsCalculator;
                    }
                    
                    case 680772682: {
                        return this.clanHeroBoostConsumableAdded;
                    }
                    
                    case 1981255528: {
                        return this.joinClanSignal;
                    }
                    
                    case 109482079: {
                        return new Closure(this, "getLevelProvider", 109482079);
                    }
                    
                    case 476440277: {
                        return this.levelProvider;
                    }
                    
                    case 427267567: {
                        return this.context;
                    }
                    
                    default: {
                        return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                    }
                    
                }
            }
        }
        
        /// <summary>
        /// Calls a method by key, converting each dynamic argument with Runtime. Methods with
        /// results return directly, and void methods break out of the switch.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, object[] dynargs) {
            unchecked {
                switch (hash) {
                    case 1379542286: {
                        return this.getLevel(Runtime.toInt(dynargs[0]));
                    }
                    
                    case 1498583810: {
                        this.setClanWarTroop(Runtime.toInt(dynargs[0]), Runtime.toBool(dynargs[1]), dynargs[2], Runtime.toDouble(dynargs[3]));
                        break;
                    }
                    
                    case 1162299690: {
                        this.setClanWarSquad(Runtime.toInt(dynargs[0]), ((SquadBuffer)(dynargs[1])), ((UnitRecruitingTransaction)(dynargs[2])), Runtime.toDouble(dynargs[3]));
                        break;
                    }
                    
                    case 1548614538: {
                        this.setClanWarHero(Runtime.toInt(dynargs[0]), ((SquadBuffer)(dynargs[1])), Runtime.toDouble(dynargs[2]));
                        break;
                    }
                    
                    case 1779418079: {
                        this.setClanWarUnits(Runtime.toInt(dynargs[0]), ((SquadBuffer)(dynargs[1])), ((UnitRecruitingTransaction)(dynargs[2])));
                        break;
                    }
                    
                    case 207959758: {
                        return this.calculateClanWarUnitRecruit(Runtime.toInt(dynargs[0]), Runtime.toInt(dynargs[1]), Runtime.toString(dynargs[2]));
                    }
                    
                    case 914342296: {
                        return this.calculateClanWarTroopRecruit(Runtime.toInt(dynargs[0]), dynargs[1]);
                    }
                    
                    case 1860196904: {
                        this.removeClanWarHero(Runtime.toInt(dynargs[0]));
                        break;
                    }
                    
                    case 422866824: {
                        this.switchInvitationsEnableState();
                        break;
                    }
                    
                    case 2121529841: {
                        return this.isInvitationsEnabled();
                    }
                    
                    case 972376773: {
                        return this.getAttacksCountPerWar();
                    }
                    
                    case 968215150: {
                        this.applyClanJoin(dynargs[0], Runtime.toBool(dynargs[1]));
                        break;
                    }
                    
                    case 472737456: {
                        this.clearExpiredClanJoinCooldowns(Runtime.toDouble(dynargs[0]));
                        break;
                    }
                    
                    case 1145051062: {
                        return this.isClansAvailable();
                    }
                    
                    case 109482079: {
                        return this.getLevelProvider();
                    }
                    
                    default: {
                        return base.__hx_invokeField(field, hash, dynargs);
                    }
                    
                }
                
                // Reached only by the void cases, which then return null.
                return default(object);
            }
        }
        
        /// <summary>
        /// Adds this class's field names before the base class adds its own.
        /// </summary>
        public override void __hx_getFields(Array baseArr) {
            baseArr.push("clanResourceLimitsCalculator");
            baseArr.push("clanHeroBoostConsumableAdded");
            baseArr.push("joinClanSignal");
            baseArr.push("levelProvider");
            baseArr.push("context");
            {
                base.__hx_getFields(baseArr);
            }
        }
    }
}
