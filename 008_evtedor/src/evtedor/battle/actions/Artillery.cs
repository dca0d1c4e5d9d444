/*
 * Implements an artillery strike. A cast starts a visual effect at once and schedules the damage
 * on the shared scheduler for def.delay later. If State.instance.artilleryBoost is set at cast
 * time, the delayed impact also calls applyArtilleryBoostMissChance for every entry in that list,
 * as the list stands when the timeout fires. Artillery_doExecute_34__Fun is the deferred callback;
 * it carries the cast position, the boosted flag and the action itself until the impact.
 */
using System;
namespace evtedor.battle.actions {
    public class Artillery : global::evtedor.battle.actions.Action {
        
        public Artillery(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
        }
        
        /// <summary>
        /// Chains to the base empty constructor so the fields stay unset, then runs the shared
        /// Action constructor body to fill them.
        /// </summary>
        public Artillery(string name, global::evtedor.battle.ActionDef def, global::evtedor.battle.AbilStats stats) : base(global::haxe.lang.EmptyObject.EMPTY) {
            unchecked {
                global::evtedor.battle.actions.Artillery.__hx_ctor_rambo_battle_actions_Artillery(this, name, def, stats);
            }
        }
        
        
        static Artillery() {
            unchecked{
                // A single shared args array holding true, passed to StartFX for boosted casts;
                // unboosted casts pass null instead.
                global::evtedor.battle.actions.Artillery.ARTILLERY_BOOST_FX_ARGS = new global::haxe.root.Array(new object[]{true});
            }
        }
        
        
        protected static void __hx_ctor_rambo_battle_actions_Artillery(global::evtedor.battle.actions.Artillery __hx_this, string name, global::evtedor.battle.ActionDef def, global::evtedor.battle.AbilStats stats) {
            unchecked {
                global::evtedor.battle.actions.Action.__hx_ctor_evtedor_battle_actions_Action(__hx_this, name, def, stats);
            }
        }
        
        
        public static global::haxe.root.Array ARTILLERY_BOOST_FX_ARGS;
        
        /// <summary>
        /// Builds one stackable effect with a fresh source id per call, then queries State objects
        /// and defenders around the point. Both queries use the squared outer radius, range + 8:
        /// range 24 gives 32, squared 1024. The squared inner radius, 24 * 24 = 576, goes only to
        /// the objects callback.
        /// </summary>
        public static void applyArtilleryBoostMissChance(int posX, int posY, global::evtedor.battle.actions.ArtilleryBoostStats stats) {
            unchecked {
                // nextId is post-incremented, so each call takes the current id and advances the
                // counter.
                global::evtedor.battle.effects.Effect iffbEffect = global::evtedor.battle.effects.Effect.Stackable(stats.effect, global::evtedor.battle.effects._EffectSourceId.EffectSourceId_Impl_.nextId++, stats.duration);
                int boostedRadius = ( stats.range + 8 );
                int boostedRadius2 = ( boostedRadius * boostedRadius );
                int r = stats.range;
                int r2 = ( r * r );
                global::evtedor.battle.State.instance.objects.query(posX, posY, boostedRadius2, ((global::haxe.lang.Function) (new global::evtedor.battle.actions.Artillery_applyArtilleryBoostMissChance_51__Fun(boostedRadius2, posY, posX, r2, iffbEffect)) ), default(object));
                global::evtedor.battle.State.instance.defenders.query(posX, posY, boostedRadius2, ((global::haxe.lang.Function) (new global::evtedor.battle.actions.Artillery_applyArtilleryBoostMissChance_62__Fun(boostedRadius2, posY, posX, iffbEffect)) ), default(object));
            }
        }
        
        
        /// <summary>
        /// boosted is sampled now, at cast time, while the damage lands at State time + def.delay.
        /// </summary>
        public override void doExecute(int posX, int posY, int a) {
            unchecked {
                global::evtedor.battle.actions.Artillery _gthis = this;
                bool boosted = ! ((( (object) (global::evtedor.battle.State.instance.artilleryBoost) ) == null));
                // The timeout callback stores posX, posY, boosted and this action in its fields.
                global::evtedor.battle.State.instance.scheduler.addTimeout(global::evtedor.battle.State.instance.time + this.def.delay, ((global::haxe.lang.Function) (new global::evtedor.battle.actions.Artillery_doExecute_34__Fun(posY, posX, boosted, _gthis)) ));
                if (( global::evtedor.battle.State.instance.eventHandler != null )) {
                    // The visual effect starts immediately. It gets a new fx id from nextFxId, the
                    // position divided by 8, and the boost args only when boosted.
                    global::evtedor.battle.State.instance.eventHandler.StartFX("artillery", global::evtedor.battle.State.instance.nextFxId++, this.fxDataProvider, new global::evtedor.battle.Vec2f(((object) (( ((double) (posX) ) / 8 )) ), ((object) (( ((double) (posY) ) / 8 )) )), boosted ? global::evtedor.battle.actions.Artillery.ARTILLERY_BOOST_FX_ARGS : ((global::haxe.root.Array) (null) ));
                }
                
            }
        }
        
        
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 1284157930:
                    {
                        return new global::haxe.lang.Closure(this, "doExecute", 1284157930);
                    }
                    
                    
                    default:
                    {
                        return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
                    }
                    
                }
                
            }
        }
        
    }
}


#pragma warning disable 109, 114, 219, 429, 168, 162

namespace evtedor.battle.actions {
    /// <summary>
    /// Deferred impact for one cast. The constructor fills the fields, and they are read when the
    /// scheduler invokes the callback.
    /// </summary>
    public class Artillery_doExecute_34__Fun : global::haxe.lang.Function {
        
        public Artillery_doExecute_34__Fun(int posY, int posX, bool boosted, global::evtedor.battle.actions.Artillery _gthis) : base(0, 0) {
            unchecked {
                this.posY = posY;
                this.posX = posX;
                this.boosted = boosted;
                this._gthis = _gthis;
            }
        }
        
        
        public int posY;
        
        public int posX;
        
        public bool boosted;
        
        public global::evtedor.battle.actions.Artillery _gthis;
        
        public override object __hx_invoke0_o() {
            unchecked {
                // Damage uses stats and def as they are at impact time, not at cast time.
                Utils.makeAreaDamage(this.posX, this.posY, this._gthis.stats.range, this._gthis.stats.damage, this._gthis.def.damageSource);
                if (this.boosted) {
                    int i = 0;
                    // The boost list is read again here, when the timeout fires.
                    global::haxe.root.Array _g = global::evtedor.battle.State.instance.artilleryBoost;
                    while (( i < _g.length )) {
                        int i1 = i++;
                        global::evtedor.battle.actions.Artillery.applyArtilleryBoostMissChance(this.posX, this.posY, ((global::evtedor.battle.actions.ArtilleryBoostStats) (_g.__get(i1)) ));
                    }
                    
                }
                
                return default(object);
            }
        }
        
    }
}
