/*
 * Keeps the single best candidate seen during one search. Best means the smallest squared distance
 * to the search place, scaled down by the target's priority twice. reset clears the best and seeds
 * the cut-off with the search range, and addTarget replaces the best whenever a candidate scores
 * no worse. choose returns whichever member is held. Each accepted candidate also narrows
 * searchRange, which TargetSelector's callback returns after every candidate.
 */
namespace evtedor.battle.entities.selection;
using System;
using System.Linq;
using haxe.lang;
public  class NearestTargetChooser : global::evtedor.battle.entities.selection.TargetChooser {
	public     NearestTargetChooser(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY){
		unchecked {
		}
	}
	#line default
	public     NearestTargetChooser(global::evtedor.battle.entities.IPlace searchPlace, int searchRange) : base(global::haxe.lang.EmptyObject.EMPTY){
		unchecked {
			global::evtedor.battle.entities.selection.NearestTargetChooser.__hx_ctor_evtedor_battle_entities_selection_NearestTargetChooser(this, searchPlace, searchRange);
		}
		#line default
	}
	#line default
	
	protected static     new void __hx_ctor_evtedor_battle_entities_selection_NearestTargetChooser(global::evtedor.battle.entities.selection.NearestTargetChooser self, global::evtedor.battle.entities.IPlace searchPlace, int searchRange){
		unchecked {
			global::evtedor.battle.entities.selection.TargetChooser.__hx_ctor_evtedor_battle_entities_selection_TargetChooser(self, searchPlace, searchRange);
		}
		#line default
	}
	#line default
	
	public override   void reset(){
		unchecked {
			base.reset();
			this.bestTarget = default(global::evtedor.battle.entities.IBattleMember);
			// Runs after base.reset, so searchRange is already back at initialSearchRange.
			// createByDef sets that value as a squared distance, so scores and cut-off share
			// units.
			this.bestValSq = this.searchRange;
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// Score of the held target, or the starting cut-off when none is held.
	/// </summary>
	public     int bestValSq;
	
	/// <summary>
	/// Null until the first candidate after reset is added.
	/// </summary>
	public     global::evtedor.battle.entities.IBattleMember bestTarget;
	
	public override   void addTarget(global::evtedor.battle.entities.IBattleMember target){
		unchecked {
			// Computed in long so the multiplications do not overflow int. Priority 100 leaves the
			// distance unchanged, while distSq 400 with priority 200 gives 40000/200 = 200, then
			// 20000/200 = 100. Priority must be nonzero.
			long scoreSq = ( ( ( ( ((long) (target.pointDistSq(((int) (global::haxe.lang.Runtime.getField_f(this.searchPlace, "posX", 1247577156, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(this.searchPlace, "posY", 1247577157, true)) ))) ) * 100 ) / target.get_priority() ) * 100 ) / target.get_priority() );
			// Scores above int.MaxValue clamp to it, so they still compare as worst.
			int distSq = ((int) (global::System.Math.Min(scoreSq, ((long) (int.MaxValue) ))) );
			// The first candidate is taken whatever its score. After that, equal scores replace
			// the held target, so the last of equal candidates wins.
			if (( ( this.bestTarget != default(global::evtedor.battle.entities.IBattleMember) ) && ( distSq > this.bestValSq ) )) {
				return;
			}
			this.bestValSq = distSq;
			this.bestTarget = target;
			// Shrinks searchRange to the best score, so the selector callback reports the smaller
			// range from then on.
			this.searchRange = ((int) (global::System.Math.Min(((double) (this.searchRange) ), ((double) (this.bestValSq) ))) );
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// Null when no candidate was added since the last reset.
	/// </summary>
	public override   global::evtedor.battle.entities.IBattleMember choose(){
		unchecked {
			return this.bestTarget;
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// Numeric setter for bestValSq, truncated from double.
	/// </summary>
	public override   double __hx_setField_f(string field, int hash, double @value, bool handleProperties){
		unchecked {
			int fieldHash = hash;
			if (( fieldHash == 633421339 )) {
				this.bestValSq = ((int) (@value) );
				return @value;
			}
			else {
				return base.__hx_setField_f(field, hash, @value, handleProperties);
			}
		}
		#line default
	}
	#line default
	
	public override   object __hx_setField(string field, int hash, object @value, bool handleProperties){
		unchecked {
			switch (hash) {
				case 447007637:
				{
					this.bestTarget = ((global::evtedor.battle.entities.IBattleMember) (@value) );
					return @value;
				}
				
				
				case 633421339:
				{
					this.bestValSq = global::haxe.lang.Runtime.toInt(@value);
					return @value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, @value, handleProperties);
				}
				
			}
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// Methods come back as bound Closure objects, and fields come back boxed.
	/// </summary>
	public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
		unchecked {
			switch (hash) {
				case 1085561559:
				{
					return new global::haxe.lang.Closure(((global::haxe.lang.IHxObject) (this) ), ((string) ("choose") ), 1085561559);
				}
				
				
				case 1058089042:
				{
					return new global::haxe.lang.Closure(((global::haxe.lang.IHxObject) (this) ), ((string) ("addTarget") ), 1058089042);
				}
				
				
				case 1724402127:
				{
					return new global::haxe.lang.Closure(((global::haxe.lang.IHxObject) (this) ), ((string) ("reset") ), 1724402127);
				}
				
				
				case 633421339:
				{
					return ((object) (this.bestValSq) );
				}
				
				
				case 447007637:
				{
					return ((object) (this.bestTarget) );
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		#line default
	}
	#line default
	
	public override   double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties){
		unchecked {
			int fieldHash = hash;
			if (( fieldHash == 633421339 )) {
				return ((double) (this.bestValSq) );
			}
			else {
				return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
			}
		}
		#line default
	}
	#line default
	
	public override   void __hx_getFields(global::haxe.root.Array baseArr){
		unchecked {
			baseArr.push("bestValSq");
			baseArr.push("bestTarget");
			{
				base.__hx_getFields(baseArr);
			}
		}
		#line default
	}
	#line default
	
} // end class NearestTargetChooser
