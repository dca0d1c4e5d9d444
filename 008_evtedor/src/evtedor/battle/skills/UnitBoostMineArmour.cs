/*
 * A skill boost for a unit's mine armour stat that adds the power as a flat amount rather than a
 * percentage. It also exposes mod through dynamic field lookup.
 */
using haxe.root;


namespace evtedor.battle.skills
{
    public class UnitBoostMineArmour : evtedor.battle.skills.UnitBoost
    {
        public UnitBoostMineArmour(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY)
        {
        }
        
        public UnitBoostMineArmour() : base(haxe.lang.EmptyObject.EMPTY)
        {
            global::evtedor.battle.skills.UnitBoostMineArmour.__hx_ctor_evtedor_battle_skills_UnitBoostMineArmour(this);
        }
        
        
        /// <summary>
        /// Delegates to the UnitBoost init; the base constructor itself only receives EMPTY.
        /// </summary>
        protected static void __hx_ctor_evtedor_battle_skills_UnitBoostMineArmour(evtedor.battle.skills.UnitBoostMineArmour __hx_this)
        {
            global::evtedor.battle.skills.UnitBoost.__hx_ctor_evtedor_battle_skills_UnitBoost(__hx_this);
        }
        
        
        public override void mod(evtedor.battle.UnitStats stats, int power, int applyOrder)
        {
            // Uses addFlatBoost, unlike the other boosts in this package, so power 3 is recorded
            // as a flat boost of 3 on mineArmourBoost at the given applyOrder.
            stats.mineArmourBoost.addFlatBoost(power, applyOrder);
        }
        
        
        /// <summary>
        /// Returns a closure for mod; every other hash falls back to UnitBoost.
        /// </summary>
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
        {
            switch (hash)
            {
                case 5445314:
                {
                    return new global::haxe.lang.Closure(this, "mod", 5445314);
                }
                
                
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
            
            }
        }
        
    }
}
