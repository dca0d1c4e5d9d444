/*
 * Holds a mine cell's state on top of GlobalMapCell: an optional per-key bonus dictionary and an
 * optional level, both read from a raw dynamic object. The constructor fills only the fields
 * present in that object and leaves the rest null. Dispatch applies a change addressed by a stack
 * of path segments. It first offers the change to the base class, then either replaces a field
 * whole and raises its change event, or forwards deeper segments into the bonus dictionary. The
 * four small function classes supply the key and value mappers that each new dictionary is built
 * with.
 */
using lanvetor.rambo.vector;
using System;
using Array = System.Array;
using haxe.root;
using System.Collections.Generic;
using lanvetor.rambo.gameData;

namespace lanvetor.rambo.gameData{
	public class MineMapCell : global::lanvetor.rambo.gameData.GlobalMapCell, global::lanvetor.rambo.gameData.IDispatcher {
		
		
		/// <summary>
		/// Fields missing from value stay null, so accumulatedBonus and mineLevel can both read as
		/// null after construction.
		/// </summary>
		public    MineMapCell(object value)
			    : base(value){
			unchecked {
				#line 13 "MineMapCell.hx"
				if (global::haxe.root.Reflect.hasField(value, ((string) ("accumulatedBonus") ))) {
					#line 14 "MineMapCell.hx"
					// Each mapper is created once and kept in its class's static __hx_current
					// slot, so later cells reuse the same instances.
					if (( MineMapCell_new_711__Fun_0.__hx_current == null )) {
						MineMapCell_new_711__Fun_0.__hx_current = new MineMapCell_new_711__Fun_0();
					}
					if (( MineMapCell_new_711__Fun.__hx_current == null )) {
						MineMapCell_new_711__Fun.__hx_current = new MineMapCell_new_711__Fun();
					}
					// Keys pass through unchanged and each raw value is turned into an int by
					// Runtime.toInt; the raw accumulatedBonus field is handed to the dictionary as
					// its source data.
					this._accumulatedBonus = new global::lanvetor.DispatchingDictionary<string, int, int?>(new global::System.Func<string, string>(MineMapCell_new_711__Fun_0.__hx_current.Delegate), new global::System.Func<object, int>(MineMapCell_new_711__Fun.__hx_current.Delegate), ((object) (haxe.lang.Runtime.getField(value, "accumulatedBonus", 1245937341, true)) ));
				}
				#line 16 "MineMapCell.hx"
				if (global::haxe.root.Reflect.hasField(value, ((string) ("mineLevel") ))) {
					#line 17 "MineMapCell.hx"
					// The raw field is converted with Runtime.toInt and stored as a nullable int.
					this._mineLevel = ((int?) (global::haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "mineLevel", 206537201, true))) );
				}
				#line 19 "MineMapCell.hx"
				#line 19 "MineMapCell.hx"
				return;
			}
			#line 13 "MineMapCell.hx"
		}
		
		
		/// <summary>
		/// Raised after a leaf change to mineLevel with the stored value, null included.
		/// </summary>
		public event System.Action<int?> mineLevelChanged;
		
		
		/// <summary>
		/// Raised only when the whole dictionary is replaced or cleared, not when a deeper path is
		/// forwarded into it.
		/// </summary>
		public event System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> accumulatedBonusChanged;
		
		
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _accumulatedBonus;
		
		protected int? _mineLevel;
		
		private static global::System.Collections.Generic.Dictionary<string, int> __hx__dynamics;
		
		public global::lanvetor.DispatchingDictionary<string, int, int?> accumulatedBonus {
			get {
				return this._get_accumulatedBonus();
			}
		}
		
		
		public int? mineLevel {
			get {
				return this._get_mineLevel();
			}
		}
		
		
		protected   global::lanvetor.DispatchingDictionary<string, int, int?> _get_accumulatedBonus(){
			unchecked {
				#line 28 "MineMapCell.hx"
				#line 28 "MineMapCell.hx"
				return this._accumulatedBonus;
			}
			#line 28 "MineMapCell.hx"
		}
		
		
		protected   int? _get_mineLevel(){
			unchecked {
				#line 31 "MineMapCell.hx"
				#line 31 "MineMapCell.hx"
				return this._mineLevel;
			}
			#line 31 "MineMapCell.hx"
		}
		
		
		/// <summary>
		/// Applies one change: the top of path names the field at this level, and any segments
		/// beneath it address something inside that field. Returns true when the change was handled
		/// here or in the base class. Returns false, with the popped segment pushed back, when the
		/// name is not known.
		/// </summary>
		public override   bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			unchecked {
				#line 35 "MineMapCell.hx"
				// The base class gets first chance, so a name it handles never reaches the switch
				// below.
				if (base.Dispatch(path, value)) {
					#line 36 "MineMapCell.hx"
					#line 36 "MineMapCell.hx"
					return true;
				}
				#line 38 "MineMapCell.hx"
				string _g;
				#line 38 "MineMapCell.hx"
				_g = path.Pop();
				#line 39 "MineMapCell.hx"
				bool _g1;
				#line 39 "MineMapCell.hx"
				#line 39 "MineMapCell.hx"
				#line 39 "MineMapCell.hx"
				// True when segments remain under the popped one, meaning the change targets
				// something inside the field rather than the field itself.
				_g1 = ( path.Count > 0 );
				#line 39 "MineMapCell.hx"
				switch (_g) {
					case "accumulatedBonus":
					{
						#line 41 "MineMapCell.hx"
						if (_g1) {
							#line 42 "MineMapCell.hx"
							// Example: a stack with accumulatedBonus on top and one key k beneath;
							// after the pop only k remains, and the dictionary dispatches it. The
							// dictionary must already exist, and no accumulatedBonusChanged event
							// is raised on this path.
							this.accumulatedBonus.Dispatch(path, ((object) (value) ));
						}
						else {
							#line 41 "MineMapCell.hx"
							// A null value clears the dictionary; anything else rebuilds it from
							// scratch with the Dispatch mappers.
							if (( value != null )) {
								#line 41 "MineMapCell.hx"
								if (( MineMapCell_Dispatch_711__Fun_0.__hx_current == null )) {
									MineMapCell_Dispatch_711__Fun_0.__hx_current = new MineMapCell_Dispatch_711__Fun_0();
								}
								if (( MineMapCell_Dispatch_711__Fun.__hx_current == null )) {
									MineMapCell_Dispatch_711__Fun.__hx_current = new MineMapCell_Dispatch_711__Fun();
								}
								this._accumulatedBonus = new global::lanvetor.DispatchingDictionary<string, int, int?>(new global::System.Func<string, string>(MineMapCell_Dispatch_711__Fun_0.__hx_current.Delegate), new global::System.Func<object, int>(MineMapCell_Dispatch_711__Fun.__hx_current.Delegate), ((object) (value) ));
							}
							else {
								#line 41 "MineMapCell.hx"
								this._accumulatedBonus = null;
							}
							#line 41 "MineMapCell.hx"
							#line 43 "MineMapCell.hx"
							#line 43 "MineMapCell.hx"
							// Listeners receive the field after replacement, so a clear passes
							// null.
							if (( this.accumulatedBonusChanged != default(global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>>) )) {
								#line 44 "MineMapCell.hx"
								this.accumulatedBonusChanged(this._accumulatedBonus);
							}
						}
						#line 46 "MineMapCell.hx"
						break;
					}
					
					
					case "mineLevel":
					{
						#line 48 "MineMapCell.hx"
						if (_g1) {
							#line 49 "MineMapCell.hx"
							// mineLevel is a plain value with nothing inside it, so a deeper path
							// is rejected with an exception before the field is touched.
							throw new global::System.Exception("Invalid change dispatch: mineLevel");
						}
						#line 48 "MineMapCell.hx"
						#line 48 "MineMapCell.hx"
						// Example: value null stores null, and value 3 stores 3; the event then
						// reports the stored value.
						if (( value == default(object) )) {
							#line 48 "MineMapCell.hx"
							this._mineLevel = default(int?);
						}
						else {
							#line 48 "MineMapCell.hx"
							this._mineLevel = ((int?) (global::haxe.lang.Runtime.toInt(value)) );
						}
						#line 48 "MineMapCell.hx"
						#line 50 "MineMapCell.hx"
						#line 50 "MineMapCell.hx"
						if (( this.mineLevelChanged != default(global::System.Action<int?>) )) {
							#line 51 "MineMapCell.hx"
							this.mineLevelChanged(this._mineLevel);
						}
						#line 53 "MineMapCell.hx"
						break;
					}
					
					
					default:
					{
						#line 56 "MineMapCell.hx"
						// Puts the segment back, so the stack again holds what it held before this
						// method's pop.
						path.Push(_g);
						#line 56 "MineMapCell.hx"
						#line 56 "MineMapCell.hx"
						return false;
					}
					
				}
				#line 59 "MineMapCell.hx"
				#line 59 "MineMapCell.hx"
				return true;
			}
			#line 35 "MineMapCell.hx"
		}
		
		
	}
}


namespace lanvetor.rambo.gameData{
	/// <summary>
	/// Key mapper for dictionaries rebuilt in Dispatch: returns the key string unchanged.
	/// </summary>
	public class MineMapCell_Dispatch_711__Fun_0 : haxe.lang.Function {
		
		public    MineMapCell_Dispatch_711__Fun_0()
			    : base(1, 0){
		}
		
		
		public static   MineMapCell_Dispatch_711__Fun_0 __hx_current;
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			// When the dynamic slot holds the undefined marker, the key arrived in the numeric
			// slot and is turned into a string from there.
			string k = (( __fn_dyn1 == ((object) (haxe.lang.Runtime.undefined) )) ? (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k);
		}
		
		
		public   string Delegate(string k){
			return k;
		}
		
	}
}


namespace lanvetor.rambo.gameData{
	/// <summary>
	/// Value mapper for dictionaries rebuilt in Dispatch: converts a raw value to int.
	/// </summary>
	public class MineMapCell_Dispatch_711__Fun : haxe.lang.Function {
		
		public    MineMapCell_Dispatch_711__Fun()
			    : base(1, 1){
		}
		
		
		public static   MineMapCell_Dispatch_711__Fun __hx_current;
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
			// Uses the same slot choice as the key mapper; the int result leaves through the
			// double-typed entry point.
			object v = (( __fn_dyn1 == ((object) (haxe.lang.Runtime.undefined) )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return this.Delegate(v);
		}
		
		
		public   int Delegate(object v){
			return ((int) (global::haxe.lang.Runtime.toInt(v)) );
		}
		
	}
}


namespace lanvetor.rambo.gameData{
	/// <summary>
	/// Key mapper used by the constructor; it behaves the same as the Dispatch one.
	/// </summary>
	public class MineMapCell_new_711__Fun_0 : haxe.lang.Function {
		
		public    MineMapCell_new_711__Fun_0()
			    : base(1, 0){
		}
		
		
		public static   MineMapCell_new_711__Fun_0 __hx_current;
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			string k = (( __fn_dyn1 == ((object) (haxe.lang.Runtime.undefined) )) ? (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k);
		}
		
		
		public   string Delegate(string k){
			return k;
		}
		
	}
}


namespace lanvetor.rambo.gameData{
	/// <summary>
	/// Value mapper used by the constructor; converts a raw value to int with Runtime.toInt.
	/// </summary>
	public class MineMapCell_new_711__Fun : haxe.lang.Function {
		
		public    MineMapCell_new_711__Fun()
			    : base(1, 1){
		}
		
		
		public static   MineMapCell_new_711__Fun __hx_current;
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
			object v = (( __fn_dyn1 == ((object) (haxe.lang.Runtime.undefined) )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return this.Delegate(v);
		}
		
		
		public   int Delegate(object v){
			return ((int) (global::haxe.lang.Runtime.toInt(v)) );
		}
		
	}
}
