/*
 * Picks a random target among stunned defenders, weighted by each target's weight. check admits
 * only defenders that are in stun and are not Mine objects. addTarget records each admitted member
 * with its weight, and choose draws one of them using the battle's shared random state. reset must
 * run before a search so the list starts empty; it also restores the base search range.
 */
namespace evtedor.battle.entities.selection;
using System;
using haxe.lang;
public  class StunRemovingChooser : global::evtedor.battle.entities.selection.TargetChooser {
	public     StunRemovingChooser(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY){
		unchecked {
		}
	}
	#line default
	public     StunRemovingChooser(global::evtedor.battle.entities.IPlace searchPlace, int searchRange) : base(global::haxe.lang.EmptyObject.EMPTY){
		unchecked {
			global::evtedor.battle.entities.selection.StunRemovingChooser.__hx_ctor_evtedor_battle_entities_selection_StunRemovingChooser(this, searchPlace, searchRange);
		}
		#line default
	}
	#line default
	
	protected static     new void __hx_ctor_evtedor_battle_entities_selection_StunRemovingChooser(global::evtedor.battle.entities.selection.StunRemovingChooser self, global::evtedor.battle.entities.IPlace searchPlace, int searchRange){
		unchecked {
			global::evtedor.battle.entities.selection.TargetChooser.__hx_ctor_evtedor_battle_entities_selection_TargetChooser(self, searchPlace, searchRange);
		}
		#line default
	}
	#line default
	
	public override   void reset(){
		unchecked {
			base.reset();
			// Each search gets a fresh list, because choose reads every row it holds.
			this.targets = new global::haxe.root.Array(new object[]{});
		}
		#line default
	}
	#line default
	
	public     global::haxe.root.Array targets;
	
	public override   bool check(global::evtedor.battle.entities.IBattleMember target){
		unchecked {
			if (target.get_defender()) {
				// A non-defender is rejected before its stun state is read.
				return  ( target.get_inStun() ) && ( ! (( target is global::evtedor.battle.entities.objects.Mine ) ) );
			}
			return false;
		}
		#line default
	}
	#line default
	
	public override   void addTarget(global::evtedor.battle.entities.IBattleMember target){
		unchecked {
			// Each row stores the member as an object field and the weight as a numeric field;
			// choose reads both back through runtime field lookup.
			object row = new global::haxe.lang.DynamicObject(new int[]{79028826}, new object[]{target}, new int[]{27685240}, new double[]{((double) (target.get_weight()) )});
			this.targets.push(row);
		}
		#line default
	}
	#line default
	
	public override   global::evtedor.battle.entities.IBattleMember choose(){
		unchecked {
			// The first pass sums the weights so the draw can be scaled to them.
			int totalWeight = 0;
			{
				object weightIterator = global::haxe.lang.Runtime.callField(this.targets, "iterator", 328878574, default(object[]));
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(weightIterator, "hasNext", 407283053, default(object[])))) {
					object t = global::haxe.lang.Runtime.callField(weightIterator, "next", 1224901875, default(object[]));
					totalWeight += ((int) (global::haxe.lang.Runtime.getField_f(t, "weight", 27685240, true)) );
				}
			}
			// With no candidates, or weights summing to zero, it returns null without advancing
			// the random state.
			if (( totalWeight == 0 )) {
				return default(global::evtedor.battle.entities.IBattleMember);
			}
			object selected = default(object);
			// Advances the shared State.instance.random, so every draw changes the values later
			// code sees. The mask keeps the value non-negative and the modulo keeps it below
			// 233280.
			global::evtedor.battle.State.instance.random = (( ( ( ( global::evtedor.battle.State.instance.random * 9301 ) + 49297 ) ) & 134217727 ) % 233280);
			// Scales the draw to the total weight; random 116640 with totalWeight 10 gives slot 5.
			int slot = ( ( global::evtedor.battle.State.instance.random * totalWeight ) / 233280 );
			int sum = 0;
			object targetIterator = global::haxe.lang.Runtime.callField(this.targets, "iterator", 328878574, default(object[]));
			while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(targetIterator, "hasNext", 407283053, default(object[])))) {
				object target = global::haxe.lang.Runtime.callField(targetIterator, "next", 1224901875, default(object[]));
				// selected ends as the last row whose cumulative start is at most slot. With
				// weights 3,5,2 and slot 5, row 1 starts at 0 and row 2 at 3, and row 3 starts at
				// 8 > 5, so row 2 is chosen.
				if (( sum > slot )) {
					break;
				}
				selected = target;
				sum += ((int) (global::haxe.lang.Runtime.getField_f(target, "weight", 27685240, true)) );
			}
			object result = selected;
			if (( result == default(object) )) {
				// Reached only when no row was selected; it throws a wrapped Haxe exception.
				throw global::haxe.lang.HaxeException.wrap("Не удалось получить весовой рандом, проверьте валидность передаваемых данных");
			}
			// Returns the member stored in the chosen row.
			return ((global::evtedor.battle.entities.IBattleMember) (global::haxe.lang.Runtime.getField(( (object) (selected) ), "member", 79028826, true)) );
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// Reflective setter for targets.
	/// </summary>
	public override   object __hx_setField(string field, int hash, object @value, bool handleProperties){
		unchecked {
			int fieldHash = hash;
			if (( fieldHash == 141030402 )) {
				this.targets = ((global::haxe.root.Array) (@value) );
				return @value;
			}
			else {
				return base.__hx_setField(field, hash, @value, handleProperties);
			}
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// Methods come back as bound Closure objects.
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
				
				
				case 1169594568:
				{
					return new global::haxe.lang.Closure(((global::haxe.lang.IHxObject) (this) ), ((string) ("check") ), 1169594568);
				}
				
				
				case 1724402127:
				{
					return new global::haxe.lang.Closure(((global::haxe.lang.IHxObject) (this) ), ((string) ("reset") ), 1724402127);
				}
				
				
				case 141030402:
				{
					return ((object) (this.targets) );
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
	
	/// <summary>
	/// Adds targets ahead of the base class fields.
	/// </summary>
	public override   void __hx_getFields(global::haxe.root.Array baseArr){
		unchecked {
			baseArr.push("targets");
			{
				base.__hx_getFields(baseArr);
			}
		}
		#line default
	}
	#line default
	
} // end class StunRemovingChooser
