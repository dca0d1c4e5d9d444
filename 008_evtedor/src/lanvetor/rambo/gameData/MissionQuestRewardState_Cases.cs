/*
 * Defines the two nested reward entries used by MissionQuestRewardState: a hero part identified by
 * defId and a resource identified by type, each paired with an integer amount. Both constructors
 * read their two fields without a presence check. Both Dispatch methods accept only single-segment
 * changes to these leaf fields and raise the matching event after each store. An unknown name is
 * pushed back onto the path and reported with false, while a deeper path under a known field
 * throws.
 */
using lanvetor.rambo.vector;
using System;
using Array = System.Array;
using haxe.root;
using System.Collections.Generic;
using lanvetor.rambo.gameData;

namespace lanvetor.rambo.gameData{
	public class MissionQuestRewardState_heroPart : global::lanvetor.rambo.gameData.IDispatcher {
		
		
		public    MissionQuestRewardState_heroPart(object value){
			unchecked {
				#line 29 "MissionQuestRewardState.hx"
				// amount is read through the numeric field accessor as a double and cast to int,
				// which truncates toward zero: a raw 2.9 becomes 2 and -2.9 becomes -2.
				this._amount = ((int) (global::haxe.lang.Runtime.getField_f(value, "amount", 1426264536, true)) );
				#line 30 "MissionQuestRewardState.hx"
				// defId is converted with Runtime.toString and is not checked for presence.
				this._defId = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			}
			#line 29 "MissionQuestRewardState.hx"
		}
		
		
		/// <summary>
		/// Raised after each dispatched change to defId, with the new string.
		/// </summary>
		public event System.Action<string> defIdChanged;
		
		
		/// <summary>
		/// Raised after each dispatched change to amount; unlike MineMapCell's level, the value is
		/// a non-nullable int.
		/// </summary>
		public event System.Action<int> amountChanged;
		
		
		protected int _amount;
		
		protected string _defId;
		
		private static global::System.Collections.Generic.Dictionary<string, int> __hx__dynamics;
		
		public string defId {
			get {
				return this._get_defId();
			}
		}
		
		
		public int amount {
			get {
				return this._get_amount();
			}
		}
		
		
		protected   int _get_amount(){
			unchecked {
				#line 34 "MissionQuestRewardState.hx"
				#line 34 "MissionQuestRewardState.hx"
				return this._amount;
			}
			#line 34 "MissionQuestRewardState.hx"
		}
		
		
		protected   string _get_defId(){
			unchecked {
				#line 37 "MissionQuestRewardState.hx"
				#line 37 "MissionQuestRewardState.hx"
				return this._defId;
			}
			#line 37 "MissionQuestRewardState.hx"
		}
		
		
		/// <summary>
		/// Handles a change addressed to amount or defId. Both are leaf fields, so the popped
		/// segment must be the last one on the stack. Example: a stack holding only amount, with
		/// value 4, stores 4, raises amountChanged(4) and returns true.
		/// </summary>
		public virtual   bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			unchecked {
				#line 41 "MissionQuestRewardState.hx"
				string _g;
				#line 41 "MissionQuestRewardState.hx"
				_g = path.Pop();
				#line 42 "MissionQuestRewardState.hx"
				bool _g1;
				#line 42 "MissionQuestRewardState.hx"
				#line 42 "MissionQuestRewardState.hx"
				#line 42 "MissionQuestRewardState.hx"
				// True only when extra segments follow the field name, which both known cases
				// reject.
				_g1 = ( path.Count > 0 );
				#line 42 "MissionQuestRewardState.hx"
				switch (_g) {
					case "amount":
					{
						#line 44 "MissionQuestRewardState.hx"
						if (_g1) {
							#line 45 "MissionQuestRewardState.hx"
							// A deeper path under amount throws before the field is touched.
							throw new global::System.Exception("Invalid change dispatch: amount");
						}
						#line 44 "MissionQuestRewardState.hx"
						#line 44 "MissionQuestRewardState.hx"
						// Dispatched amounts are converted with Runtime.toInt, unlike the
						// constructor's double read and cast; this int field has no null branch.
						this._amount = global::haxe.lang.Runtime.toInt(value);
						#line 46 "MissionQuestRewardState.hx"
						#line 46 "MissionQuestRewardState.hx"
						if (( this.amountChanged != default(global::System.Action<int>) )) {
							#line 47 "MissionQuestRewardState.hx"
							this.amountChanged(this._amount);
						}
						#line 49 "MissionQuestRewardState.hx"
						break;
					}
					
					
					case "defId":
					{
						#line 51 "MissionQuestRewardState.hx"
						if (_g1) {
							#line 52 "MissionQuestRewardState.hx"
							throw new global::System.Exception("Invalid change dispatch: defId");
						}
						#line 51 "MissionQuestRewardState.hx"
						#line 51 "MissionQuestRewardState.hx"
						// The new value goes through Runtime.toString with no separate null case.
						this._defId = global::haxe.lang.Runtime.toString(value);
						#line 53 "MissionQuestRewardState.hx"
						#line 53 "MissionQuestRewardState.hx"
						if (( this.defIdChanged != default(global::System.Action<string>) )) {
							#line 54 "MissionQuestRewardState.hx"
							this.defIdChanged(this._defId);
						}
						#line 56 "MissionQuestRewardState.hx"
						break;
					}
					
					
					default:
					{
						#line 59 "MissionQuestRewardState.hx"
						// Unknown names are pushed back, so the caller gets the stack as it was,
						// together with false.
						path.Push(_g);
						#line 59 "MissionQuestRewardState.hx"
						#line 59 "MissionQuestRewardState.hx"
						return false;
					}
					
				}
				#line 62 "MissionQuestRewardState.hx"
				#line 62 "MissionQuestRewardState.hx"
				return true;
			}
			#line 41 "MissionQuestRewardState.hx"
		}
		
		
	}
}


namespace lanvetor.rambo.gameData{
	/// <summary>
	/// Same shape as the hero part entry, with type in place of defId.
	/// </summary>
	public class MissionQuestRewardState_resource : global::lanvetor.rambo.gameData.IDispatcher {
		
		
		public    MissionQuestRewardState_resource(object value){
			unchecked {
				#line 72 "MissionQuestRewardState.hx"
				// Uses the same double read and truncating cast as the hero part: a raw 7.5
				// becomes 7.
				this._amount = ((int) (global::haxe.lang.Runtime.getField_f(value, "amount", 1426264536, true)) );
				#line 73 "MissionQuestRewardState.hx"
				// type comes from Runtime.toString of the raw field.
				this._type = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			}
			#line 72 "MissionQuestRewardState.hx"
		}
		
		
		/// <summary>
		/// Raised after each dispatched change to type, with the new string.
		/// </summary>
		public event System.Action<string> typeChanged;
		
		
		public event System.Action<int> amountChanged;
		
		
		protected int _amount;
		
		protected string _type;
		
		private static global::System.Collections.Generic.Dictionary<string, int> __hx__dynamics;
		
		public string type {
			get {
				return this._get_type();
			}
		}
		
		
		public int amount {
			get {
				return this._get_amount();
			}
		}
		
		
		protected   int _get_amount(){
			unchecked {
				#line 77 "MissionQuestRewardState.hx"
				#line 77 "MissionQuestRewardState.hx"
				return this._amount;
			}
			#line 77 "MissionQuestRewardState.hx"
		}
		
		
		protected   string _get_type(){
			unchecked {
				#line 80 "MissionQuestRewardState.hx"
				#line 80 "MissionQuestRewardState.hx"
				return this._type;
			}
			#line 80 "MissionQuestRewardState.hx"
		}
		
		
		/// <summary>
		/// Accepts single-segment changes to amount or type. Example: a stack holding only type,
		/// with a raw value, stores its string form, raises typeChanged and returns true.
		/// </summary>
		public virtual   bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			unchecked {
				#line 84 "MissionQuestRewardState.hx"
				string _g;
				#line 84 "MissionQuestRewardState.hx"
				_g = path.Pop();
				#line 85 "MissionQuestRewardState.hx"
				bool _g1;
				#line 85 "MissionQuestRewardState.hx"
				#line 85 "MissionQuestRewardState.hx"
				#line 85 "MissionQuestRewardState.hx"
				_g1 = ( path.Count > 0 );
				#line 85 "MissionQuestRewardState.hx"
				switch (_g) {
					case "amount":
					{
						#line 87 "MissionQuestRewardState.hx"
						if (_g1) {
							#line 88 "MissionQuestRewardState.hx"
							throw new global::System.Exception("Invalid change dispatch: amount");
						}
						#line 87 "MissionQuestRewardState.hx"
						#line 87 "MissionQuestRewardState.hx"
						// Converted with Runtime.toInt, the same as the hero part's dispatch path.
						this._amount = global::haxe.lang.Runtime.toInt(value);
						#line 89 "MissionQuestRewardState.hx"
						#line 89 "MissionQuestRewardState.hx"
						if (( this.amountChanged != default(global::System.Action<int>) )) {
							#line 90 "MissionQuestRewardState.hx"
							this.amountChanged(this._amount);
						}
						#line 92 "MissionQuestRewardState.hx"
						break;
					}
					
					
					case "type":
					{
						#line 94 "MissionQuestRewardState.hx"
						if (_g1) {
							#line 95 "MissionQuestRewardState.hx"
							// type is a leaf, so a deeper path throws before the field changes.
							throw new global::System.Exception("Invalid change dispatch: type");
						}
						#line 94 "MissionQuestRewardState.hx"
						#line 94 "MissionQuestRewardState.hx"
						this._type = global::haxe.lang.Runtime.toString(value);
						#line 96 "MissionQuestRewardState.hx"
						#line 96 "MissionQuestRewardState.hx"
						if (( this.typeChanged != default(global::System.Action<string>) )) {
							#line 97 "MissionQuestRewardState.hx"
							this.typeChanged(this._type);
						}
						#line 99 "MissionQuestRewardState.hx"
						break;
					}
					
					
					default:
					{
						#line 102 "MissionQuestRewardState.hx"
						// Pushes back an unknown name before returning false.
						path.Push(_g);
						#line 102 "MissionQuestRewardState.hx"
						#line 102 "MissionQuestRewardState.hx"
						return false;
					}
					
				}
				#line 105 "MissionQuestRewardState.hx"
				#line 105 "MissionQuestRewardState.hx"
				return true;
			}
			#line 84 "MissionQuestRewardState.hx"
		}
		
		
	}
}
