/*
 * Holds a state id string together with start and end times as doubles, all read from a dynamic
 * object and updated one field at a time. Dispatch overwrites the named field and then raises its
 * Changed event. All three fields are leaves, so longer paths throw.
 */
namespace lanvetor.rambo.gameData {
	using System;
	using System.Collections.Generic;
	using Type = System.Type;
	
	public class ContractState : IDispatcher {
		
		
		#pragma warning disable 109
		public event global::System.Action<string> stateIdChanged;
		public event global::System.Action<double> startTimeChanged;
		public event global::System.Action<double> endTimeChanged;
		#pragma warning restore 109
		
		/// <summary>
		/// Dispatch updates endTime and startTime independently, so a change to both arrives as two
		/// dispatches and raises two events.
		/// </summary>
		protected double _endTime;
		
		protected double _startTime;
		
		protected string _stateId;
		
		public string stateId {
			get {
				return this._get_stateId();
			}
			
		}
		
		public double startTime {
			get {
				return this._get_startTime();
			}
			
		}
		
		public double endTime {
			get {
				return this._get_endTime();
			}
			
		}
		
		public ContractState(object value) {
			// All three fields are read with no presence check. The times come straight from
			// getField_f as doubles.
			this._endTime = global::haxe.lang.Runtime.getField_f(value, "endTime", 790726024, true);
			this._startTime = global::haxe.lang.Runtime.getField_f(value, "startTime", 99632527, true);
			this._stateId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "stateId", 912399436, true));
		}
		
		/// <summary>
		/// last is true when names remain after the popped one. Any remaining names throw, since no
		/// field here has children. An unknown name is put back on the stack and false is returned,
		/// so the caller can try it elsewhere.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string tname = path.Pop();
			bool last = path.Count > 0;
			switch (tname) {
				case "endTime":
				{
					if (!last) {
						this._endTime = global::haxe.lang.Runtime.toDouble(value);
						if (this.endTimeChanged != null) {
							this.endTimeChanged.Invoke(this._endTime);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: endTime");
					}
					
					
					break;
				}
				
				
				case "startTime":
				{
					if (!last) {
						this._startTime = global::haxe.lang.Runtime.toDouble(value);
						if (this.startTimeChanged != null) {
							this.startTimeChanged.Invoke(this._startTime);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: startTime");
					}
					
					
					break;
				}
				
				
				case "stateId":
				{
					if (!last) {
						this._stateId = global::haxe.lang.Runtime.toString(value);
						if (this.stateIdChanged != null) {
							this.stateIdChanged.Invoke(this._stateId);
						}
						
					} else {
						throw new global::System.Exception("Invalid change dispatch: stateId");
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
		
		protected double _get_endTime() {
			return this._endTime;
		}
		
		
		protected double _get_startTime() {
			return this._startTime;
		}
		
		
		protected string _get_stateId() {
			return this._stateId;
		}
	}
}
