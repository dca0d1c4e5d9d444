/*
 * Holds the id and expiredTime pair nested inside CompetitionData. It is built from a dynamic
 * object and updated in place through Dispatch, which raises idChanged or expiredTimeChanged after
 * each overwrite.
 */
namespace lanvetor.rambo.gameData {
	using System;
	using System.Collections.Generic;
	using Type = System.Type;
	
	public class CompetitionData_statue : IDispatcher {
		
		
		#pragma warning disable 109
		public event global::System.Action<string> idChanged;
		public event global::System.Action<double> expiredTimeChanged;
		#pragma warning restore 109
		
		protected double _expiredTime;
		
		protected string _id;
		
		public string id {
			get {
				return this._get_id();
			}
			
		}
		
		public double expiredTime {
			get {
				return this._get_expiredTime();
			}
			
		}
		
		/// <summary>
		/// Both fields are read without a presence check, unlike the optional fields of its parent.
		/// </summary>
		public CompetitionData_statue(object value) {
			this._expiredTime = global::haxe.lang.Runtime.getField_f(value, "expiredTime", 1819905618, true);
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
		}
		
		/// <summary>
		/// Both fields are leaves, so a path with names left below them throws. An unrecognised
		/// name is pushed back and false is returned, so the parent's stack is restored.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string tname = path.Pop();
			bool last = path.Count > 0;
			switch (tname) {
				case "expiredTime":
				{
					if (!last) {
						this._expiredTime = global::haxe.lang.Runtime.toDouble(value);
						// Fires on every dispatch to this field, whether or not the value differs.
						if (this.expiredTimeChanged != null) {
							this.expiredTimeChanged.Invoke(this._expiredTime);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: expiredTime");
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
		
		protected double _get_expiredTime() {
			return this._expiredTime;
		}
		
		
		protected string _get_id() {
			return this._id;
		}
	}
}
