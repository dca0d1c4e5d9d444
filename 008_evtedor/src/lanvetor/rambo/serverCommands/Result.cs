/*
 * Carries a success flag and an optional message from a dynamic Haxe object, and accepts later
 * single-field updates through Dispatch, raising successChanged or messageChanged with the stored
 * value. CheckRecieptResult extends it and calls this Dispatch first.
 */
using System;

namespace lanvetor.rambo.serverCommands {
	public class Result : global::lanvetor.rambo.gameData.IDispatcher {
		public Result(object value) {
			// message is optional and stays null when absent; success is read unconditionally.
			if (global::haxe.root.Reflect.hasField(value, "message")) {
				this._message = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "message", 437335495, true))) );
			}
			
			this._success = ((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "success", 944645571, true))) );
		}
		
		public bool success {
			get {
				return this._get_success();
			}
		}
		
		
		public string message {
			get {
				return this._get_message();
			}
		}
		
		
		public event global::System.Action<bool> successChanged;
		
		public event global::System.Action<string> messageChanged;
		
		protected string _message;
		
		protected bool _success;
		
		protected string _get_message() {
			return this._message;
		}
		
		
		protected bool _get_success() {
			return this._success;
		}
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string a = path.Pop();
			bool last = path.Count > 0;
			switch (a) {
				case "message":
				{
					if (!last) {
						// A null value stores null rather than passing through Runtime.toString.
						this._message = ((string) (((value == null) ? ((string) (default(string)) ) : global::haxe.lang.Runtime.toString(value))) );
						if (this.messageChanged != null) {
							{
								this.messageChanged(this._message);
							}
						}
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: message");
					}
					break;
				}
				
				
				case "success":
				{
					if (!last) {
						// success goes through Runtime.toBool, and the stored bool is what the
						// event receives.
						this._success = ((bool) (global::haxe.lang.Runtime.toBool(value)) );
						if (this.successChanged != null) {
							{
								this.successChanged(this._success);
							}
						}
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: success");
					}
					break;
				}
				
				
				default:
				{
					// Pushes the key back before returning false so a subclass can pop it again.
					path.Push(a);
					return false;
				}
				
			}
			
			return true;
		}
		
	}
}
