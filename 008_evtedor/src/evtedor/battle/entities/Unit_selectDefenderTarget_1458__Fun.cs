/*
 * Collects up to four attackable units nearest to me, in ascending squared distance, using shared
 * one-slot and four-slot arrays. numClosest[0] counts how many were inserted. Once it reaches
 * four, closeDistsSq[0] becomes the fourth-best distance, so later units must beat it. Each call
 * returns that current bound.
 */
namespace evtedor.battle.entities {
	/// <summary>
	/// Keeps the four nearest attackers a defender can attack, nearest first, and narrows the
	/// search to the fourth once four are found.
	/// </summary>
	public class Unit_selectDefenderTarget_1458__Fun : global::haxe.lang.Function {
		public Unit_selectDefenderTarget_1458__Fun(int[] closeDistsSq, int[] numClosest, int[] bestDistsSq, global::evtedor.battle.entities.Unit[] closest, global::evtedor.battle.entities.Unit me) : base(1, 1) {
			this.closeDistsSq = closeDistsSq;
			this.numClosest = numClosest;
			this.bestDistsSq = bestDistsSq;
			this.closest = closest;
			this.me = me;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			global::evtedor.battle.entities.Unit unit = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (((global::evtedor.battle.entities.Unit) (((object) (__fn_float1) )) )) : (((global::evtedor.battle.entities.Unit) (__fn_dyn1) )) );
			// Units me cannot attack leave every array untouched.
			if (! (this.me.canAttackUnit(unit)) ) {
				return ((double) (this.closeDistsSq[0]) );
			}
			
			int dx = ( this.me.posX - unit.posX );
			int dy = ( this.me.posY - unit.posY );
			int distSq = ( ( dx * dx ) + ( dy * dy ) );
			// A unit at or beyond the bound is rejected, so a tie with the fourth-best is not
			// kept.
			if (( distSq >= this.closeDistsSq[0] )) {
				return ((double) (this.closeDistsSq[0]) );
			}
			
			this.numClosest[0]++;
			int i = 3;
			// Insertion from the back: with bestDistsSq [4, 9, 16, 25] and distSq 10, 25 drops out
			// and 16 shifts to slot 3, leaving [4, 9, 10, 16]. The shift relies on unused slots
			// holding values no smaller than any real distance.
			while (( ( i != 0 ) && ( distSq < this.bestDistsSq[( i - 1 )] ) )) {
				this.bestDistsSq[i] = this.bestDistsSq[( i - 1 )];
				this.closest[i] = this.closest[( i - 1 )];
				i--;
			}
			
			this.bestDistsSq[i] = distSq;
			this.closest[i] = unit;
			// The bound stays as given until four units are in, then tracks slot 3.
			if (( this.numClosest[0] >= 4 )) {
				this.closeDistsSq[0] = this.bestDistsSq[3];
			}
			
			return ((double) (this.closeDistsSq[0]) );
		}
		
		
		public int[] closeDistsSq;
		
		public int[] numClosest;
		
		public int[] bestDistsSq;
		
		public global::evtedor.battle.entities.Unit[] closest;
		
		public global::evtedor.battle.entities.Unit me;
		
	}
}
