/*
 * Defines an action subclass that only overrides doExecute and getCost, so executing it changes
 * nothing and it never charges; everything else, including its name, def and stats, is handled by
 * the Action base it initializes.
 */
using System;

namespace evtedor.battle.actions {
    /// <summary>
    /// Marker action with no effect in battle. It always costs 0 and doExecute does nothing.
    /// </summary>
    public class DeployMark : evtedor.battle.actions.Action {
        
        public DeployMark(haxe.lang.EmptyObject empty) : base(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) )) {
        }
        
        
        /// <summary>
        /// Both constructors pass EMPTY to the base; this one then runs Action's initializer itself
        /// through the helper below.
        /// </summary>
        public DeployMark(string name, evtedor.battle.ActionDef def, evtedor.battle.AbilStats stats) : base(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) )) {
            evtedor.battle.actions.DeployMark.__hx_ctor_evtedor_battle_actions_DeployMark(this, name, def, stats);
        }
        
        
        /// <summary>
        /// The same name, def and stats go to Action's initializer unchanged, with no extra state
        /// of its own.
        /// </summary>
        protected static void __hx_ctor_evtedor_battle_actions_DeployMark(evtedor.battle.actions.DeployMark __hx_this, string name, evtedor.battle.ActionDef def, evtedor.battle.AbilStats stats) {
            evtedor.battle.actions.Action.__hx_ctor_evtedor_battle_actions_Action(__hx_this, name, def, stats);
        }
        
        
        /// <summary>
        /// posX, posY and squadId are accepted and ignored.
        /// </summary>
        public override void doExecute(int posX, int posY, int squadId) {
        }
        
        
        /// <summary>
        /// Always 0 regardless of arg, and no squad id is validated, unlike Deploy.
        /// </summary>
        public override int getCost(int arg) {
            return 0;
        }
        
        
        /// <summary>
        /// Hands out closures for the two overridden methods by name and hash; every other hash
        /// goes to Action.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
                case 1284157930:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, "doExecute", hash)) );
                }
                
                
                case 340225539:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, "getCost", hash)) );
                }
                
                
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
            
        }
        
    }
    
}
