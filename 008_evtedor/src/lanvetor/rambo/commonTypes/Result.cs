/*
 * Holds the success flag and optional message of a result and applies later changes to them.
 * Dispatch takes a stack of path segments whose top names the field. A one-segment path to
 * "message" or "success" stores the value and raises the matching event, and a longer path throws.
 * Any other name is pushed back so an overriding Dispatch can handle it.
 */
using System;

namespace lanvetor.rambo.commonTypes {
	public class Result : global::lanvetor.rambo.gameData.IDispatcher {
		
		private static global::System.Collections.Generic.Dictionary<string, int> lv;
		
		public Result(object value) {
			unchecked {
				// message stays null unless the object has the field, while success is read
				// without a check.
				if (global::haxe.root.Reflect.hasField(value, "message")) {
					this._message = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "message", 437335495, true))) );
				}
				this._success = ((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "success", 944645571, true))) );
			}
		}
		
		
		public event System.Action<bool> successChanged;
		
		
		protected bool _success;
		
		public bool success {
			get {
				return this._get_success();
			}
		}
		
		
		public event System.Action<string> messageChanged;
		
		
		protected string _message;
		
		public string message {
			get {
				return this._get_message();
			}
		}
		
		
		protected string _get_message() {
			unchecked {
				return this._message;
			}
		}
		
		
		protected bool _get_success() {
			unchecked {
				return this._success;
			}
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			unchecked {
				// An empty path makes Pop throw InvalidOperationException, so callers must pass at
				// least one segment.
				string head = ((string) (path.Pop()) );
				// tail is true when segments remain below head, which would mean a change inside
				// the field; these scalar fields have nothing inside.
				bool tail = path.Count > 0;
				switch (head) {
					case "message":
					{
						if (! tail) {
							// A null value sets message to null instead of going through
							// Runtime.toString.
							this._message = ((value == null)) ? ((string) (null) ) : ((string) (global::haxe.lang.Runtime.toString(value)) );
							if (this.messageChanged != null) {
								this.messageChanged(this._message);
							}
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: message");
						}
						break;
					}
					
					
					case "success":
					{
						if (! tail) {
							this._success = ((bool) (global::haxe.lang.Runtime.toBool(value)) );
							if (this.successChanged != null) {
								this.successChanged(this._success);
							}
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: success");
						}
						break;
					}
					
					
					default:
					{
						path.Push(head);
						// Returning false with the path restored tells an overriding Dispatch to
						// try the segment itself.
						return false;
					}
					
				}
				return true;
			}
		}
		
	}
}
