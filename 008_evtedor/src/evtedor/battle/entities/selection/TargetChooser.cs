/*
 * Base for the target choosers used by TargetSelector. It holds the search place and a search
 * range that subclasses may narrow during a search, and keeps the starting range so reset can
 * restore it. A search runs reset, then add for each candidate, then choose; add calls check and
 * passes only admitted candidates to addTarget. The defaults admit everything, ignore additions
 * and choose null. createByDef picks a concrete chooser from a map object definition.
 */
namespace evtedor.battle.entities.selection;
using System;
using haxe.lang;
public  class TargetChooser : global::haxe.lang.HxObject, global::evtedor.battle.entities.selection.ITargetChooser {
	public     TargetChooser(global::haxe.lang.EmptyObject empty){
		unchecked {
		}
	}
	#line default
	public     TargetChooser(global::evtedor.battle.entities.IPlace searchPlace, int searchRange){
		unchecked {
			global::evtedor.battle.entities.selection.TargetChooser.__hx_ctor_evtedor_battle_entities_selection_TargetChooser(this, searchPlace, searchRange);
		}
		#line default
	}
	#line default
	
	protected static     void __hx_ctor_evtedor_battle_entities_selection_TargetChooser(global::evtedor.battle.entities.selection.TargetChooser self, global::evtedor.battle.entities.IPlace searchPlace, int searchRange){
		unchecked {
			self.searchPlace = searchPlace;
			// Both fields start equal; searchRange may shrink during a search, and reset copies
			// initialSearchRange back.
			self.searchRange = self.initialSearchRange = searchRange;
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// The range restored by reset; nothing in this class changes it after construction.
	/// </summary>
	public     int initialSearchRange;
	
	/// <summary>
	/// Centre of the search; selectors read its posX and posY by runtime field lookup.
	/// </summary>
	public     global::evtedor.battle.entities.IPlace searchPlace;
	
	public     int searchRange;
	
	/// <summary>
	/// Builds the chooser a map object uses, measuring from place.
	/// </summary>
	public static     global::evtedor.battle.entities.selection.ITargetChooser createByDef(global::evtedor.battle.entities.IPlace place, global::evtedor.battle.MapObjectDef def){
		unchecked {
			// The range is widened by 8 and squared, so the chooser works in squared distance;
			// rangeMax 100 gives 108 * 108 = 11664.
			int dist = ( def.rangeMax + 8 );
			int distSq = ( dist * dist );
			// A positive targetThreshold selects ThresholdTargetChooser with that threshold; zero
			// or negative falls back to NearestTargetChooser.
			if (( def.targetThreshold > 0 )) {
				return new global::evtedor.battle.entities.selection.ThresholdTargetChooser(place, distSq, def.targetThreshold);
			}
			return new global::evtedor.battle.entities.selection.NearestTargetChooser(place, distSq);
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// Subclasses call this first and then reset their own state.
	/// </summary>
	public     virtual   void reset(){
		unchecked {
			this.searchRange = this.initialSearchRange;
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// The default admits any target; subclasses narrow it.
	/// </summary>
	public     virtual   bool check(global::evtedor.battle.entities.IBattleMember target){
		unchecked {
			return true;
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// The default does nothing, so this base class records no candidate.
	/// </summary>
	public     virtual   void addTarget(global::evtedor.battle.entities.IBattleMember target){
	}
	#line default
	
	/// <summary>
	/// Candidates that come through TargetSelector's callback pass check twice, because the
	/// callback also calls check before add.
	/// </summary>
	public     void add(global::evtedor.battle.entities.IBattleMember target){
		unchecked {
			if (( ! (this.check(target)) )) {
				return;
			}
			this.addTarget(target);
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// The default returns null, the same result a search with no candidates gives.
	/// </summary>
	public     virtual   global::evtedor.battle.entities.IBattleMember choose(){
		unchecked {
			return default(global::evtedor.battle.entities.IBattleMember);
		}
		#line default
	}
	#line default
	
	/// <summary>
	/// Numeric setter for the two range fields, truncated from double.
	/// </summary>
	public override   double __hx_setField_f(string field, int hash, double @value, bool handleProperties){
		unchecked {
			switch (hash) {
				case 888449809:
				{
					this.initialSearchRange = ((int) (@value) );
					return @value;
				}
				
				
				case 1215470901:
				{
					this.searchRange = ((int) (@value) );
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
	/// The object setter also accepts searchPlace; a value of the wrong type fails the cast.
	/// </summary>
	public override   object __hx_setField(string field, int hash, object @value, bool handleProperties){
		unchecked {
			switch (hash) {
				case 888449809:
				{
					this.initialSearchRange = global::haxe.lang.Runtime.toInt(@value);
					return @value;
				}
				
				
				case 1215470901:
				{
					this.searchRange = global::haxe.lang.Runtime.toInt(@value);
					return @value;
				}
				
				
				case 685829183:
				{
					this.searchPlace = ((global::evtedor.battle.entities.IPlace) (@value) );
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
				
				
				case 4846113:
				{
					return new global::haxe.lang.Closure(((global::haxe.lang.IHxObject) (this) ), ((string) ("add") ), 4846113);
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
				
				
				case 888449809:
				{
					return ((object) (this.initialSearchRange) );
				}
				
				
				case 1215470901:
				{
					return ((object) (this.searchRange) );
				}
				
				
				case 685829183:
				{
					return ((object) (this.searchPlace) );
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
				case 888449809:
				{
					return ((double) (this.initialSearchRange) );
				}
				
				
				case 1215470901:
				{
					return ((double) (this.searchRange) );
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
	/// choose and check return their results, while add, addTarget and reset return null.
	/// </summary>
	public override   object __hx_invokeField(string field, int hash, object[] dynargs){
		unchecked {
			switch (hash) {
				case 1085561559:
				{
					return ((object) (this.choose()) );
				}
				
				
				case 4846113:
				{
					this.add(((global::evtedor.battle.entities.IBattleMember) (dynargs[0]) ));
					break;
				}
				
				
				case 1058089042:
				{
					this.addTarget(((global::evtedor.battle.entities.IBattleMember) (dynargs[0]) ));
					break;
				}
				
				
				case 1169594568:
				{
					return this.check(((global::evtedor.battle.entities.IBattleMember) (dynargs[0]) ));
				}
				
				
				case 1724402127:
				{
					this.reset();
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
	
	/// <summary>
	/// Adds the three fields ahead of the base class fields.
	/// </summary>
	public override   void __hx_getFields(global::haxe.root.Array baseArr){
		unchecked {
			baseArr.push("searchRange");
			baseArr.push("searchPlace");
			baseArr.push("initialSearchRange");
			{
				base.__hx_getFields(baseArr);
			}
		}
		#line default
	}
	#line default
	
} // end class TargetChooser
