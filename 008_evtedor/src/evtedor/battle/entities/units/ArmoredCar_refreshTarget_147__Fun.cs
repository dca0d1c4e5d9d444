/*
 * Per-candidate callback for ArmoredCar.refreshTarget's query of the attackers collection. It
 * accepts a unit only when the emitting unit is a healer and the unit passes the same ally-heal
 * checks as ArmoredCar.canAttackUnit. It then keeps the best match in arrays shared with the
 * caller and returns the current search radius squared after each candidate.
 */
using haxe.lang;
namespace evtedor.battle.entities.units{
    public class ArmoredCar_refreshTarget_147__Fun : global::haxe.lang.Function {
    	
    	public ArmoredCar_refreshTarget_147__Fun(int[] searchRangeSq, int[] searchHealth, int posY, int posX, global::evtedor.battle.entities.Unit emmitUnit, global::evtedor.battle.entities.Unit[] bestMatch, int attackRangeSq) : base(1, 1) {
    		this.searchRangeSq = searchRangeSq;
    		this.searchHealth = searchHealth;
    		this.posY = posY;
    		this.posX = posX;
    		this.emmitUnit = emmitUnit;
    		this.bestMatch = bestMatch;
    		this.attackRangeSq = attackRangeSq;
    	}
    	
    	
    	/// <summary>
    	/// Shared with the caller. It starts at aggroRangeSq, drops to the distance of each closer
    	/// candidate outside attack range, and is set to attackRangeSq once a candidate is inside
    	/// attack range.
    	/// </summary>
    	public int[] searchRangeSq;
    	
    	/// <summary>
    	/// A value of -1 means no candidate has been inside attack range yet. Once positive, it
    	/// holds the lowest health seen inside attack range, and the search switches from nearest
    	/// unit to weakest unit.
    	/// </summary>
    	public int[] searchHealth;
    	
    	public int posY;
    	
    	public int posX;
    	
    	public global::evtedor.battle.entities.Unit emmitUnit;
    	
    	public global::evtedor.battle.entities.Unit[] bestMatch;
    	
    	public int attackRangeSq;
    	
    	public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
    		global::evtedor.battle.entities.Unit e = ((global::evtedor.battle.entities.Unit) (((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? (((global::evtedor.battle.entities.Unit) (((object) (__fn_float1) )) )) : (((global::evtedor.battle.entities.Unit) (__fn_dyn1) )))) );
    		bool valid = false;
    		if ( ! (this.emmitUnit.isHealer()) ) {
    			valid = false;
    		}
    		else if ((((( e.state == global::evtedor.battle.entities.UnitState.INACTIVE ) || ( e.state == global::evtedor.battle.entities.UnitState.RETREATED ) ) || e.retreating))) {
    			valid = false;
    		}
    		else if ((((( e == this.emmitUnit ) || ( e.health >= e.stats.health ) )) || ( this.emmitUnit.squad.extId < 0 ))) {
    			valid = false;
    		}
    		else {
    			global::haxe.ds.StringMap _this = this.emmitUnit.def.healConditions;
    			string key = e.def.defId;
    			object targetConditionHealth = ( (_this.exists(key)) ? (_this.get(key)) : (( (object) (1) )) );
    			valid = ( ! (( e.getRelativeHealth() >= global::haxe.lang.Runtime.toDouble(targetConditionHealth) )) );
    		}
    		
    		if ( ! (valid) ) {
    			return ((double) (this.searchRangeSq[0]) );
    		}
    		
    		int dx = ( this.posX - e.posX );
    		int dy = ( this.posY - e.posY );
    		int distSq = ( ( ( dx * dx ) + ( dy * dy ) ) );
    		// A candidate at or beyond the current radius is skipped, because the test is strictly
    		// less-than.
    		if ((distSq >= this.searchRangeSq[0])) {
    			return ((double) (this.searchRangeSq[0]) );
    		}
    		
    		// Example with aggroRangeSq 400 and attackRangeSq 100: A at distance squared 250
    		// becomes best and the radius drops to 250. B at 64 with health 30 replaces it and
    		// sets radius 100 and health 30. C at 81 with health 20 then wins, and D at 120 is
    		// skipped.
    		if ((this.searchHealth[0] > 0)) {
    			if ((e.health < this.searchHealth[0])) {
    				this.bestMatch[0] = e;
    				this.searchHealth[0] = e.health;
    			}
    			
    		}
    		else {
    			this.bestMatch[0] = e;
    			if ((distSq > this.attackRangeSq)) {
    				this.searchRangeSq[0] = distSq;
    			}
    			else {
    				this.searchRangeSq[0] = this.attackRangeSq;
    				this.searchHealth[0] = e.health;
    			}
    			
    		}
    		
    		return ((double) (this.searchRangeSq[0]) );
    	}
    	
    	
    }
    
}
