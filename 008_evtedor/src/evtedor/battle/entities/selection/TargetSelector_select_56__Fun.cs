/*
 * Per-candidate callback that TargetSelector.select hands to the spatial query. It takes one
 * entity and keeps it only if it is a battle member with health above zero, within
 * minRange..maxRange of the chooser's search place and not in smoke. Members the chooser's check
 * admits are passed to chooser.add. After every call it returns the chooser's current searchRange
 * as a double.
 */
namespace evtedor.battle.entities.selection;
using haxe.lang;
public  class TargetSelector_select_56__Fun : global::haxe.lang.Function {
	  /// <summary>
	  /// Declared with one argument.
	  /// </summary>
	  public     TargetSelector_select_56__Fun(global::evtedor.battle.entities.selection.TargetSelector _gthis) : base(((int) (1) ), ((int) (1) )){
		unchecked {
			this._gthis = _gthis;
		}
		#line default
	}
	#line default
	
	
	public     global::evtedor.battle.entities.selection.TargetSelector _gthis;
	
	public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
		unchecked {
			// The argument arrives as an object, or through the float slot when the object slot is
			// undefined; both paths cast to Entity.
			global::evtedor.battle.entities.Entity e = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (( (global::evtedor.battle.entities.Entity) (((object) (((double) (__fn_float1) ))) ) )) : (( (global::evtedor.battle.entities.Entity) (__fn_dyn1) )) );
			// Entities that are not battle members are skipped, but the range is still returned.
			if (( e is global::evtedor.battle.entities.IBattleMember )) {
				global::evtedor.battle.entities.IBattleMember t = ((global::evtedor.battle.entities.IBattleMember) (e) );
				bool define = default(bool);
				if (( ((int) (global::haxe.lang.Runtime.getField_f(t, "health", 2097555612, true)) ) > 0 )) {
					object p = global::haxe.lang.Runtime.getField(this._gthis.chooser, "searchPlace", 685829183, true);
					int pathFindingDist = t.pointDistSq(((int) (global::haxe.lang.Runtime.getField_f(p, "posX", 1247577156, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(p, "posY", 1247577157, true)) ));
					define =  ( ( pathFindingDist <= this._gthis.maxRange ) && ( pathFindingDist >= this._gthis.minRange ) );
				}
				else {
					define = false;
				}
				if (define) {
					if (( ( ! (( t is global::evtedor.battle.components.ISmokable ) ) ) || ( ! (((global::evtedor.battle.components.ISmokable) (t) ).get_inSmoke()) ) )) {
						// check runs here and again inside add before addTarget.
						if (this._gthis.chooser.check(t)) {
							this._gthis.chooser.add(t);
						}
					}
				}
			}
			// Read after each candidate, so a chooser that narrowed its range during add reports
			// the smaller value.
			return ((double) (((int) (global::haxe.lang.Runtime.getField_f(this._gthis.chooser, "searchRange", 1215470901, true)) )) );
		}
		#line default
	}
	#line default
	
} // end class TargetSelector_select_56__Fun
