/*
 * Models a destructible building in a battle simulation: it tracks health, two armor layers, a
 * one-time immortality window, stun, burn and freeze, and reports state changes to
 * State.instance.eventHandler when one is set. The constructor seeds the fields and wires the
 * armor handlers. init() then turns the stored health ratio into absolute health and announces the
 * starting states. Damage enters through takeDamage or takeDamageFromAction and reaches
 * changeHealth via doTakeDamage, where immortality, destruction and the energy reward are
 * resolved. applyEffect and removeEffect lazily build a TemporaryEffects that calls back into
 * createEffect, update() closes the immortality window, and the trailing __hx_ methods read, write
 * and call members by field hash.
 */
using System;
using haxe.lang;
using evtedor.battle.effects;

namespace evtedor.battle.entities {
    /// <summary>
    /// Besides the Obstacle base, the roles that have members in this class are armor callbacks
    /// (ArmorEffectHandler), stun callbacks (Stunnable), effect receiving
    /// (applyEffect/removeEffect) and effect creation (createEffect for EffectFactory).
    /// </summary>
    public class Building : global::evtedor.battle.entities.Obstacle, IHxObject, global::evtedor.battle.ArmorEffectHandler, global::evtedor.battle.components.Stunnable, global::evtedor.battle.effects.EffectReceiver, global::evtedor.battle.effects.EffectFactory, global::evtedor.battle.entities.IBattleMember, global::evtedor.battle.entities.IEntity, global::evtedor.battle.entities.IUnique, global::evtedor.battle.entities.IPlace, global::evtedor.battle.entities.IStatOwner, global::evtedor.battle.entities.Target {
        /// <summary>
        /// Runs none of the field set-up in the static helper, so armor, shieldArmor, stun and
        /// freezeAppliers stay null and health stays 0; an instance built this way needs those
        /// fields assigned before any damage or effect method is called.
        /// </summary>
        public Building(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {
        }

        /// <summary>
        /// The base receives EMPTY so that Obstacle's real set-up runs only once, when the static
        /// helper below calls Obstacle's helper after this class has seeded its own fields.
        /// </summary>
        public Building(global::evtedor.battle.MapObjectDef def, global::evtedor.battle.ObjectState state, int id) : base(haxe.lang.EmptyObject.EMPTY) {
            global::evtedor.battle.entities.Building.__hx_ctor_evtedor_battle_entities_Building(this, def, state, id);
        }

        /// <summary>
        /// The order matters: this class's defaults are set first, then Obstacle's set-up runs, and
        /// only then are extId and health taken from state. Health holds the raw state value until
        /// init() rescales it. Armor handlers are attached only when an event handler exists.
        /// Because of that, the armor callbacks further down, which call eventHandler without a
        /// null check, are reachable only when it is present.
        /// </summary>
        protected static void __hx_ctor_evtedor_battle_entities_Building(global::evtedor.battle.entities.Building __hx_this, global::evtedor.battle.MapObjectDef def, global::evtedor.battle.ObjectState state, int id) {
            __hx_this.burnCount = 0;
            __hx_this.freezeAppliers = new global::haxe.root.Array();
            // A value of -1 means no window is open: changeHealth's test "time <
            // immortalityExpireTime" then fails for any time of 0 or more.
            __hx_this.immortalityExpireTime = -1;
            __hx_this.immortalityExpired = false;
            __hx_this.immortalityActivated = false;
            __hx_this.immortalityDuration = 0;
            __hx_this.armor = new global::evtedor.battle.BuildingArmor();
            __hx_this.shieldArmor = new global::evtedor.battle.Armor();
            global::evtedor.battle.entities.Obstacle.__hx_ctor_evtedor_battle_entities_Obstacle(__hx_this, def, state, id);
            __hx_this.extId = state.id;
            // Not yet a hit-point value; init() reads it as parts per 10000 of stats.health.
            __hx_this.health = state.health;
            if (global::evtedor.battle.State.instance.eventHandler != null) {
                // The main armor reports bonus and penalty changes to this building's armor
                // callbacks. The shield armor reports to a separate ShieldEffectHandler built from
                // the constructor's id argument.
                __hx_this.armor.handler = ((global::evtedor.battle.ArmorEffectHandler) (__hx_this) );
                __hx_this.shieldArmor.handler = ((global::evtedor.battle.ArmorEffectHandler) (new global::evtedor.battle.entities._Building.ShieldEffectHandler(id)) );
            }
            // The stun component keeps this building as its target, so cancelStun's call to
            // s.target.leaveStun() comes back to leaveStun here.
            __hx_this.stun = new global::evtedor.battle.components.Stun(((global::evtedor.battle.components.Stunnable) (__hx_this) ));
        }

        public int get_priority() {
            return this.def.priority;
        }
        
        /// <summary>
        /// A building always reports itself as a defender.
        /// </summary>
        public bool get_defender() {
            return true;
        }
        
        /// <summary>
        /// The building is stunned only while stun.endTime is strictly later than the current
        /// battle time. cancelStun sets endTime to 0, which makes this false at once.
        /// </summary>
        public bool get_inStun() {
            return this.stun.endTime > global::evtedor.battle.State.instance.time;
        }
        
        /// <summary>
        /// Exposes the definition's stunRemoveWeight value under the Stunnable weight property.
        /// </summary>
        public int get_weight() {
            return this.def.stunRemoveWeight;
        }
        
        public int get_stunStartTime() {
            return this.stun.startTime;
        }

        /// <summary>
        /// Copied from state.id in the static constructor helper.
        /// </summary>
        public int extId;
        /// <summary>
        /// Holds absolute hit points after init(). At 0 or below the building counts as destroyed:
        /// applyEffect, removeEffect and changeHealth then return without doing anything.
        /// </summary>
        public int health;
        /// <summary>
        /// A second damage reduction that only takeDamage applies, and only when sourceId is not
        /// -1; takeDamageFromAction ignores it.
        /// </summary>
        public global::evtedor.battle.Armor shieldArmor;
        /// <summary>
        /// The main damage reduction used by both damage paths. Freeze penalties and the type-2
        /// boost from createEffect act on this armor, and its actionArmor counts only in
        /// takeDamageFromAction.
        /// </summary>
        public global::evtedor.battle.BuildingArmor armor;
        /// <summary>
        /// Length of the immortality window in battle-time units. At 0 (the constructor default) no
        /// window can open. This code never changes it except through reflective writes.
        /// </summary>
        public int immortalityDuration;
        public global::evtedor.battle.components.Stun stun;
        /// <summary>
        /// Set the first time a lethal change opens the window, and never reset here, so the window
        /// can open only once per building.
        /// </summary>
        public bool immortalityActivated;
        /// <summary>
        /// Set by update() when the window's end time is reached, so the leave event fires once.
        /// </summary>
        public bool immortalityExpired;
        /// <summary>
        /// The battle time at which the open window ends; -1 when none is open or after update()
        /// has closed it.
        /// </summary>
        public int immortalityExpireTime;
        /// <summary>
        /// One ArmorPenaltyApplier per freeze applied, kept so removeEffect can withdraw them from
        /// the scheduler before they run out.
        /// </summary>
        public global::haxe.root.Array freezeAppliers;
        /// <summary>
        /// Null until the first temporary effect arrives; applyEffect and removeEffect create it on
        /// demand with this building as the factory.
        /// </summary>
        public global::evtedor.battle.effects.TemporaryEffects effects;
        /// <summary>
        /// Builds the instance for a temporary-effect type code. The building hands itself to
        /// TemporaryEffects as EffectFactory, and the only codes this file passes to addEffect are
        /// 1 (freeze) and 2, matching the two cases. Any other code throws "Not implemented", so a
        /// new code added in applyEffect needs a case here too.
        /// </summary>
        public virtual global::evtedor.battle.effects.TemporaryEffectInstance createEffect(int type) {
            switch (type) {
                case 1:
                {
                    // Freeze is a container of two parts: the Freeze visual state for this object,
                    // and a StunEffectInstance bound to this building's stun component. Both are
                    // held together for the effect's duration.
                    return ((global::evtedor.battle.effects.TemporaryEffectInstance) (new global::evtedor.battle.effects.TemporaryEffectContainerInstance(new global::haxe.root.Array(new object[]{new global::evtedor.battle.effects.ObjectFxTemporaryEffectInstance(this.id, global::evtedor.battle.EffectState.Freeze, global::evtedor.battle.State.instance.eventHandler), new global::evtedor.battle.effects.StunEffectInstance(this.stun)}))) );
                }
                
                case 2:
                {
                    // Type 2 wraps an ArmorBoostApplier on the main armor, built with the
                    // arguments 100 and true as given.
                    return ((global::evtedor.battle.effects.TemporaryEffectInstance) (new global::evtedor.battle.effects.TemporaryEffectApplier(((global::evtedor.battle.effects.EffectApplier) (new global::evtedor.battle.ArmorBoostApplier(100, this.armor, true)) ))) );
                }
                
                default:
                {
                    throw haxe.lang.HaxeException.wrap("Not implemented");
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Returns true unconditionally; a subclass can override it to opt out.
        /// </summary>
        public virtual bool isAffectedByImmortality() {
            return true;
        }
        
        
        /// <summary>
        /// Returns true unconditionally; a subclass can override it to opt out.
        /// </summary>
        public virtual bool isAffectedByResurrection() {
            return true;
        }
        
        
        /// <summary>
        /// base.init() runs first and this.stats is read after it. Stored health is scaled by
        /// stats.health / 10000, for example stats.health 2000 and a stored 2500 gives 2000 * 0.25
        /// = 500. With an event handler, a building above 0 reports its ratio (500 / 2000 = 0.25),
        /// while one at 0 is reported destroyed straight away.
        /// </summary>
        public override void init() {
            base.init();
            this.health = ((int) (haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.toDouble(this.stats.health) * (global::haxe.lang.Runtime.toDouble(this.health) / 10000))) );
            if (global::evtedor.battle.State.instance.eventHandler != null) {
                if (global::haxe.lang.Runtime.gt(this.health, 0)) {
                    global::evtedor.battle.State.instance.eventHandler.ObjectHealthChange(this.id, (((double) (this.health) ) / ((double) (this.stats.health) )));
                }
                else {
                    global::evtedor.battle.State.instance.eventHandler.ObjectDestroy(this.id);
                }
                
                // Shows the action-armor indicator from the start if the armor already has
                // positive action armor.
                if (global::haxe.lang.Runtime.gt(this.armor.actionArmor, 0)) {
                    global::evtedor.battle.State.instance.eventHandler.ObjectEnterEffectState(this.id, global::evtedor.battle.EffectState.ActionArmorIncrease);
                }
                
                // A building that can still become immortal starts with the BuildingShield state.
                // changeHealth swaps it for BuildingShieldActive when the window opens.
                if (global::haxe.lang.Runtime.gt(this.immortalityDuration, 0)) {
                    global::evtedor.battle.State.instance.eventHandler.ObjectEnterEffectState(this.id, global::evtedor.battle.EffectState.BuildingShield);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Dead buildings ignore every effect. Outer index 0 does nothing; index 1 is an
        /// Effect_Temporary, whose inner code picks the behaviour. Code 0 is only logged, code 1
        /// freezes, code 2 adds temporary effect type 2, and codes 3 to 5 do nothing here.
        /// </summary>
        public virtual void applyEffect(global::evtedor.battle.effects.Effect effect) {
            if (global::haxe.lang.Runtime.lte(this.health, 0)) {
                return;
            }
            else {
                switch (effect._hx_index) {
                    case 0:
                    {
                        break;
                    }
                    
                    case 1:
                    {
                        switch (((global::evtedor.battle.effects.Effect_Temporary) (effect) ).effect) {
                            case 0:
                            {
                                // Only writes a trace message with call-site data; the building's
                                // state is unchanged.
                                global::haxe.Log.trace.__hx_invoke2_o(0d, "Ignoring damage stun", 0d, new global::haxe.lang.DynamicObject((new int[]{302979532, 1547539107, 1648581351}), (new object[]{"applyEffect", "rambo.battle.entities.Building", "Building.hx"}), (new int[]{1981972957}), (new double[]{159})));
                                break;
                            }
                            
                            case 1:
                            {
                                int duration = ((global::evtedor.battle.effects.Effect_Temporary) (effect) ).duration;
                                // The container is created lazily in each path that needs it, so
                                // whichever effect arrives first creates it.
                                if (this.effects == null) {
                                    this.effects = new global::evtedor.battle.effects.TemporaryEffects(((global::evtedor.battle.effects.EffectFactory) (this) ), ((global::evtedor.battle.Scheduler) (global::evtedor.battle.State.instance.scheduler) ));
                                }
                                
                                // Freeze starts temporary effect type 1, which createEffect builds
                                // as the Freeze visual plus a stun, for the given duration.
                                this.effects.addEffect(1, duration);
                                // The armor penalty goes through the scheduler rather than
                                // TemporaryEffects, so it must be tracked separately. Each freeze
                                // adds its own applier. For example, two overlapping freezes push
                                // two appliers, each applying freezeArmorReduction to the main
                                // armor until its own duration ends or removeEffect withdraws it.
                                global::evtedor.battle.ArmorPenaltyApplier reductionApplier = new global::evtedor.battle.ArmorPenaltyApplier(global::evtedor.battle.State.instance.freezeArmorReduction, this.armor);
                                global::evtedor.battle.State.instance.scheduler.applyEffect(((global::evtedor.battle.effects.EffectApplier) (reductionApplier) ), duration);
                                this.freezeAppliers.push(reductionApplier);
                                break;
                            }
                            
                            case 2:
                            {
                                if (this.effects == null) {
                                    this.effects = new global::evtedor.battle.effects.TemporaryEffects(((global::evtedor.battle.effects.EffectFactory) (this) ), ((global::evtedor.battle.Scheduler) (global::evtedor.battle.State.instance.scheduler) ));
                                }
                                
                                this.effects.addEffect(2, ((global::evtedor.battle.effects.Effect_Temporary) (effect) ).duration);
                                break;
                            }
                            
                            case 3:
                            {
                                break;
                            }
                            
                            case 4:
                            {
                                break;
                            }
                            
                            case 5:
                            {
                                break;
                            }
                            
                        }
                        
                        break;
                    }
                    
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Only a temporary freeze (outer index 1, inner code 1) can be removed early. That path
        /// clears effect type 1, withdraws every stored armor penalty from the scheduler, empties
        /// the list and ends any running stun. Any other effect only produces a trace message, and
        /// a dead building ignores the call entirely.
        /// </summary>
        public virtual void removeEffect(global::evtedor.battle.effects.Effect effect) {
            if (global::haxe.lang.Runtime.lte(this.health, 0)) {
                return;
            }
            
            if (effect._hx_index == 1) {
                if (((global::evtedor.battle.effects.Effect_Temporary) (effect) ).effect == 1) {
                    // If no effect was ever applied, an empty container is created so that
                    // removeEffect(1) has something to act on.
                    if (this.effects == null) {
                        this.effects = new global::evtedor.battle.effects.TemporaryEffects(((global::evtedor.battle.effects.EffectFactory) (this) ), ((global::evtedor.battle.Scheduler) (global::evtedor.battle.State.instance.scheduler) ));
                    }
                    
                    this.effects.removeEffect(1);
                    {
                        // The length is read once before the loop, and the appliers are handed to
                        // the scheduler in index order 0 to length - 1.
                        int _g_current = 0;
                        int _g_length = this.freezeAppliers.length;
                        while (_g_current < _g_length) {
                            int _g1_value = _g_current++;
                            global::evtedor.battle.State.instance.scheduler.removeEffect(((global::evtedor.battle.effects.EffectApplier) (this.freezeAppliers.__get(_g1_value)) ));
                        }
                        
                    }
                    
                    // A fresh empty array replaces the old one, so appliers already withdrawn are
                    // not withdrawn again by a later removal.
                    this.freezeAppliers = new global::haxe.root.Array(new object[]{});
                    // Ends the stun directly, in addition to removing effect type 1. cancelStun
                    // does nothing if the stun has already run out.
                    this.cancelStun();
                }
                else {
                    global::haxe.Log.trace.__hx_invoke2_o(0d, global::haxe.lang.Runtime.concat("removeEffect can't be done. effect: ", global::haxe.root.Std.@string(((global::evtedor.battle.effects.Effect) (effect) ))), 0d, new global::haxe.lang.DynamicObject((new int[]{302979532, 1547539107, 1648581351}), (new object[]{"removeEffect", "rambo.battle.entities.Building", "Building.hx"}), (new int[]{1981972957}), (new double[]{179})));
                }
                
            }
            else {
                global::haxe.Log.trace.__hx_invoke2_o(0d, global::haxe.lang.Runtime.concat("removeEffect can't be done. effect: ", global::haxe.root.Std.@string(((global::evtedor.battle.effects.Effect) (effect) ))), 0d, new global::haxe.lang.DynamicObject((new int[]{302979532, 1547539107, 1648581351}), (new object[]{"removeEffect", "rambo.battle.entities.Building", "Building.hx"}), (new int[]{1981972957}), (new double[]{179})));
            }
            
        }
        
        /// <summary>
        /// Counts overlapping burn applications so the burn state is entered and left only at the
        /// outer edges.
        /// </summary>
        public int burnCount;
        /// <summary>
        /// Events fire only on the 0→1 and 1→0 transitions. For example, apply, apply, remove,
        /// remove gives counts 1, 2, 1, 0, which sends enterBurn on the first call and leaveBurn on
        /// the last. If removals outnumber applies the count drops below 0, and a later apply that
        /// only brings it back to 0 sends no event.
        /// </summary>
        public virtual void burn(bool apply) {
            if (apply) {
                ++this.burnCount;
                if (global::haxe.lang.Runtime.eq(this.burnCount, 1)) {
                    this.enterBurn();
                }
                
            }
            else {
                --this.burnCount;
                if (global::haxe.lang.Runtime.eq(this.burnCount, 0)) {
                    this.leaveBurn();
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Only notifies the event handler; no game state changes.
        /// </summary>
        public virtual void enterBurn() {
            if (global::evtedor.battle.State.instance.eventHandler != null) {
                global::evtedor.battle.State.instance.eventHandler.ObjectEnterEffectState(this.id, global::evtedor.battle.EffectState.Burn);
            }
            
        }
        
        
        /// <summary>
        /// Only notifies the event handler; no game state changes.
        /// </summary>
        public virtual void leaveBurn() {
            if (global::evtedor.battle.State.instance.eventHandler != null) {
                global::evtedor.battle.State.instance.eventHandler.ObjectLeaveEffectState(this.id, global::evtedor.battle.EffectState.Burn);
            }
            
        }
        
        
        /// <summary>
        /// Reduces damage in two stages, each by a percentage with integer truncation. Main armor
        /// total = per-source modifier + baseArmor + armorBonus - armorPenalty, capped at 100 with
        /// no lower bound. For example, 200 damage with total 40 becomes 200 - 80 = 120, and a
        /// shield total of 50 then gives 120 - 60 = 60. A negative total raises damage: -30 turns
        /// 200 into 260.
        /// </summary>
        public int takeDamage(int damage, int sourceId, global::evtedor.battle.entities.Target sourceEntity) {
            int newDamage = damage;
            global::evtedor.battle.BuildingArmor _g = this.armor;
            int modifier = 0;
            if (_g.damageSourceModifiers != null) {
                // The per-source modifier is looked up by sourceId; a missing entry or a missing
                // table counts as 0.
                object found = _g.damageSourceModifiers.@get(((object) (sourceId) ));
                modifier = ((found == null) ? (0) : (haxe.lang.Runtime.toInt(found)));
            }
            
            int extraArmor = modifier + _g.baseArmor + _g.armorBonus - _g.armorPenalty;
            if (global::haxe.lang.Runtime.gt(extraArmor, 100)) {
                extraArmor = 100;
            }
            
            newDamage = damage - ((int) (haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.toDouble(damage) * (global::haxe.lang.Runtime.toDouble(extraArmor) / 100))) );
            // Source -1 skips the shield stage; changeHealth passes -1 in its st.hq.takeDamage
            // call.
            if (sourceId != -1) {
                global::evtedor.battle.Armor _g1 = this.shieldArmor;
                int modifier1 = 0;
                if (_g1.damageSourceModifiers != null) {
                    object found1 = _g1.damageSourceModifiers.@get(((object) (sourceId) ));
                    modifier1 = ((found1 == null) ? (0) : (haxe.lang.Runtime.toInt(found1)));
                }
                
                int extraArmor1 = modifier1 + _g1.baseArmor + _g1.armorBonus - _g1.armorPenalty;
                if (global::haxe.lang.Runtime.gt(extraArmor1, 100)) {
                    extraArmor1 = 100;
                }
                
                newDamage = newDamage - ((int) (haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.toDouble(newDamage) * (global::haxe.lang.Runtime.toDouble(extraArmor1) / 100))) );
            }
            
            return this.doTakeDamage(newDamage);
        }
        
        
        /// <summary>
        /// Uses only the main armor, never the shield. The ordinary total is capped at 100 first,
        /// then actionArmor is added and the sum is capped again. For example, total 70 plus
        /// actionArmor 20 gives 90, and 100 damage becomes 10. A total of 120 is first cut to 100,
        /// so positive actionArmor cannot push it past the cap.
        /// </summary>
        public int takeDamageFromAction(int damage, int sourceId) {
            global::evtedor.battle.BuildingArmor _g = this.armor;
            int modifier = 0;
            if (_g.damageSourceModifiers != null) {
                object found = _g.damageSourceModifiers.@get(((object) (sourceId) ));
                modifier = ((found == null) ? (0) : (haxe.lang.Runtime.toInt(found)));
            }
            
            int baseTotal = modifier + _g.baseArmor + _g.armorBonus - _g.armorPenalty;
            if (baseTotal > 100) {
                baseTotal = 100;
            }
            
            int extraArmor = baseTotal + _g.actionArmor;
            if (global::haxe.lang.Runtime.gt(extraArmor, 100)) {
                extraArmor = 100;
            }
            
            damage = damage - ((int) (haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.toDouble(damage) * (global::haxe.lang.Runtime.toDouble(extraArmor) / 100))) );
            return this.doTakeDamage(damage);
        }
        
        
        /// <summary>
        /// Damage of 0 or less, as happens with armor at 100, is dropped with no health change and
        /// no event, and 0 is returned. Otherwise it returns the damage passed in, not the hit
        /// points actually lost: at health 30, a 100-damage hit returns 100.
        /// </summary>
        public virtual int doTakeDamage(int damage) {
            if (global::haxe.lang.Runtime.lte(damage, 0)) {
                return 0;
            }
            
            // addEnergy is true, so a building destroyed by damage grants energy.
            this.changeHealth(- (damage), true);
            return damage;
        }
        
        
        /// <summary>
        /// Closes the immortality window once the current time reaches its end time. Expired stays
        /// true, so this runs once. Protection ends even if update() is late: after the end time,
        /// changeHealth's "time &lt; immortalityExpireTime" test fails, and because
        /// immortalityActivated is already true, a lethal hit destroys the building. update() only
        /// updates the flags and sends the leave event.
        /// </summary>
        public override void update() {
            if (( this.immortalityActivated && global::haxe.lang.Runtime.eq(this.immortalityExpired, false) ) && global::haxe.lang.Runtime.gte(global::evtedor.battle.State.instance.time, this.immortalityExpireTime)) {
                this.immortalityExpired = true;
                this.immortalityExpireTime = -1;
                if (global::evtedor.battle.State.instance.eventHandler != null) {
                    global::evtedor.battle.State.instance.eventHandler.ObjectLeaveEffectState(this.id, global::evtedor.battle.EffectState.BuildingShieldActive);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Sends the destroy notification; changeHealth calls it last, after the health, occupancy
        /// and energy steps.
        /// </summary>
        public virtual void onDestroyed() {
            if (global::evtedor.battle.State.instance.eventHandler != null) {
                global::evtedor.battle.State.instance.eventHandler.ObjectDestroy(this.id);
            }
            
        }
        
        
        /// <summary>
        /// A dead building ignores every change, so this cannot bring it back. A result of 0 or
        /// below is handled in this order: inside an open window it is held at 1; on the first
        /// lethal hit with a positive duration the window opens and health is held at 1; otherwise
        /// the building is destroyed. A result above stats.health is cut back to it. For example,
        /// health 50 and change -80 gives -30, which becomes 1 or 0 depending on the window.
        /// </summary>
        public virtual void changeHealth(int change, bool addEnergy) {
            if (global::haxe.lang.Runtime.lte(this.health, 0)) {
                return;
            }
            
            this.health = this.health + change;
            if (global::haxe.lang.Runtime.lte(this.health, 0)) {
                // Inside an open window, any lethal change leaves exactly 1 hit point.
                if (global::haxe.lang.Runtime.lt(global::evtedor.battle.State.instance.time, this.immortalityExpireTime)) {
                    this.health = 1;
                }
                else if (( global::haxe.lang.Runtime.eq(this.immortalityActivated, false) && global::haxe.lang.Runtime.gt(this.immortalityDuration, 0) )) {
                    this.immortalityActivated = true;
                    this.immortalityExpireTime = global::evtedor.battle.State.instance.time + this.immortalityDuration;
                    this.health = 1;
                    if (global::evtedor.battle.State.instance.eventHandler != null) {
                        global::evtedor.battle.State.instance.eventHandler.ObjectLeaveEffectState(this.id, global::evtedor.battle.EffectState.BuildingShield);
                        global::evtedor.battle.State.instance.eventHandler.ObjectEnterEffectState(this.id, global::evtedor.battle.EffectState.BuildingShieldActive);
                    }
                    
                }
                else {
                    this.health = 0;
                    // Frees the building's cells, using the bounds held by the base, before any
                    // event is sent.
                    global::evtedor.battle.State.instance.occupancy.releaseRect(this.minX, this.minY, this.maxX, this.maxY);
                    if (addEnergy) {
                        // Multiplier = (100 + energyGainBonus - stats.energyGainPenalty) / 100,
                        // never below defs.minEnergyGainMultiplier. For example, bonus 20 and
                        // penalty 0 give 1.2, so 300 * 1.2 = 360 energy, truncated to int.
                        double energyMultiplier = global::System.Math.Max(((100 + global::evtedor.battle.State.instance.energyGainBonus - this.stats.energyGainPenalty) / 100d), global::evtedor.battle.State.instance.defs.minEnergyGainMultiplier);
                        global::evtedor.battle.State.instance.changeEnergy(((int) (300d * energyMultiplier) ));
                    }
                    
                    global::evtedor.battle.State st = global::evtedor.battle.State.instance;
                    if (st.hq != null) {
                        // Runs only when st.hq is set, and passes perBuildingHqDamage with source
                        // -1 and no entity.
                        st.hq.takeDamage(st.perBuildingHqDamage, -1, null);
                    }
                    
                    // abortFlares comes from the base; onDestroyed is virtual, so subclasses can
                    // extend the destroy step.
                    this.abortFlares();
                    this.onDestroyed();
                }
                
            }
            else if (global::haxe.lang.Runtime.gt(this.health, this.stats.health)) {
                this.health = ((int) (this.stats.health) );
            }
            
            // Sent after every change that gets this far, destruction included; a destroyed
            // building reports a ratio of 0 alongside the destroy event.
            if (global::evtedor.battle.State.instance.eventHandler != null) {
                global::evtedor.battle.State.instance.eventHandler.ObjectHealthChange(this.id, (((double) (this.health) ) / ((double) (this.stats.health) )));
            }
            
        }
        
        
        /// <summary>
        /// Armor callback; the armor calls it only when a handler was attached, which the
        /// constructor does only if eventHandler exists.
        /// </summary>
        public virtual void armorBonusGained() {
            global::evtedor.battle.State.instance.eventHandler.ObjectEnterEffectState(this.id, global::evtedor.battle.EffectState.ArmorIncrease);
        }
        
        
        /// <summary>
        /// Armor callback, reachable under the same event-handler condition as armorBonusGained.
        /// </summary>
        public virtual void armorBonusLost() {
            global::evtedor.battle.State.instance.eventHandler.ObjectLeaveEffectState(this.id, global::evtedor.battle.EffectState.ArmorIncrease);
        }
        
        
        /// <summary>
        /// Armor callback, reachable under the same event-handler condition as armorBonusGained.
        /// </summary>
        public virtual void armorPenaltyGained() {
            global::evtedor.battle.State.instance.eventHandler.ObjectEnterEffectState(this.id, global::evtedor.battle.EffectState.ArmorDecrease);
        }
        
        
        /// <summary>
        /// Armor callback, reachable under the same event-handler condition as armorBonusGained.
        /// </summary>
        public virtual void armorPenaltyLost() {
            global::evtedor.battle.State.instance.eventHandler.ObjectLeaveEffectState(this.id, global::evtedor.battle.EffectState.ArmorDecrease);
        }
        
        
        /// <summary>
        /// A stunned building is shown in the StopAttack state.
        /// </summary>
        public virtual void enterStun() {
            if (global::evtedor.battle.State.instance.eventHandler != null) {
                global::evtedor.battle.State.instance.eventHandler.ObjectEnterEffectState(this.id, global::evtedor.battle.EffectState.StopAttack);
            }
            
        }
        
        
        public virtual void leaveStun() {
            if (global::evtedor.battle.State.instance.eventHandler != null) {
                global::evtedor.battle.State.instance.eventHandler.ObjectLeaveEffectState(this.id, global::evtedor.battle.EffectState.StopAttack);
            }
            
        }
        
        
        /// <summary>
        /// A building can always be stunned.
        /// </summary>
        public virtual bool canStun() {
            return true;
        }
        
        
        /// <summary>
        /// Acts only while a stun is running. Setting endTime to 0 makes get_inStun false at any
        /// non-negative time, and the stun's target, which is this building, is told to leave the
        /// StopAttack state. startTime is left as it was.
        /// </summary>
        public virtual void cancelStun() {
            if (global::haxe.lang.Runtime.gt(this.stun.endTime, global::evtedor.battle.State.instance.time)) {
                global::evtedor.battle.components.Stun s = this.stun;
                s.endTime = 0;
                s.target.leaveStun();
            }
            
        }
        
        
        /// <summary>
        /// Writes numeric values to int fields chosen by field hash; each double is cast to int, so
        /// the fraction is dropped. Unknown hashes go to the base.
        /// </summary>
        public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
            switch (hash) {
                case 1104781824:
                {
                    this.burnCount = ((int) (value) );
                    return value;
                }
                
                case 1280631559:
                {
                    this.immortalityExpireTime = ((int) (value) );
                    return value;
                }
                
                case 1597486607:
                {
                    this.immortalityDuration = ((int) (value) );
                    return value;
                }
                
                case 2097555612:
                {
                    this.health = ((int) (value) );
                    return value;
                }
                
                case 1998747356:
                {
                    this.extId = ((int) (value) );
                    return value;
                }
                
                default:
                {
                    return base.__hx_setField_f(field, hash, value, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Writes any member by field hash, converting booleans and ints through the runtime and
        /// casting object references. Unknown hashes go to the base.
        /// </summary>
        public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
            switch (hash) {
                case 1104781824:
                {
                    this.burnCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                    return value;
                }
                
                case 776725698:
                {
                    this.effects = ((global::evtedor.battle.effects.TemporaryEffects) (value) );
                    return value;
                }
                
                case 972006975:
                {
                    this.freezeAppliers = ((global::haxe.root.Array) (value) );
                    return value;
                }
                
                case 1280631559:
                {
                    this.immortalityExpireTime = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                    return value;
                }
                
                case 951134538:
                {
                    this.immortalityExpired = global::haxe.lang.Runtime.toBool(value);
                    return value;
                }
                
                case 448028214:
                {
                    this.immortalityActivated = global::haxe.lang.Runtime.toBool(value);
                    return value;
                }
                
                case 1281094970:
                {
                    this.stun = ((global::evtedor.battle.components.Stun) (value) );
                    return value;
                }
                
                case 1597486607:
                {
                    this.immortalityDuration = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                    return value;
                }
                
                case 629911167:
                {
                    this.armor = ((global::evtedor.battle.BuildingArmor) (value) );
                    return value;
                }
                
                case 1468876118:
                {
                    this.shieldArmor = ((global::evtedor.battle.Armor) (value) );
                    return value;
                }
                
                case 2097555612:
                {
                    this.health = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                    return value;
                }
                
                case 1998747356:
                {
                    this.extId = ((int) (global::haxe.lang.Runtime.toInt(value)) );
                    return value;
                }
                
                default:
                {
                    return base.__hx_setField(field, hash, value, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Reads members by field hash. Methods come back as closures bound to this building.
        /// Fields come back boxed. Properties such as inStun and priority are computed through
        /// their get_ methods, while the get_ names themselves come back as closures. Unknown
        /// hashes go to the base.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
                case 994464724:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("cancelStun"), 994464724)) );
                }
                
                case 1790172522:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("canStun"), 1790172522)) );
                }
                
                case 1563139537:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("leaveStun"), 1563139537)) );
                }
                
                case 1637087858:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("enterStun"), 1637087858)) );
                }
                
                case 2013960910:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("armorPenaltyLost"), 2013960910)) );
                }
                
                case 1845241352:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("armorPenaltyGained"), 1845241352)) );
                }
                
                case 305947044:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("armorBonusLost"), 305947044)) );
                }
                
                case 1296944734:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("armorBonusGained"), 1296944734)) );
                }
                
                case 1681121836:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("changeHealth"), 1681121836)) );
                }
                
                case 376052410:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("onDestroyed"), 376052410)) );
                }
                
                case 117802505:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("update"), 117802505)) );
                }
                
                case 933626753:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("doTakeDamage"), 933626753)) );
                }
                
                case 1936009334:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("takeDamageFromAction"), 1936009334)) );
                }
                
                case 834513942:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("takeDamage"), 834513942)) );
                }
                
                case 1374665958:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("leaveBurn"), 1374665958)) );
                }
                
                case 1448614279:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("enterBurn"), 1448614279)) );
                }
                
                case 1092621391:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("burn"), 1092621391)) );
                }
                
                case 1339094517:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("removeEffect"), 1339094517)) );
                }
                
                case 480123551:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("applyEffect"), 480123551)) );
                }
                
                case 1104781824:
                {
                    return this.burnCount;
                }
                
                case 1169898256:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("init"), 1169898256)) );
                }
                
                case 1776290012:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("isAffectedByResurrection"), 1776290012)) );
                }
                
                case 2110077286:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("isAffectedByImmortality"), 2110077286)) );
                }
                
                case 49846957:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("createEffect"), 49846957)) );
                }
                
                case 776725698:
                {
                    return this.effects;
                }
                
                case 972006975:
                {
                    return this.freezeAppliers;
                }
                
                case 1280631559:
                {
                    return this.immortalityExpireTime;
                }
                
                case 951134538:
                {
                    return this.immortalityExpired;
                }
                
                case 448028214:
                {
                    return this.immortalityActivated;
                }
                
                case 1281094970:
                {
                    return this.stun;
                }
                
                case 1597486607:
                {
                    return this.immortalityDuration;
                }
                
                case 1410319436:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("get_stunStartTime"), 1410319436)) );
                }
                
                case 1302313205:
                {
                    return this.get_stunStartTime();
                }
                
                case 1915609409:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("get_weight"), 1915609409)) );
                }
                
                case 27685240:
                {
                    return this.get_weight();
                }
                
                case 2034844552:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("get_inStun"), 2034844552)) );
                }
                
                case 146920383:
                {
                    return this.get_inStun();
                }
                
                case 765933868:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("get_defender"), 765933868)) );
                }
                
                case 2022540579:
                {
                    return this.get_defender();
                }
                
                case 1884827501:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("get_priority"), 1884827501)) );
                }
                
                case 993950564:
                {
                    return this.get_priority();
                }
                
                case 629911167:
                {
                    return this.armor;
                }
                
                case 1468876118:
                {
                    return this.shieldArmor;
                }
                
                case 2097555612:
                {
                    return this.health;
                }
                
                case 1998747356:
                {
                    return this.extId;
                }
                
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Numeric reads by field hash, covering the int fields and the int properties; unknown
        /// hashes go to the base.
        /// </summary>
        public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
            switch (hash) {
                case 1104781824:
                {
                    return ((double) (this.burnCount) );
                }
                
                case 1280631559:
                {
                    return ((double) (this.immortalityExpireTime) );
                }
                
                case 1597486607:
                {
                    return ((double) (this.immortalityDuration) );
                }
                
                case 1302313205:
                {
                    return ((double) (this.get_stunStartTime()) );
                }
                
                case 27685240:
                {
                    return ((double) (this.get_weight()) );
                }
                
                case 993950564:
                {
                    return ((double) (this.get_priority()) );
                }
                
                case 2097555612:
                {
                    return ((double) (this.health) );
                }
                
                case 1998747356:
                {
                    return ((double) (this.extId) );
                }
                
                default:
                {
                    return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Calls methods by field hash, unpacking arguments from dynargs in declared order. update
        /// and init go through the runtime's slow call path. Methods with a result return it boxed;
        /// void methods break out and return null. Unknown hashes go to the base.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, object[] dynargs) {
            switch (hash) {
                case 117802505:
                case 1169898256:
                {
                    return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
                }
                
                case 994464724:
                {
                    this.cancelStun();
                    break;
                }
                
                case 1790172522:
                {
                    return this.canStun();
                }
                
                case 1563139537:
                {
                    this.leaveStun();
                    break;
                }
                
                case 1637087858:
                {
                    this.enterStun();
                    break;
                }
                
                case 2013960910:
                {
                    this.armorPenaltyLost();
                    break;
                }
                
                case 1845241352:
                {
                    this.armorPenaltyGained();
                    break;
                }
                
                case 305947044:
                {
                    this.armorBonusLost();
                    break;
                }
                
                case 1296944734:
                {
                    this.armorBonusGained();
                    break;
                }
                
                case 1681121836:
                {
                    this.changeHealth(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toBool(dynargs[1]));
                    break;
                }
                
                case 376052410:
                {
                    this.onDestroyed();
                    break;
                }
                
                case 933626753:
                {
                    return this.doTakeDamage(global::haxe.lang.Runtime.toInt(dynargs[0]));
                }
                
                case 1936009334:
                {
                    return this.takeDamageFromAction(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
                }
                
                case 834513942:
                {
                    return this.takeDamage(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), ((global::evtedor.battle.entities.Target) (dynargs[2]) ));
                }
                
                case 1374665958:
                {
                    this.leaveBurn();
                    break;
                }
                
                case 1448614279:
                {
                    this.enterBurn();
                    break;
                }
                
                case 1092621391:
                {
                    this.burn(global::haxe.lang.Runtime.toBool(dynargs[0]));
                    break;
                }
                
                case 1339094517:
                {
                    this.removeEffect(((global::evtedor.battle.effects.Effect) (dynargs[0]) ));
                    break;
                }
                
                case 480123551:
                {
                    this.applyEffect(((global::evtedor.battle.effects.Effect) (dynargs[0]) ));
                    break;
                }
                
                case 1776290012:
                {
                    return this.isAffectedByResurrection();
                }
                
                case 2110077286:
                {
                    return this.isAffectedByImmortality();
                }
                
                case 49846957:
                {
                    return this.createEffect(global::haxe.lang.Runtime.toInt(dynargs[0]));
                }
                
                case 1410319436:
                {
                    return this.get_stunStartTime();
                }
                
                case 1915609409:
                {
                    return this.get_weight();
                }
                
                case 2034844552:
                {
                    return this.get_inStun();
                }
                
                case 765933868:
                {
                    return this.get_defender();
                }
                
                case 1884827501:
                {
                    return this.get_priority();
                }
                
                default:
                {
                    return base.__hx_invokeField(field, hash, dynargs);
                }
                
            }
            
            // Reached only by the void-method cases, which break out of the switch; a dynamic
            // caller gets null.
            return default(object);
        }
        
        
        /// <summary>
        /// Lists this class's field and property names for reflection, then lets the base add its
        /// own names to the same array.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array baseArr) {
            baseArr.push("burnCount");
            baseArr.push("effects");
            baseArr.push("freezeAppliers");
            baseArr.push("immortalityExpireTime");
            baseArr.push("immortalityExpired");
            baseArr.push("immortalityActivated");
            baseArr.push("stun");
            baseArr.push("immortalityDuration");
            baseArr.push("stunStartTime");
            baseArr.push("weight");
            baseArr.push("inStun");
            baseArr.push("defender");
            baseArr.push("priority");
            baseArr.push("armor");
            baseArr.push("shieldArmor");
            baseArr.push("health");
            baseArr.push("extId");
            base.__hx_getFields(baseArr);
        }
        
    }
}
