/*
 * Tracks two per-key integer tables, newItems and upgradedItems, each held in a
 * DispatchingDictionary built from a raw dynamic object. The constructor reads both fields without
 * checking that they exist. Dispatch later applies changes addressed by a path stack: a lone
 * segment replaces a whole table and raises its event, while deeper segments are forwarded into
 * the existing table. Eight small function classes supply identity key mappers and Runtime.toInt
 * value mappers, one pair per table for the constructor and one pair per table for Dispatch, each
 * cached in a static slot.
 */
using lanvetor.rambo.vector;
using System;
using Array = System.Array;
using haxe.root;
using System.Collections.Generic;
using lanvetor.rambo.gameData;

namespace lanvetor.rambo.gameData{
	/// <summary>
	/// Root of its own dispatch handling; unlike MineMapCell, it has no base class to consult
	/// first.
	/// </summary>
	public class MineUpgrades : global::lanvetor.rambo.gameData.IDispatcher {
		
		
		/// <summary>
		/// Neither field has a presence check, so each dictionary is built from whatever getField
		/// returns for its name.
		/// </summary>
		public    MineUpgrades(object value){
			unchecked {
				#line 12 "MineUpgrades.hx"
				// Mapper instances are created on first use and then shared through the static
				// __hx_current slots.
				if (( MineUpgrades_new_711__Fun_2.__hx_current == null )) {
					MineUpgrades_new_711__Fun_2.__hx_current = new MineUpgrades_new_711__Fun_2();
				}
				if (( MineUpgrades_new_711__Fun_1.__hx_current == null )) {
					MineUpgrades_new_711__Fun_1.__hx_current = new MineUpgrades_new_711__Fun_1();
				}
				// newItems keeps its keys as strings and converts its values with Runtime.toInt.
				this._newItems = new global::lanvetor.DispatchingDictionary<string, int, int?>(new global::System.Func<string, string>(MineUpgrades_new_711__Fun_2.__hx_current.Delegate), new global::System.Func<object, int>(MineUpgrades_new_711__Fun_1.__hx_current.Delegate), ((object) (haxe.lang.Runtime.getField(value, "newItems", 1700196224, true)) ));
				#line 13 "MineUpgrades.hx"
				if (( MineUpgrades_new_711__Fun_0.__hx_current == null )) {
					MineUpgrades_new_711__Fun_0.__hx_current = new MineUpgrades_new_711__Fun_0();
				}
				if (( MineUpgrades_new_711__Fun.__hx_current == null )) {
					MineUpgrades_new_711__Fun.__hx_current = new MineUpgrades_new_711__Fun();
				}
				// upgradedItems is built the same way but with its own pair of mapper classes.
				this._upgradedItems = new global::lanvetor.DispatchingDictionary<string, int, int?>(new global::System.Func<string, string>(MineUpgrades_new_711__Fun_0.__hx_current.Delegate), new global::System.Func<object, int>(MineUpgrades_new_711__Fun.__hx_current.Delegate), ((object) (haxe.lang.Runtime.getField(value, "upgradedItems", 493830808, true)) ));
			}
			#line 12 "MineUpgrades.hx"
		}
		
		
		/// <summary>
		/// Raised with the new table after a whole-table replacement of upgradedItems.
		/// </summary>
		public event System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> upgradedItemsChanged;
		
		
		/// <summary>
		/// Raised after newItems is replaced whole; changes forwarded into the table do not raise
		/// it.
		/// </summary>
		public event System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>> newItemsChanged;
		
		
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _newItems;
		
		protected global::lanvetor.DispatchingDictionary<string, int, int?> _upgradedItems;
		
		private static global::System.Collections.Generic.Dictionary<string, int> __hx__dynamics;
		
		public global::lanvetor.DispatchingDictionary<string, int, int?> upgradedItems {
			get {
				return this._get_upgradedItems();
			}
		}
		
		
		public global::lanvetor.DispatchingDictionary<string, int, int?> newItems {
			get {
				return this._get_newItems();
			}
		}
		
		
		protected   global::lanvetor.DispatchingDictionary<string, int, int?> _get_newItems(){
			unchecked {
				#line 22 "MineUpgrades.hx"
				#line 22 "MineUpgrades.hx"
				return this._newItems;
			}
			#line 22 "MineUpgrades.hx"
		}
		
		
		protected   global::lanvetor.DispatchingDictionary<string, int, int?> _get_upgradedItems(){
			unchecked {
				#line 25 "MineUpgrades.hx"
				#line 25 "MineUpgrades.hx"
				return this._upgradedItems;
			}
			#line 25 "MineUpgrades.hx"
		}
		
		
		/// <summary>
		/// Pops the top segment to pick a field. It then either forwards the remaining segments
		/// into that field's table or, when none remain, rebuilds the table from value. Returns
		/// false and pushes the segment back when the name matches neither field. Example: a stack
		/// holding just newItems, with a raw table as value, rebuilds _newItems and raises
		/// newItemsChanged.
		/// </summary>
		public virtual   bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			unchecked {
				#line 29 "MineUpgrades.hx"
				string _g;
				#line 29 "MineUpgrades.hx"
				_g = path.Pop();
				#line 30 "MineUpgrades.hx"
				bool _g1;
				#line 30 "MineUpgrades.hx"
				#line 30 "MineUpgrades.hx"
				#line 30 "MineUpgrades.hx"
				// True when more segments lie beneath, so the change is addressed inside a table.
				_g1 = ( path.Count > 0 );
				#line 30 "MineUpgrades.hx"
				switch (_g) {
					case "newItems":
					{
						#line 32 "MineUpgrades.hx"
						if (_g1) {
							#line 33 "MineUpgrades.hx"
							// Forwarding goes through the property into the current table, and no
							// event is raised here, so newItemsChanged listeners see only whole
							// replacements.
							this.newItems.Dispatch(path, ((object) (value) ));
						}
						else {
							#line 32 "MineUpgrades.hx"
							if (( MineUpgrades_Dispatch_711__Fun_2.__hx_current == null )) {
								MineUpgrades_Dispatch_711__Fun_2.__hx_current = new MineUpgrades_Dispatch_711__Fun_2();
							}
							if (( MineUpgrades_Dispatch_711__Fun_1.__hx_current == null )) {
								MineUpgrades_Dispatch_711__Fun_1.__hx_current = new MineUpgrades_Dispatch_711__Fun_1();
							}
							// There is no null test: any value, null included, becomes the raw
							// source of a fresh dictionary, so this branch never leaves the field
							// null.
							this._newItems = new global::lanvetor.DispatchingDictionary<string, int, int?>(new global::System.Func<string, string>(MineUpgrades_Dispatch_711__Fun_2.__hx_current.Delegate), new global::System.Func<object, int>(MineUpgrades_Dispatch_711__Fun_1.__hx_current.Delegate), ((object) (value) ));
							#line 34 "MineUpgrades.hx"
							#line 34 "MineUpgrades.hx"
							// The event fires only after the field holds the new table.
							if (( this.newItemsChanged != default(global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>>) )) {
								#line 35 "MineUpgrades.hx"
								this.newItemsChanged(this._newItems);
							}
						}
						#line 37 "MineUpgrades.hx"
						break;
					}
					
					
					case "upgradedItems":
					{
						#line 39 "MineUpgrades.hx"
						if (_g1) {
							#line 40 "MineUpgrades.hx"
							// The same forwarding rule as newItems, applied to the upgraded table.
							this.upgradedItems.Dispatch(path, ((object) (value) ));
						}
						else {
							#line 39 "MineUpgrades.hx"
							if (( MineUpgrades_Dispatch_711__Fun_0.__hx_current == null )) {
								MineUpgrades_Dispatch_711__Fun_0.__hx_current = new MineUpgrades_Dispatch_711__Fun_0();
							}
							if (( MineUpgrades_Dispatch_711__Fun.__hx_current == null )) {
								MineUpgrades_Dispatch_711__Fun.__hx_current = new MineUpgrades_Dispatch_711__Fun();
							}
							// Rebuilt with the Dispatch-only mapper pair for upgradedItems; as
							// with newItems, a null value is still passed on as source data.
							this._upgradedItems = new global::lanvetor.DispatchingDictionary<string, int, int?>(new global::System.Func<string, string>(MineUpgrades_Dispatch_711__Fun_0.__hx_current.Delegate), new global::System.Func<object, int>(MineUpgrades_Dispatch_711__Fun.__hx_current.Delegate), ((object) (value) ));
							#line 41 "MineUpgrades.hx"
							#line 41 "MineUpgrades.hx"
							if (( this.upgradedItemsChanged != default(global::System.Action<global::lanvetor.DispatchingDictionary<string, int, int?>>) )) {
								#line 42 "MineUpgrades.hx"
								this.upgradedItemsChanged(this._upgradedItems);
							}
						}
						#line 44 "MineUpgrades.hx"
						break;
					}
					
					
					default:
					{
						#line 47 "MineUpgrades.hx"
						// Pushing the segment back means a caller that gets false sees the same
						// stack it passed in.
						path.Push(_g);
						#line 47 "MineUpgrades.hx"
						#line 47 "MineUpgrades.hx"
						return false;
					}
					
				}
				#line 50 "MineUpgrades.hx"
				#line 50 "MineUpgrades.hx"
				// Reached after either known field was handled, whether by forwarding or by
				// replacement.
				return true;
			}
			#line 29 "MineUpgrades.hx"
		}
		
		
	}
}


namespace lanvetor.rambo.gameData{
	/// <summary>
	/// Identity key mapper for newItems tables rebuilt in Dispatch.
	/// </summary>
	public class MineUpgrades_Dispatch_711__Fun_2 : haxe.lang.Function {
		
		public    MineUpgrades_Dispatch_711__Fun_2()
			    : base(1, 0){
		}
		
		
		public static   MineUpgrades_Dispatch_711__Fun_2 __hx_current;
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			// An undefined dynamic slot means the key came in the numeric slot; either way the
			// result is converted with Runtime.toString.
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
	/// Value mapper for newItems tables rebuilt in Dispatch; unlike the key mappers, it overrides
	/// the double-returning entry point.
	/// </summary>
	public class MineUpgrades_Dispatch_711__Fun_1 : haxe.lang.Function {
		
		public    MineUpgrades_Dispatch_711__Fun_1()
			    : base(1, 1){
		}
		
		
		public static   MineUpgrades_Dispatch_711__Fun_1 __hx_current;
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
			// The int from Delegate widens to double on return.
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
	/// Identity key mapper for upgradedItems tables rebuilt in Dispatch.
	/// </summary>
	public class MineUpgrades_Dispatch_711__Fun_0 : haxe.lang.Function {
		
		public    MineUpgrades_Dispatch_711__Fun_0()
			    : base(1, 0){
		}
		
		
		public static   MineUpgrades_Dispatch_711__Fun_0 __hx_current;
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			string k1 = (( __fn_dyn1 == ((object) (haxe.lang.Runtime.undefined) )) ? (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k1);
		}
		
		
		public   string Delegate(string k1){
			return k1;
		}
		
	}
}


namespace lanvetor.rambo.gameData{
	/// <summary>
	/// Int value mapper for upgradedItems tables rebuilt in Dispatch.
	/// </summary>
	public class MineUpgrades_Dispatch_711__Fun : haxe.lang.Function {
		
		public    MineUpgrades_Dispatch_711__Fun()
			    : base(1, 1){
		}
		
		
		public static   MineUpgrades_Dispatch_711__Fun __hx_current;
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
			object v1 = (( __fn_dyn1 == ((object) (haxe.lang.Runtime.undefined) )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return this.Delegate(v1);
		}
		
		
		public   int Delegate(object v1){
			return ((int) (global::haxe.lang.Runtime.toInt(v1)) );
		}
		
	}
}


namespace lanvetor.rambo.gameData{
	/// <summary>
	/// Identity key mapper for newItems in the constructor.
	/// </summary>
	public class MineUpgrades_new_711__Fun_2 : haxe.lang.Function {
		
		public    MineUpgrades_new_711__Fun_2()
			    : base(1, 0){
		}
		
		
		public static   MineUpgrades_new_711__Fun_2 __hx_current;
		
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
	/// Int value mapper for newItems in the constructor.
	/// </summary>
	public class MineUpgrades_new_711__Fun_1 : haxe.lang.Function {
		
		public    MineUpgrades_new_711__Fun_1()
			    : base(1, 1){
		}
		
		
		public static   MineUpgrades_new_711__Fun_1 __hx_current;
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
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
	/// Identity key mapper for upgradedItems in the constructor.
	/// </summary>
	public class MineUpgrades_new_711__Fun_0 : haxe.lang.Function {
		
		public    MineUpgrades_new_711__Fun_0()
			    : base(1, 0){
		}
		
		
		public static   MineUpgrades_new_711__Fun_0 __hx_current;
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			string k1 = (( __fn_dyn1 == ((object) (haxe.lang.Runtime.undefined) )) ? (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k1);
		}
		
		
		public   string Delegate(string k1){
			return k1;
		}
		
	}
}


namespace lanvetor.rambo.gameData{
	/// <summary>
	/// Int value mapper for upgradedItems in the constructor.
	/// </summary>
	public class MineUpgrades_new_711__Fun : haxe.lang.Function {
		
		public    MineUpgrades_new_711__Fun()
			    : base(1, 1){
		}
		
		
		public static   MineUpgrades_new_711__Fun __hx_current;
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
			object v1 = (( __fn_dyn1 == ((object) (haxe.lang.Runtime.undefined) )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return this.Delegate(v1);
		}
		
		
		public   int Delegate(object v1){
			return ((int) (global::haxe.lang.Runtime.toInt(v1)) );
		}
		
	}
}
