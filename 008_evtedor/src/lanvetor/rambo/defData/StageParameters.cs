/*
 * Holds a stage schedule read from a dynamic Haxe object: a list of stage durations, a start time
 * and an optional time offset. The constructor copies these fields once. Later updates arrive
 * through Dispatch as a stack of path keys plus a new value; each update replaces one whole field
 * and raises its change event. A key this class does not own is pushed back and reported with
 * false so another dispatcher can try it.
 */
using System;

namespace lanvetor.rambo.defData {
	public class StageParameters : global::lanvetor.rambo.gameData.IDispatcher {
		public StageParameters(object value) {
			// stageDurations and startTime are read without a presence check, while timeOffset
			// below is read only if present, so the source must carry the first two.
			global::haxe.root.Array a = (global::haxe.root.Array)global::haxe.lang.Runtime.getField(value, "stageDurations", 957253633, true);
			int l = a.length;
			double[] a2 = new double[l];
			// Fills the copy from the last index down; example: a Haxe array of 30, 60 and 90 sets
			// a2[2] = 90, then a2[1] = 60, then a2[0] = 30, so order is kept; an empty array gives
			// a zero-length double[].
			while (l-- > 0) {
				{
					a2[l] = global::haxe.lang.Runtime.toDouble(a.__get(l));
				}
			}
			this._stageDurations = a2;
			this._startTime = ((double) (global::haxe.lang.Runtime.getField_f(value, "startTime", 99632527, true)) );
			if (global::haxe.root.Reflect.hasField(value, "timeOffset")) {
				// When the field is absent this stays null, which is how callers tell a missing
				// offset from a zero one.
				this._timeOffset = ((global::System.Nullable<double>) (((double) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "timeOffset", 2114510720, true))) ))) ;
			}
		}
		
		/// <summary>
		/// Read-only; the value changes only through Dispatch, which also raises timeOffsetChanged.
		/// </summary>
		public System.Nullable<double> timeOffset {
			get {
				return this._get_timeOffset();
			}
		}
		
		
		public double startTime {
			get {
				return this._get_startTime();
			}
		}
		
		
		public double[] stageDurations {
			get {
				return this._get_stageDurations();
			}
		}
		
		
		public event global::System.Action<System.Nullable<double>> timeOffsetChanged;
		
		public event global::System.Action<double> startTimeChanged;
		
		public event global::System.Action<double[]> stageDurationsChanged;
		
		protected double[] _stageDurations;
		
		protected double _startTime;
		
		protected global::System.Nullable<double> _timeOffset;
		
		protected double[] _get_stageDurations() {
			return this._stageDurations;
		}
		
		
		protected double _get_startTime() {
			return this._startTime;
		}
		
		
		protected global::System.Nullable<double> _get_timeOffset() {
			return this._timeOffset;
		}
		
		/// <summary>
		/// The top of path names the field, and last is true when more keys remain beneath it.
		/// These fields are leaves, so a deeper path throws, and the stack must hold at least one
		/// key or Pop throws InvalidOperationException.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string a = path.Pop();
			bool last = path.Count > 0;
			switch (a) {
				case "stageDurations":
				{
					if (!last) {
						global::haxe.root.Array a1 = (global::haxe.root.Array)value;
						int l = a1.length;
						double[] a2 = new double[l];
						while (l-- > 0) {
							{
								a2[l] = global::haxe.lang.Runtime.toDouble(a1.__get(l));
							}
						}
						// Replaces the whole array, so code holding the old reference keeps seeing
						// the old durations.
						this._stageDurations = a2;
						if (this.stageDurationsChanged != null) {
							{
								this.stageDurationsChanged(this._stageDurations);
							}
						}
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: stageDurations");
					}
					break;
				}
				
				
				case "startTime":
				{
					if (!last) {
						this._startTime = ((double) (global::haxe.lang.Runtime.toDouble(value)) );
						if (this.startTimeChanged != null) {
							{
								this.startTimeChanged(this._startTime);
							}
						}
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: startTime");
					}
					break;
				}
				
				
				case "timeOffset":
				{
					if (!last) {
						// A null value clears the offset back to null instead of being converted,
						// matching the absent-field case in the constructor.
						this._timeOffset = ((global::System.Nullable<double>) (((value == null) ? ((global::System.Nullable<double>) (default(global::System.Nullable<double>)) ) : ((global::System.Nullable<double>) (((double) (global::haxe.lang.Runtime.toDouble(value)) ))) )) );
						if (this.timeOffsetChanged != null) {
							{
								this.timeOffsetChanged(this._timeOffset);
							}
						}
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: timeOffset");
					}
					break;
				}
				
				
				default:
				{
					// Restores the popped key so the stack is unchanged for the caller when this
					// dispatcher declines it.
					path.Push(a);
					return false;
				}
				
			}
			
			return true;
		}
		
	}
}
