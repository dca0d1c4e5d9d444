/*
 * A skill boost that raises attack speed by feeding one power value into three timing stats of a
 * unit. It also exposes its mod method to dynamic lookup.
 */
using haxe.root;


namespace evtedor.battle.skills
{
    public class UnitBoostAttackSpeed : evtedor.battle.skills.UnitBoost
    {
        public UnitBoostAttackSpeed(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY)
        {
        }
        
        public UnitBoostAttackSpeed() : base(haxe.lang.EmptyObject.EMPTY)
        {
            global::evtedor.battle.skills.UnitBoostAttackSpeed.__hx_ctor_evtedor_battle_skills_UnitBoostAttackSpeed(this);
        }
        
        
        /// <summary>
        /// Runs the UnitBoost init on this instance, so base setup happens through this chain; the
        /// base constructor only receives EMPTY.
        /// </summary>
        protected static void __hx_ctor_evtedor_battle_skills_UnitBoostAttackSpeed(evtedor.battle.skills.UnitBoostAttackSpeed __hx_this)
        {
            global::evtedor.battle.skills.UnitBoost.__hx_ctor_evtedor_battle_skills_UnitBoost(__hx_this);
        }
        
        
        public override void mod(evtedor.battle.UnitStats stats, int power, int applyOrder)
        {
            // The same power and applyOrder go to shot delay, period and burst reload. For
            // example, power 15 adds a percent boost of 15 to each of the three at the same order.
            stats.shotDelayBoost.addPercentBoost(power, applyOrder);
            stats.periodBoost.addPercentBoost(power, applyOrder);
            stats.burstReloadBoost.addPercentBoost(power, applyOrder);
        }
        
        
        /// <summary>
        /// Only the mod name gets a closure here; every other lookup goes to UnitBoost.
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
