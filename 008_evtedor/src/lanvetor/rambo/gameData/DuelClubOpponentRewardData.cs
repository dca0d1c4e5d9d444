/*
 * Adds a string-keyed dictionary of int scores, scoresBySource, to the opponent battle data. It is
 * read from the constructor's dynamic object and kept current through Dispatch. Dispatch first
 * offers the path to the base classes. If none matches and the top segment is scoresBySource, a
 * path ending there rebuilds the dictionary and raises scoresBySourceChanged. A longer path is
 * forwarded into the existing dictionary without raising the event. Unmatched segments are pushed
 * back and false is returned.
 */
using System;
using haxe.lang;

namespace lanvetor.rambo.gameData
{
	public class DuelClubOpponentRewardData:global::lanvetor.rambo.gameData.DuelClubOpponentBaseBattleData, global::lanvetor.rambo.gameData.IDispatcher{
		
		
		public DuelClubOpponentRewardData(object value):base(value){
			global::lanvetor.rambo.gameData.DuelClubOpponentRewardData_new_711__Fun_0 keyFun = global::lanvetor.rambo.gameData.DuelClubOpponentRewardData_new_711__Fun_0.__hx_current ?? (global::lanvetor.rambo.gameData.DuelClubOpponentRewardData_new_711__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.DuelClubOpponentRewardData_new_711__Fun_0());
			global::lanvetor.rambo.gameData.DuelClubOpponentRewardData_new_711__Fun valueFun = global::lanvetor.rambo.gameData.DuelClubOpponentRewardData_new_711__Fun.__hx_current ?? (global::lanvetor.rambo.gameData.DuelClubOpponentRewardData_new_711__Fun.__hx_current = new global::lanvetor.rambo.gameData.DuelClubOpponentRewardData_new_711__Fun());
			// Keys pass through unchanged as strings, while values go through Runtime.toInt, so a
			// dynamic value holding 15 is stored as the int 15.
			this._scoresBySource = new global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>>(new global::System.Func<string, string>(keyFun.Delegate), new global::System.Func<object, int>(valueFun.Delegate), global::haxe.lang.Runtime.getField(value, "scoresBySource", 1067020307, true));
		}
		
		
		protected global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>> _scoresBySource;
		
		/// <summary>
		/// Raised only when Dispatch replaces the whole dictionary, not when a change is forwarded
		/// into it.
		/// </summary>
		public event global::System.Action<global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>>> scoresBySourceChanged;
		
		public global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>> scoresBySource{
			get{
				return this._get_scoresBySource();
			}
		}
		
		
		protected global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>> _get_scoresBySource(){
			return this._scoresBySource;
		}
		
		
		/// <summary>
		/// Base dispatch runs first, so this class never sees a name that a base class handles.
		/// </summary>
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			if (base.Dispatch(path, value)) {
				return true;
			}
			
			string property = path.Pop();
			bool hasNext = path.Count > 0;
			string tmp = property;
			if (tmp != null) {
				if (tmp == "scoresBySource") {
					if (! hasNext) {
						global::lanvetor.rambo.gameData.DuelClubOpponentRewardData_Dispatch_711__Fun_0 keyFun = global::lanvetor.rambo.gameData.DuelClubOpponentRewardData_Dispatch_711__Fun_0.__hx_current ?? (global::lanvetor.rambo.gameData.DuelClubOpponentRewardData_Dispatch_711__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.DuelClubOpponentRewardData_Dispatch_711__Fun_0());
						global::lanvetor.rambo.gameData.DuelClubOpponentRewardData_Dispatch_711__Fun valueFun = global::lanvetor.rambo.gameData.DuelClubOpponentRewardData_Dispatch_711__Fun.__hx_current ?? (global::lanvetor.rambo.gameData.DuelClubOpponentRewardData_Dispatch_711__Fun.__hx_current = new global::lanvetor.rambo.gameData.DuelClubOpponentRewardData_Dispatch_711__Fun());
						// Rebuilt with the same identity-key and toInt-value conversions the
						// constructor uses.
						this._scoresBySource = new global::lanvetor.DispatchingDictionary<string, int, global::System.Nullable<int>>(new global::System.Func<string, string>(keyFun.Delegate), new global::System.Func<object, int>(valueFun.Delegate), value);
						if (this.scoresBySourceChanged != null) {
							this.scoresBySourceChanged(this._scoresBySource);
						}
						
					}
					 else {
						// Forwarded with the remaining stack. The branch returns true whatever the
						// nested call returns.
						this.scoresBySource.Dispatch(path, value);
					}
					
					return true;
				}
				
			}
			
			// Puts the segment back so the caller sees the stack as it was given.
			path.Push(property);
			return false;
		}
		
		
	}
}


namespace lanvetor.rambo.gameData{	
	/// <summary>
	/// Identity key function: keys are already strings and are returned as they are. The untyped
	/// entry point first turns a number in the float slot into a string.
	/// </summary>
	public class DuelClubOpponentRewardData_Dispatch_711__Fun_0 : global::haxe.lang.Function{
		public DuelClubOpponentRewardData_Dispatch_711__Fun_0():base(1, 0){
		}
		
		
		public static global::lanvetor.rambo.gameData.DuelClubOpponentRewardData_Dispatch_711__Fun_0 __hx_current;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			string k = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(((double) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1));
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k){
			return k;
		}
		
		
	}
}


namespace lanvetor.rambo.gameData{	
	/// <summary>
	/// Converts a score value to int with Runtime.toInt. The untyped entry point widens the result
	/// back to double for its return type.
	/// </summary>
	public class DuelClubOpponentRewardData_Dispatch_711__Fun : global::haxe.lang.Function{
		public DuelClubOpponentRewardData_Dispatch_711__Fun():base(1, 1){
		}
		
		
		public static global::lanvetor.rambo.gameData.DuelClubOpponentRewardData_Dispatch_711__Fun __hx_current;
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
			object v = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1);
			return global::haxe.lang.Runtime.toDouble(this.Delegate(v));
		}
		
		
		public int Delegate(object v){
			return ((int) (global::haxe.lang.Runtime.toInt(v)) );
		}
		
		
	}
}


namespace lanvetor.rambo.gameData{	
	/// <summary>
	/// Identity key function the constructor gives scoresBySource, matching the one Dispatch uses.
	/// </summary>
	public class DuelClubOpponentRewardData_new_711__Fun_0 : global::haxe.lang.Function{
		public DuelClubOpponentRewardData_new_711__Fun_0():base(1, 0){
		}
		
		
		public static global::lanvetor.rambo.gameData.DuelClubOpponentRewardData_new_711__Fun_0 __hx_current;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			string k = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(((double) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1));
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k){
			return k;
		}
		
		
	}
}


namespace lanvetor.rambo.gameData{	
	/// <summary>
	/// Score converter the constructor gives scoresBySource, matching the one Dispatch uses.
	/// </summary>
	public class DuelClubOpponentRewardData_new_711__Fun : global::haxe.lang.Function{
		public DuelClubOpponentRewardData_new_711__Fun():base(1, 1){
		}
		
		
		public static global::lanvetor.rambo.gameData.DuelClubOpponentRewardData_new_711__Fun __hx_current;
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
			object v = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1);
			return global::haxe.lang.Runtime.toDouble(this.Delegate(v));
		}
		
		
		public int Delegate(object v){
			return ((int) (global::haxe.lang.Runtime.toInt(v)) );
		}
		
		
	}
}
