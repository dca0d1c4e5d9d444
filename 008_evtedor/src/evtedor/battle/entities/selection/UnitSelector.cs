/*
 * Selects targets among attacking units by querying State.instance.attackers around the search
 * place. Filtering, range checks and the final choice come unchanged from TargetSelector.
 */
namespace evtedor.battle.entities.selection;
using haxe.lang;
public  class UnitSelector : global::evtedor.battle.entities.selection.TargetSelector {
	public     UnitSelector(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY){
		unchecked {
		}
	}
	#line default
	/// <summary>
	/// Delegates all setup to TargetSelector.
	/// </summary>
	public     UnitSelector(global::evtedor.battle.entities.selection.ITargetChooser targetChooser, int minRange, int maxRange) : base(global::haxe.lang.EmptyObject.EMPTY){
		unchecked {
			global::evtedor.battle.entities.selection.UnitSelector.__hx_ctor_evtedor_battle_entities_selection_UnitSelector(this, targetChooser, minRange, maxRange);
		}
		#line default
	}
	#line default
	
	protected static     new void __hx_ctor_evtedor_battle_entities_selection_UnitSelector(global::evtedor.battle.entities.selection.UnitSelector self, global::evtedor.battle.entities.selection.ITargetChooser targetChooser, int minRange, int maxRange){
		unchecked {
			global::evtedor.battle.entities.selection.TargetSelector.__hx_ctor_evtedor_battle_entities_selection_TargetSelector(self, targetChooser, minRange, maxRange);
		}
		#line default
	}
	#line default
	
	public override   void searchTargetsInRange(global::evtedor.battle.entities.IPlace place, int searchRange, global::haxe.lang.Function cb){
		unchecked {
			// A single query over attackers, with the chooser's search range as the radius and the
			// filtering callback from select; objects and defenders are not searched. The last
			// argument is left unset.
			global::evtedor.battle.State.instance.attackers.query(((int) (global::haxe.lang.Runtime.getField_f(place, "posX", 1247577156, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(place, "posY", 1247577157, true)) ), searchRange, cb, default(global::haxe.lang.Function));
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
	
} // end class UnitSelector
