/*
 * Selects targets on the defending side. Range, smoke and chooser logic are kept from
 * TargetSelector; only the source of candidates changes. The search place is queried in both
 * State.instance.objects and State.instance.defenders, with the callback built by
 * TargetSelector.select, which filters each candidate and feeds valid ones to the chooser.
 */
namespace evtedor.battle.entities.selection;
using haxe.lang;
public  class DefendersSelector : global::evtedor.battle.entities.selection.TargetSelector {
	public     DefendersSelector(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY){
		unchecked {
		}
	}
	#line default
	/// <summary>
	/// Delegates all setup to TargetSelector.
	/// </summary>
	public     DefendersSelector(global::evtedor.battle.entities.selection.ITargetChooser targetChooser, int minRange, int maxRange) : base(global::haxe.lang.EmptyObject.EMPTY){
		unchecked {
			global::evtedor.battle.entities.selection.DefendersSelector.__hx_ctor_evtedor_battle_entities_selection_DefendersSelector(this, targetChooser, minRange, maxRange);
		}
		#line default
	}
	#line default
	
	protected static     new void __hx_ctor_evtedor_battle_entities_selection_DefendersSelector(global::evtedor.battle.entities.selection.DefendersSelector self, global::evtedor.battle.entities.selection.ITargetChooser targetChooser, int minRange, int maxRange){
		unchecked {
			global::evtedor.battle.entities.selection.TargetSelector.__hx_ctor_evtedor_battle_entities_selection_TargetSelector(self, targetChooser, minRange, maxRange);
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// Called by select with the chooser's search place, its reset searchRange and the filtering
	/// callback.
	/// </summary>
	public override   void searchTargetsInRange(global::evtedor.battle.entities.IPlace place, int searchRange, global::haxe.lang.Function cb){
		unchecked {
			// Both queries use the same centre, radius and callback, so the chooser sees
			// candidates from both pools in one pass. The last argument is left unset.
			global::evtedor.battle.State.instance.objects.query(((int) (global::haxe.lang.Runtime.getField_f(place, "posX", 1247577156, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(place, "posY", 1247577157, true)) ), searchRange, cb, default(global::haxe.lang.Function));
			global::evtedor.battle.State.instance.defenders.query(((int) (global::haxe.lang.Runtime.getField_f(place, "posX", 1247577156, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(place, "posY", 1247577157, true)) ), searchRange, cb, default(global::haxe.lang.Function));
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// Only searchTargetsInRange is resolved here; every other hash falls through to
	/// TargetSelector.
	/// </summary>
	public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
		unchecked {
			int fieldHash = hash;
			if (( fieldHash == 902786366 )) {
				return new global::haxe.lang.Closure(((global::haxe.lang.IHxObject) (this) ), ((string) ("searchTargetsInRange") ), 902786366);
			}
			else {
				return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
			}
		}
		#line default
	}
	#line default
	
} // end class DefendersSelector
