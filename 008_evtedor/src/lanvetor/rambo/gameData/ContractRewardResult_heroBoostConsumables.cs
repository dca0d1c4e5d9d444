/*
 * Holds a boost consumable's id and integer amount inside a contract reward. Both are read from a
 * dynamic object and updated one field at a time by Dispatch, which raises the matching Changed
 * event.
 */
namespace lanvetor.rambo.gameData {
	using System;
	using System.Collections.Generic;
	using Type = System.Type;
	
	public class ContractRewardResult_heroBoostConsumables : IDispatcher {
		
		
		#pragma warning disable 109
		public event global::System.Action<string> idChanged;
		public event global::System.Action<int> amountChanged;
		#pragma warning restore 109
		
		protected int _amount;
		
		protected string _id;
		
		public string id {
			get {
				return this._get_id();
			}
			
		}
		
		public int amount {
			get {
				return this._get_amount();
			}
			
		}
		
		public ContractRewardResult_heroBoostConsumables(object value) {
			// amount arrives as a double and the cast truncates toward zero, so 4.8 becomes 4.
			// Dispatch converts with Runtime.toInt instead.
			this._amount = ((int) (global::haxe.lang.Runtime.getField_f(value, "amount", 1426264536, true)) );
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
		}
		
		/// <summary>
		/// Both fields are leaves, so any further names in the path throw. An unknown name is
		/// pushed back and false is returned.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string tname = path.Pop();
			bool last = path.Count > 0;
			switch (tname) {
				case "amount":
				{
					if (!last) {
						this._amount = global::haxe.lang.Runtime.toInt(value);
						// Raised on every dispatch to amount, even when the value is unchanged.
						if (this.amountChanged != null) {
							this.amountChanged.Invoke(this._amount);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: amount");
					}
					
					
					break;
				}
				
				
				case "id":
				{
					if (!last) {
						this._id = global::haxe.lang.Runtime.toString(value);
						if (this.idChanged != null) {
							this.idChanged.Invoke(this._id);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: id");
					}
					
					
					break;
				}
				
				
				default:
				{
					path.Push(tname);
					return false;
				}
				
			}
			
			
			return true;
		}
		
		protected int _get_amount() {
			return this._amount;
		}
		
		
		protected string _get_id() {
			return this._id;
		}
	}
}
