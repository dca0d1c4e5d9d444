/*
 * Ranks candidate battle members by a priority-weighted squared distance from searchPlace and
 * picks one of the closest. After reset, addTarget is called once per candidate to keep a sorted
 * four-slot shortlist and to narrow searchRange. choose then drops entries too far behind the best
 * by targetThreshold and picks one survivor with the shared generator in State.instance. The
 * hash-switched __hx_ members expose the four fields and three methods to dynamic access by field
 * hash, passing unknown hashes on to TargetChooser.
 */
using System;
using haxe.lang;
namespace evtedor.battle.entities.selection{
	public class ThresholdTargetChooser : global::evtedor.battle.entities.selection.TargetChooser {
		public    int targetThreshold;
		public    global::evtedor.battle.entities.IBattleMember[] bestTarget;
		/// <summary>
		/// Scores parallel to bestTarget, kept in ascending order so index 0 holds the best
		/// candidate.
		/// </summary>
		public    int[] bestValSq;
		/// <summary>
		/// Counts accepted adds and can exceed 4; choose clamps it before using it as a slot count.
		/// </summary>
		public    int found;
		/// <summary>
		/// Skips all initialisation, leaving both arrays null.
		/// </summary>
		public   ThresholdTargetChooser(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		public   ThresholdTargetChooser(global::evtedor.battle.entities.IPlace searchPlace, int searchRange, int targetThreshold) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.entities.selection.ThresholdTargetChooser.__hx_ctor_rambo_battle_entities_selection_ThresholdTargetChooser(this, searchPlace, searchRange, targetThreshold);
		}
		
		
		/// <summary>
		/// Sets found, runs the TargetChooser initialisation, then allocates both four-slot arrays.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_entities_selection_ThresholdTargetChooser(global::evtedor.battle.entities.selection.ThresholdTargetChooser __hx_this, global::evtedor.battle.entities.IPlace searchPlace, int searchRange, int targetThreshold) {
			__hx_this.found = 0;
			global::evtedor.battle.entities.selection.TargetChooser.__hx_ctor_evtedor_battle_entities_selection_TargetChooser(__hx_this, searchPlace, searchRange);
			__hx_this.targetThreshold = targetThreshold;
			__hx_this.bestTarget = new global::evtedor.battle.entities.IBattleMember[4];
			__hx_this.bestValSq = new int[4];
		}
		
		
		public override   void reset() {
			base.reset();
			this.found = 0;
			this.searchRange = this.initialSearchRange;
			int j = 0;
			while (( j < 4 )){
				int i = j++;
				this.bestTarget[i] = null;
				// Empty slots carry the current searchRange as their score.
				this.bestValSq[i] = this.searchRange;
			}
		}
		
		
		public override   void addTarget(global::evtedor.battle.entities.IBattleMember target) {
			// Scales the squared distance by 100/priority twice, so priority 100 leaves it
			// unchanged. For example, distance squared 400 with priority 200 gives 40000/200=200,
			// then 20000/200=100. Integer division truncates at each step.
			long scoreSq = ( ( ( ( ((long) (target.pointDistSq(((int) (global::haxe.lang.Runtime.getField_f(this.searchPlace, "posX", 1247577156, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(this.searchPlace, "posY", 1247577157, true)) ))) ) * 100 ) / target.get_priority() ) * 100 ) / target.get_priority() );
			// Caps long scores so they fit the int slots.
			int distSq = ((int) (global::System.Math.Min(scoreSq, ((long) (int.MaxValue) ))) );
			int i = 3;
			// Rejects only scores strictly worse than a full fourth slot, so an equal score still
			// replaces it.
			if (( ( (this.bestTarget[3] != null) && ( distSq > this.bestValSq[3] ) ) )) {
				return;
			}
			 ++ this.found;
			// Insertion step: shifts worse or empty entries down one slot, which overwrites the
			// old slot-3 entry. A tie stops the shift, so the newcomer lands after an equal
			// earlier candidate.
			while (( ( i != 0 ) && ( ( (this.bestTarget[( i - 1 )] == null) || ( ( (this.bestTarget[( i - 1 )] != null) && ( distSq < this.bestValSq[( i - 1 )] ) ) ) ) ) )) {
				this.bestValSq[i] = this.bestValSq[( i - 1 )];
				this.bestTarget[i] = this.bestTarget[( i - 1 )];
				i--;
			}
			this.bestValSq[i] = distSq;
			this.bestTarget[i] = target;
			int currentRange = this.searchRange;
			int worstValSq = this.bestValSq[3];
			// searchRange only shrinks, down to the current fourth-best score.
			this.searchRange = ( ( currentRange < worstValSq ) ? (currentRange) : (worstValSq) );
		}
		
		
		public override   global::evtedor.battle.entities.IBattleMember choose() {
			if (( 4 < this.found )) {
				this.found = 4;
			}
			if (( this.found <= 0 )) {
				return null;
			}
			// Allows scores up to (sqrt(best) + threshold) squared. For example, best 100 and
			// threshold 5 gives 15 and a limit of 225, so a trailing 300 is dropped.
			int clampSearchRange = ( ((int) (System.Math.Sqrt(((double) (this.bestValSq[0]) ))) ) + this.targetThreshold );
			int clampSearchRangeSq = ( clampSearchRange * clampSearchRange );
			// Always keeps at least the best candidate at index 0.
			while (( ( this.found > 1 ) && ( this.bestValSq[( this.found - 1 )] > clampSearchRangeSq ) )) {
				this.found--;
			}
			// Advances the generator in State.instance, which other code also reads. Each call
			// that gets past the empty check moves it one step and shifts later random draws.
			State.instance.random = ( ( ( ( State.instance.random * 9301 ) + 49297 ) & 134217727 ) % 233280 );
			// The value is below 233280 after the modulo, so id falls in [0, found).
			int id = ( ( State.instance.random * this.found ) / 233280 );
			return this.bestTarget[id];
		}
		
		
		/// <summary>
		/// Handles only the two int fields, storing the double truncated to int.
		/// </summary>
		public override   double __hx_setField_f(string @field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 77005378:
				{
					this.found = ((int) (value) );
					return value;
				}
				
				
				case 425934362:
				{
					this.targetThreshold = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(@field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Also accepts the two arrays, cast directly from the boxed value.
		/// </summary>
		public override   object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 77005378:
				{
					this.found = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 633421339:
				{
					this.bestValSq = ((int[]) (value) );
					return value;
				}
				
				
				case 447007637:
				{
					this.bestTarget = ((global::evtedor.battle.entities.IBattleMember[]) (value) );
					return value;
				}
				
				
				case 425934362:
				{
					this.targetThreshold = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(@field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Method hashes return a new Closure bound to this instance on each lookup.
		/// </summary>
		public override   object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1085561559:
				{
					return new global::haxe.lang.Closure(this, "choose", 1085561559);
				}
				
				
				case 1058089042:
				{
					return new global::haxe.lang.Closure(this, "addTarget", 1058089042);
				}
				
				
				case 1724402127:
				{
					return new global::haxe.lang.Closure(this, "reset", 1724402127);
				}
				
				
				case 77005378:
				{
					return this.found;
				}
				
				
				case 633421339:
				{
					return this.bestValSq;
				}
				
				
				case 447007637:
				{
					return this.bestTarget;
				}
				
				
				case 425934362:
				{
					return this.targetThreshold;
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override   double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 77005378:
				{
					return ((double) (this.found) );
				}
				
				
				case 425934362:
				{
					return ((double) (this.targetThreshold) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(@field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Appends this class's four field names before the base class's names.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			baseArr.push("found");
			baseArr.push("bestValSq");
			baseArr.push("bestTarget");
			baseArr.push("targetThreshold");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
