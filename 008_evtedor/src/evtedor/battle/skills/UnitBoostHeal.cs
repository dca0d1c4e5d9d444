/*
 * A skill boost that adds a percent increase to a unit's heal stat, scaled by the given power. It
 * also exposes mod through dynamic field lookup.
 */
using haxe.root;


namespace evtedor.battle.skills
{
    public class UnitBoostHeal : evtedor.battle.skills.UnitBoost
    {
        /// <summary>
        /// Leaves the instance uninitialised; the init chain runs only from the parameterless
        /// constructor.
        /// </summary>
        public UnitBoostHeal(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY)
        {
        }
        
        public UnitBoostHeal() : base(haxe.lang.EmptyObject.EMPTY)
        {
            global::evtedor.battle.skills.UnitBoostHeal.__hx_ctor_evtedor_battle_skills_UnitBoostHeal(this);
        }
        
        
        /// <summary>
        /// Calls the UnitBoost init directly, because the base constructor is given EMPTY and does
        /// no setup of its own here.
        /// </summary>
        protected static void __hx_ctor_evtedor_battle_skills_UnitBoostHeal(evtedor.battle.skills.UnitBoostHeal __hx_this)
        {
            global::evtedor.battle.skills.UnitBoost.__hx_ctor_evtedor_battle_skills_UnitBoost(__hx_this);
        }
        
        
        public override void mod(evtedor.battle.UnitStats stats, int power, int applyOrder)
        {
            // Changes only healBoost; power 25 with applyOrder 2 records a percent boost of 25 at
            // order 2.
            stats.healBoost.addPercentBoost(power, applyOrder);
        }
        
        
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
