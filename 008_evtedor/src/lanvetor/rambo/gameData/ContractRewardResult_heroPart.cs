/*
 * Holds a hero part's defId and integer amount within a contract reward. Both are built from a
 * dynamic object and later changed field by field through Dispatch, which raises defIdChanged or
 * amountChanged.
 */
namespace lanvetor.rambo.gameData {
	using System;
	using System.Collections.Generic;
	using Type = System.Type;
	
	public class ContractRewardResult_heroPart : IDispatcher {
		
		
		#pragma warning disable 109
		public event global::System.Action<string> defIdChanged;
		public event global::System.Action<int> amountChanged;
		#pragma warning restore 109
		
		protected int _amount;
		
		protected string _defId;
		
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
		
		public ContractRewardResult_heroPart(object value) {
			// The double is cast and truncated toward zero, so 2.5 becomes 2. Dispatch uses
			// Runtime.toInt instead.
			this._amount = ((int) (global::haxe.lang.Runtime.getField_f(value, "amount", 1426264536, true)) );
			this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
		}
		
		/// <summary>
		/// Both fields are leaves, so remaining names in the path throw. An unknown name is put
		/// back on the stack and false is returned.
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
				
				
				case "defId":
				{
					if (!last) {
						this._defId = global::haxe.lang.Runtime.toString(value);
						// Fires after _defId is assigned, so the defId property already returns
						// the new value inside handlers.
						if (this.defIdChanged != null) {
							this.defIdChanged.Invoke(this._defId);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: defId");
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
		
		
		protected string _get_defId() {
			return this._defId;
		}
	}
}
