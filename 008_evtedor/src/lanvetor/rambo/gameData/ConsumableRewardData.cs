/*
 * Holds an id string and an integer count read from a dynamic object. Dispatch applies
 * single-field updates and raises idChanged or countChanged after each one.
 */
namespace lanvetor.rambo.gameData {
	using System;
	using System.Collections.Generic;
	using Type = System.Type;
	
	public class ConsumableRewardData : IDispatcher {
		
		
		#pragma warning disable 109
		public event global::System.Action<string> idChanged;
		public event global::System.Action<int> countChanged;
		#pragma warning restore 109
		
		protected int _count;
		
		protected string _id;
		
		public string id {
			get {
				return this._get_id();
			}
			
		}
		
		public int count {
			get {
				return this._get_count();
			}
			
		}
		
		public ConsumableRewardData(object value) {
			// The count arrives as a double and the cast truncates toward zero, so 3.9 becomes 3
			// and -2.5 becomes -2. Dispatch converts with Runtime.toInt instead.
			this._count = ((int) (global::haxe.lang.Runtime.getField_f(value, "count", 1248019663, true)) );
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
		}
		
		/// <summary>
		/// Only direct updates are accepted, so a path continuing below count or id throws. An
		/// unknown name goes back on the stack and false is returned.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string tname = path.Pop();
			bool last = path.Count > 0;
			switch (tname) {
				case "count":
				{
					if (!last) {
						this._count = global::haxe.lang.Runtime.toInt(value);
						if (this.countChanged != null) {
							// Invoked after _count is assigned, so the count property already
							// returns the new value inside handlers.
							this.countChanged.Invoke(this._count);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: count");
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
		
		protected int _get_count() {
			return this._count;
		}
		
		
		protected string _get_id() {
			return this._id;
		}
	}
}
