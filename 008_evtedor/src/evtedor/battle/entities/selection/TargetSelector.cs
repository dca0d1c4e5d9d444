/*
 * Finds a target by pairing a candidate source with an ITargetChooser. select resets the chooser
 * and asks searchTargetsInRange to query around the chooser's search place. Through a callback, it
 * feeds the chooser each candidate that is alive, in range, not in smoke and admitted by check,
 * then returns the chooser's pick. The base searchTargetsInRange queries nothing, so the base
 * class returns the chooser's result with no candidates added; UnitSelector and DefendersSelector
 * supply the queries. isValid applies the same tests to a single target.
 */
namespace evtedor.battle.entities.selection;
using System;
using haxe.lang;
public  class TargetSelector : global::haxe.lang.HxObject, global::evtedor.battle.entities.selection.ITargetSelector {
	public     TargetSelector(global::haxe.lang.EmptyObject empty){
		unchecked {
		}
	}
	#line default
	public     TargetSelector(global::evtedor.battle.entities.selection.ITargetChooser targetChooser, int minRange, int maxRange){
		unchecked {
			global::evtedor.battle.entities.selection.TargetSelector.__hx_ctor_evtedor_battle_entities_selection_TargetSelector(this, targetChooser, minRange, maxRange);
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// Stores the chooser and the bounds; the chooser is shared with the callback select creates.
	/// </summary>
	protected static     void __hx_ctor_evtedor_battle_entities_selection_TargetSelector(global::evtedor.battle.entities.selection.TargetSelector self, global::evtedor.battle.entities.selection.ITargetChooser targetChooser, int minRange, int maxRange){
		unchecked {
			self.chooser = targetChooser;
			self.minRange = minRange;
			self.maxRange = maxRange;
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// Subclasses override this to run the spatial query, passing each found entity to cb.
	/// </summary>
	public     virtual   void searchTargetsInRange(global::evtedor.battle.entities.IPlace place, int searchRange, global::haxe.lang.Function cb){
	}
	#line default
	
	/// <summary>
	/// minRange and maxRange are compared with the value from pointDistSq, inclusive at both ends.
	/// </summary>
	public     int maxRange;
	
	public     int minRange;
	
	public     global::evtedor.battle.entities.selection.ITargetChooser chooser;
	
	public     virtual   global::evtedor.battle.entities.IBattleMember select(){
		unchecked {
			global::evtedor.battle.entities.selection.TargetSelector _gthis = this;
			// Reset comes first so the range read on the next line is the chooser's starting value
			// and earlier candidates are cleared.
			this.chooser.reset();
			// searchPlace and searchRange are read by runtime field lookup on the chooser.
			this.searchTargetsInRange(((global::evtedor.battle.entities.IPlace) (global::haxe.lang.Runtime.getField(this.chooser, "searchPlace", 685829183, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(this.chooser, "searchRange", 1215470901, true)) ), ((global::haxe.lang.Function) (new global::evtedor.battle.entities.selection.TargetSelector_select_56__Fun(_gthis)) ));
			// Returns whatever the chooser settled on, possibly null.
			return this.chooser.choose();
		}
		#line default
	}
	#line default
	
	public     virtual   bool isValid(global::evtedor.battle.entities.IBattleMember target){
		unchecked {
			bool define = default(bool);
			// A target with zero or negative health fails before any distance work.
			if (( ((int) (global::haxe.lang.Runtime.getField_f(target, "health", 2097555612, true)) ) > 0 )) {
				object p = global::haxe.lang.Runtime.getField(this.chooser, "searchPlace", 685829183, true);
				int pathFindingDist = target.pointDistSq(((int) (global::haxe.lang.Runtime.getField_f(p, "posX", 1247577156, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(p, "posY", 1247577157, true)) ));
				// With minRange 0 and maxRange 11664, a distance of 2500 passes; with minRange
				// 3000 it fails.
				define =  ( ( pathFindingDist <= this.maxRange ) && ( pathFindingDist >= this.minRange ) );
			}
			else {
				define = false;
			}
			if (define) {
				// A target that is not ISmokable goes straight to the chooser's check, while a
				// smokable one goes only when it is not in smoke.
				if (( ! (( target is global::evtedor.battle.components.ISmokable ) ) )) {
					return this.chooser.check(target);
				}
				if (( ! (((global::evtedor.battle.components.ISmokable) (target) ).get_inSmoke()) )) {
					return this.chooser.check(target);
				}
				return false;
			}
			return false;
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// Numeric setter for the range bounds, truncated from double.
	/// </summary>
	public override   double __hx_setField_f(string field, int hash, double @value, bool handleProperties){
		unchecked {
			switch (hash) {
				case 238876793:
				{
					this.maxRange = ((int) (@value) );
					return @value;
				}
				
				
				case 1532433099:
				{
					this.minRange = ((int) (@value) );
					return @value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
				
			}
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// The object setter also accepts chooser; a value of the wrong type fails the cast.
	/// </summary>
	public override   object __hx_setField(string field, int hash, object @value, bool handleProperties){
		unchecked {
			switch (hash) {
				case 238876793:
				{
					this.maxRange = global::haxe.lang.Runtime.toInt(@value);
					return @value;
				}
				
				
				case 1532433099:
				{
					this.minRange = global::haxe.lang.Runtime.toInt(@value);
					return @value;
				}
				
				
				case 1562059195:
				{
					this.chooser = ((global::evtedor.battle.entities.selection.ITargetChooser) (@value) );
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
				case 1312692402:
				{
					return new global::haxe.lang.Closure(((global::haxe.lang.IHxObject) (this) ), ((string) ("isValid") ), 1312692402);
				}
				
				
				case 1781734140:
				{
					return new global::haxe.lang.Closure(((global::haxe.lang.IHxObject) (this) ), ((string) ("select") ), 1781734140);
				}
				
				
				case 902786366:
				{
					return new global::haxe.lang.Closure(((global::haxe.lang.IHxObject) (this) ), ((string) ("searchTargetsInRange") ), 902786366);
				}
				
				
				case 238876793:
				{
					return ((object) (this.maxRange) );
				}
				
				
				case 1532433099:
				{
					return ((object) (this.minRange) );
				}
				
				
				case 1562059195:
				{
					return ((object) (this.chooser) );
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
			switch (hash) {
				case 238876793:
				{
					return ((double) (this.maxRange) );
				}
				
				
				case 1532433099:
				{
					return ((double) (this.minRange) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// isValid and select return results, while searchTargetsInRange converts its range with
	/// Runtime.toInt and returns null.
	/// </summary>
	public override   object __hx_invokeField(string field, int hash, object[] dynargs){
		unchecked {
			switch (hash) {
				case 1312692402:
				{
					return this.isValid(((global::evtedor.battle.entities.IBattleMember) (dynargs[0]) ));
				}
				
				
				case 1781734140:
				{
					return ((object) (this.select()) );
				}
				
				
				case 902786366:
				{
					this.searchTargetsInRange(((global::evtedor.battle.entities.IPlace) (dynargs[0]) ), global::haxe.lang.Runtime.toInt(dynargs[1]), ((global::haxe.lang.Function) (dynargs[2]) ));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			return default(object);
		}
		#line default
	}
	#line default
	
	public override   void __hx_getFields(global::haxe.root.Array baseArr){
		unchecked {
			baseArr.push("maxRange");
			baseArr.push("minRange");
			baseArr.push("chooser");
			{
				base.__hx_getFields(baseArr);
			}
		}
		#line default
	}
	#line default
	
} // end class TargetSelector
