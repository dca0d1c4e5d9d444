/*
 * Carries out the napalm action. doExecute places stats.count explosion points in a grid of up to
 * two rows around the target, and schedules each explosion on the shared State scheduler at a
 * staggered time. It also starts one visual effect that lists every point with its time. Each
 * scheduled callback later starts its own explosion effect and schedules the area damage def.delay
 * after it.
 */
namespace evtedor.battle.actions {
    using global::haxe.lang;
    
    public class Napalm : global::evtedor.battle.actions.Action {
        public Napalm(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
        }
        
        public Napalm(string name, global::evtedor.battle.ActionDef def, global::evtedor.battle.AbilStats stats) : base(global::haxe.lang.EmptyObject.EMPTY) {
            global::evtedor.battle.actions.Napalm.__hx_ctor_evtedor_battle_actions_Napalm(this, name, def, stats);
        }
        
        
        protected static void __hx_ctor_evtedor_battle_actions_Napalm(global::evtedor.battle.actions.Napalm __hx_this, string name, global::evtedor.battle.ActionDef def, global::evtedor.battle.AbilStats stats) {
            global::evtedor.battle.actions.Action.__hx_ctor_evtedor_battle_actions_Action(__hx_this, name, def, stats);
        }
        
        
        public override void doExecute(int posX, int posY, int a) {
            global::evtedor.battle.actions.Napalm _gthis = this;
            global::haxe.root.Array<object> @explsPos = new global::haxe.root.Array<object>();
            global::haxe.root.Array<object> @explsTime = new global::haxe.root.Array<object>();
            // d centres the columns: with count 4, d is 2, and the columns sit on either side of
            // posX.
            int @d = ( this.stats.count / 2 );
            {
                int _g1 = 0;
                int _g = this.stats.count;
                while (( _g1 < _g )) {
                    int @i = _g1++;
                    // i fills the columns left to right with two rows each. Example with count 4
                    // and spread 16: ((2x - d + 1) * spread) >> 1 gives X offsets -8 and +8, and
                    // ((2y - 1) * spread) >> 1 gives Y offsets -8 and +8, so the points form a
                    // square. The right shift rounds negative odd values down, for example -3 >> 1
                    // is -2.
                    int @x = ( @i / 2 );
                    int @y = (@i % 2);
                    int @tgtX = (posX + (( (( (( (( (x * 2) ) - @d) ) + 1) ) * this.def.spread) ) >> 1));
                    int @tgtY = (posY + (( (( (( (@y * 2) ) - 1) ) * this.def.spread) ) >> 1));
                    global::evtedor.battle.Vec2f @t = new global::evtedor.battle.Vec2f(( ((double) (@tgtX) ) / 8 ), ( ((double) (@tgtY) ) / 8 ));
                    @explsPos.push(@t);
                    // Relative shot time: 100, plus one period per column, plus a quarter period
                    // for the second row. With period 40 the four shots come at 100, 110, 140 and
                    // 150.
                    int @shotAt = (100 + ((x * this.def.period) + (@y * (this.def.period >> 2))));
                    // The effect receives the time at which the damage lands, def.delay after the
                    // shot.
                    @explsTime.push((@shotAt + this.def.delay));
                    #line 22 "evtedor/battle/actions/Napalm.hx"
                    // Absolute time passed to the timeout; the callback reuses it to place the
                    // damage at shotTime plus delay.
                    int @shotTime = ( global::evtedor.battle.State.instance.time + @shotAt );
                    global::evtedor.battle.State.instance.scheduler.addTimeout(@shotTime, ((global::haxe.lang.Function) (new global::evtedor.battle.actions.Napalm_doExecute_31__Fun(@tgtY, @tgtX, @t, @shotTime, _gthis)) ));
                }
            }
            #line 35 "evtedor/battle/actions/Napalm.hx"
            // nextFxId is read and advanced only when a handler exists.
            if (( global::evtedor.battle.State.instance.eventHandler != null )) {
                global::evtedor.battle.IEventHandler _this = global::evtedor.battle.State.instance.eventHandler;
                #line 35 "evtedor/battle/actions/Napalm.hx"
                string id = "napalm";
                #line 35 "evtedor/battle/actions/Napalm.hx"
                int _this1 = global::evtedor.battle.State.instance.nextFxId;
                #line 35 "evtedor/battle/actions/Napalm.hx"
                global::evtedor.battle.State expr = global::evtedor.battle.State.instance;
                #line 35 "evtedor/battle/actions/Napalm.hx"
                int expr1 = _this1;
                #line 35 "evtedor/battle/actions/Napalm.hx"
                expr.nextFxId = ( expr1 + 1 );
                #line 35 "evtedor/battle/actions/Napalm.hx"
                // The last argument packs the point list and the time list into a two-element
                // array; the two lists are index-aligned per explosion.
                _this.StartFX(id, expr1, this.fxDataProvider, new global::evtedor.battle.Vec2f(( ((double) (posX) ) / 8 ), ( ((double) (posY) ) / 8 )), new global::haxe.root.Array<object>(new object[]{@explsPos, @explsTime}));
            }
        }
        
        
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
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
            #line default
        }
        
        
    }
}
