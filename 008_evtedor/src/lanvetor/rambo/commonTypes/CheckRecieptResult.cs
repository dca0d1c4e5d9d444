/*
 * Extends Result with an optional nullable purchaseId, read at construction and later updated by
 * path-based change dispatch. Dispatch lets Result try the first path segment, then handles
 * "purchaseId" itself and raises purchaseIdChanged.
 */
using System;

namespace lanvetor.rambo.commonTypes {
	public class CheckRecieptResult : global::lanvetor.rambo.commonTypes.Result, global::lanvetor.rambo.gameData.IDispatcher {
		
		public CheckRecieptResult(object value):base(value) {
			unchecked {
				// purchaseId stays null when "purchaseId" is absent.
				if (global::haxe.root.Reflect.hasField(value, "purchaseId")) {
					this._purchaseId = ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "purchaseId", 1366910460, true))) );
				}
			}
		}
		
		
		public event System.Action<int?> purchaseIdChanged;
		
		
		protected global::System.Nullable<int> _purchaseId;
		
		public global::System.Nullable<int> purchaseId {
			get {
				return this._get_purchaseId();
			}
		}
		
		
		protected global::System.Nullable<int> _get_purchaseId() {
			unchecked {
				return this._purchaseId;
			}
		}
		
		
		/// <summary>
		/// Example: a path holding only "purchaseId" with value 42 makes the base pop the segment,
		/// find no match, push it back and return false; this method then pops it again, stores 42,
		/// raises the event and returns true.
		/// </summary>
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			unchecked {
				if (base.Dispatch(path, value)) {
					return true;
				}
				string head = ((string) (path.Pop()) );
				bool tail = path.Count > 0;
				switch (head) {
					case "purchaseId":
					{
						if (! tail) {
							// A null value clears purchaseId to null instead of being converted.
							this._purchaseId = ((global::System.Nullable<int>) (((value == null)) ? default(global::System.Nullable<int>) : ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(value)) )) );
							if (this.purchaseIdChanged != null) {
								this.purchaseIdChanged(this._purchaseId);
							}
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: purchaseId");
						}
						break;
					}
					
					
					default:
					{
						// Restoring the segment leaves the path as it came, so a caller or
						// subclass can try it.
						path.Push(head);
						return false;
					}
					
				}
				return true;
			}
		}
		
	}
}
