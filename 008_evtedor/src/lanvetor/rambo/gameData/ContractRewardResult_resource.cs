/*
 * Holds a resource reward's type string and integer amount. Both are read from a dynamic object
 * and overwritten one at a time by Dispatch, which raises typeChanged or amountChanged afterwards.
 */
namespace lanvetor.rambo.gameData {
	using System;
	using System.Collections.Generic;
	using Type = System.Type;
	
	public class ContractRewardResult_resource : IDispatcher {
		
		
		#pragma warning disable 109
		public event global::System.Action<string> typeChanged;
		public event global::System.Action<int> amountChanged;
		#pragma warning restore 109
		
		protected int _amount;
		
		protected string _type;
		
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
		
		public ContractRewardResult_resource(object value) {
			// The cast truncates the double toward zero, so 7.6 becomes 7. Later updates through
			// Dispatch use Runtime.toInt.
			this._amount = ((int) (global::haxe.lang.Runtime.getField_f(value, "amount", 1426264536, true)) );
			this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
		}
		
		/// <summary>
		/// Neither field has children, so a path continuing below them throws. An unknown name is
		/// restored to the stack and false is returned.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string tname = path.Pop();
			bool last = path.Count > 0;
			switch (tname) {
				case "amount":
				{
					if (!last) {
						this._amount = global::haxe.lang.Runtime.toInt(value);
						if (this.amountChanged != null) {
							this.amountChanged.Invoke(this._amount);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: amount");
					}
					
					
					break;
				}
				
				
				case "type":
				{
					if (!last) {
						this._type = global::haxe.lang.Runtime.toString(value);
						// Invoked after _type is set and fires even when the type is unchanged.
						if (this.typeChanged != null) {
							this.typeChanged.Invoke(this._type);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: type");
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
		
		
		protected string _get_type() {
			return this._type;
		}
	}
}
