/*
 * Extends the server command Result with an optional integer purchase id. The constructor reads
 * purchaseId only when present and leaves it null otherwise. Dispatch defers to Result for message
 * and success before handling purchaseId itself.
 */
using System;

namespace lanvetor.rambo.serverCommands {
	public class CheckRecieptResult : global::lanvetor.rambo.serverCommands.Result , global::lanvetor.rambo.gameData.IDispatcher {
		public CheckRecieptResult(object value) : base(value) {
			if (global::haxe.root.Reflect.hasField(value, "purchaseId")) {
				// When the field exists, its value is converted with Runtime.toInt and stored as a
				// Nullable<int>.
				this._purchaseId = ((global::System.Nullable<int>) (((object) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "purchaseId", 1366910460, true))) )) );
			}
		}
		
		public System.Nullable<int> purchaseId {
			get {
				return this._get_purchaseId();
			}
		}
		
		
		public event global::System.Action<System.Nullable<int>> purchaseIdChanged;
		
		protected global::System.Nullable<int> _purchaseId;
		
		protected global::System.Nullable<int> _get_purchaseId() {
			return this._purchaseId;
		}
		
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			bool result = base.Dispatch(path, value);
			if (result) {
				return true;
			}
			string a = path.Pop();
			bool last = path.Count > 0;
			if (a == "purchaseId") {
				if (!last) {
					// A null value clears the id to null; any other value goes through
					// Runtime.toInt.
					this._purchaseId = ((global::System.Nullable<int>) (((value == null) ? ((global::System.Nullable<int>) (default(global::System.Nullable<int>)) ) : ((global::System.Nullable<int>) (((int) (global::haxe.lang.Runtime.toInt(value)) ))) )) );
					if (this.purchaseIdChanged != null) {
						{
							this.purchaseIdChanged(this._purchaseId);
						}
					}
				}
				 else {
					throw new global::System.Exception("Invalid change dispatch: purchaseId");
				}
			}
			 else {
				// Unknown keys are pushed back so the stack is as the caller left it, and false is
				// returned.
				path.Push(a);
				return false;
			}
			return true;
		}
		
	}
}
